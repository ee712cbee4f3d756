/*
 * Runs a store screen that lists card packs, shows the chosen pack's details and cards, and
 * handles purchases and restores through StoreHandler and the Soomla store events. Start wires the
 * buttons and starts InitPacks. InitPacks polls until StoreHandler reports Soomla is initialized,
 * then FinishInitPacks builds one pack button per packs entry and may pick a pack to select first.
 * PackClicked sets selectedPack and selectedPackObject, which BuyClicked and the three purchase
 * callbacks then read. The shared purchasedPacks list decides which packs show check marks and
 * whether the buy button is visible. A successful restore, and closing the panel after a
 * successful purchase, reload the current scene.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.UI;
using System;

public class StoreManager : MonoBehaviour
{

    /// <summary>
    /// Indexed by PackNumber - 1, so entry 0 is the badge for PackNumber 1; a PackNumber of 0 or
    /// less hides the badge and never reads this array.
    /// </summary>
    public Sprite[] NumbersSprites;

	/// <summary>
	/// Indexed by the integer value of Packs, so the order must match that enum; each index also
	/// becomes the name of its pack button.
	/// </summary>
	public PackData[] packs;
    /// <summary>
    /// GetImagesByLanguage picks one entry by comparing Language with
    /// Application.systemLanguage.ToString(); each Images array is indexed by pack position, like
    /// packs.
    /// </summary>
    public LanguageSpecificImages[] LanguageSpecificImage;

	/// <summary>
	/// Indexed by the integer value of a CartasEspeciales card.
	/// </summary>
	public Sprite[] cardsImages;
	/// <summary>
	/// Indexed by the integer value of FlagColor, so its order must follow that enum.
	/// </summary>
	public Sprite[] flagsImages;

	public GameObject packPrefab;
	public GameObject cardPrefab;
    
    public Text BackText;
    public Button BackButton;
    public Button RestaurarCompras;

	public GameObject PopUpRestaurar;
    public Text Aceptar_text;
    public Text Cancelar_text;
    public Text Restaurar_text;
    public Text DeseaRestaurar_text;
	public Button AceptarRestaurar;
	public Button CancelarRestaurar;

	public Text priceText;
	public Image detailsImage;
	public Text detailsNameText;
	public Image detailsNameBackground;
	public Text detailsDescriptionText;

	public Button buyButton;

	public GameObject darkBackground;
	public GameObject detailsBackground;

	public GameObject boughtCardsPanel;
	public Text boughtPackName;
	public GameObject boughtPackBackground;
	public GameObject congratulationsBackground;

	public GameObject cardDetailDescriptionBackground;
	public Text cardDetailDescriptionText;
	public GameObject cardDetailNameBackground;
	public Text cardDetailNameText;
	public Image cardDetailImage;
	public Text cardDetailNameInCardText;

	public ScrollableList packsScroller;
	public ScrollableList cardsScroller;

	/// <summary>
	/// Set only in PackClicked; BuyClicked and the purchase callbacks read it to know which pack is
	/// being bought.
	/// </summary>
	private Packs selectedPack;
	/// <summary>
	/// FinishInitPacks treats null as "nothing selected yet", so at most the first matching pack is
	/// auto-selected; PurchaseSucceded turns on the check marks of this object.
	/// </summary>
	private GameObject selectedPackObject;

	/// <summary>
	/// Card objects spawned on the purchase-success panel; BackToStore destroys them and empties
	/// the list.
	/// </summary>
	private List<GameObject> cardsBought;
	/// <summary>
	/// Set true only by PurchaseSucceded, so that closing the success panel in BackToStore reloads
	/// the scene.
	/// </summary>
	private bool boughtCards;

    /// <summary>
    /// Ends the RefreshFinishTimer loop; set either when the timer runs out or by OnRefreshFinish.
    /// </summary>
    private bool RefreshFinishFlag;
    public GameObject CantrefreshImage;
    public Text Restaurado_texto;
    public Text Congratulations_text;
    public Text BoughtPack_text;

	void Awake ()
	{
		// Created in Awake so the list exists before Start or any purchase callback touches it.
		cardsBought = new List<GameObject> ();

		boughtCards = false;
	}

    /// <summary>
    /// Seconds the restore waits for OnMarketItemsRefreshFinished before showing the failure text;
    /// RefreshFinishTimer counts it down.
    /// </summary>
    private float RefreshTimer = 7f;
    /// <summary>
    /// Packs already owned: replaced from StoreHandler in FinishInitPacks and extended in
    /// PurchaseSucceded.
    /// </summary>
    private List<Packs> purchasedPacks = new List<Packs>();

	void Start ()
	{


		packsScroller.Initialize (packPrefab, packs.Length);
		buyButton.onClick.AddListener (() => {
			BuyClicked ();
		});
		darkBackground.SetActive (false);
		// The dark overlay also works as a full-screen button, so tapping outside any popup closes
		// it through BackToStore.
		darkBackground.GetComponent<Button>().onClick.AddListener(() => {
			BackToStore();
		});
        SetTextos();

        BackButton.onClick.AddListener( () => {

            // Returns to the scene name stored under "SceneBeforeStore".
            SceneManager.PreLoadScene(PlayerPrefs.GetString("SceneBeforeStore"), false);
        });

        RestaurarCompras.onClick.AddListener(() =>{
            ActivaPanelesRestaurarCompra(true);
        });

        CancelarRestaurar.onClick.AddListener(() =>{
            ActivaPanelesRestaurarCompra(false);
        });

        AceptarRestaurar.onClick.AddListener(() =>{

            // The refresh is requested only when the store is initialized, but the wait below
            // starts either way, so an uninitialized store ends in the timeout message.
            if (Soomla.Store.SoomlaStore.Initialized){
                Soomla.Store.SoomlaStore.RefreshInventory();
            }

            ActivaPanelesRestaurarCompra(false);

            if (StoreHandler.Instance)
            {
                // Removing before adding leaves exactly one subscription even if Aceptar is
                // pressed more than once.
                Soomla.Store.StoreEvents.OnMarketItemsRefreshFinished -= OnRefreshFinish;
                Soomla.Store.StoreEvents.OnMarketItemsRefreshFinished += OnRefreshFinish;
            }
            StartCoroutine (RefreshFinishTimer ());
        });

        Congratulations_text.text = WidowLang.GetText("Felicitaciones");
        BoughtPack_text.text = WidowLang.GetText("HasCompradoElPack");

        StartCoroutine (InitPacks ());
	}

    /// <summary>
    /// Runs once per frame and keeps the overlay on. After RefreshTimer (7 seconds) elapses without
    /// OnRefreshFinish, it shows the failure text and schedules a reload; at 60 fps that is about
    /// 420 frames.
    /// </summary>
    IEnumerator RefreshFinishTimer (){
        while (!RefreshFinishFlag) {
            RefreshTimer -= Time.deltaTime;
            darkBackground.SetActive (true);
            if (RefreshTimer < 0){
                CantrefreshImage.SetActive(true);
                RefreshFinishFlag = true;
                Restaurado_texto.text = WidowLang.GetText("No_Pudo_Restaurar");
                StartCoroutine(WaitForLoadLevel());
            }
            yield return null;
        }

    }


    /// <summary>
    /// Setting the flag makes RefreshFinishTimer leave its loop on its next frame, so only this
    /// success path schedules the reload.
    /// </summary>
    public void OnRefreshFinish(List<Soomla.Store.MarketItem> lista)
    {
        RefreshFinishFlag = true;

        Soomla.Store.StoreEvents.OnMarketItemsRefreshFinished -= OnRefreshFinish;
        CantrefreshImage.SetActive(true);
        Restaurado_texto.text = WidowLang.GetText("Exito_Restaurar");
        StartCoroutine(WaitForLoadLevel());

    }

    void OnDestroy()
    {
        // Unsubscribing here keeps the static store event from calling into a destroyed object.
        Soomla.Store.StoreEvents.OnMarketItemsRefreshFinished -= OnRefreshFinish;
    }

    /// <summary>
    /// The two-second delay leaves the restore message visible before reloading the scene rebuilds
    /// the store.
    /// </summary>
    IEnumerator WaitForLoadLevel(){
        yield return new WaitForSeconds(2f);

        Application.LoadLevel(Application.loadedLevel);
    }

    private void SetTextos()
    {
        BackText.text = WidowLang.GetText("Volver");
        Aceptar_text.text = WidowLang.GetText("Aceptar");
        Cancelar_text.text = WidowLang.GetText("Cancelar");
        Restaurar_text.text = WidowLang.GetText("Restaurar");
        DeseaRestaurar_text.text = WidowLang.GetText("Desea_Restaurar");
    }

    /// <summary>
    /// Shows or hides the restore popup and the dark overlay together.
    /// </summary>
    private void ActivaPanelesRestaurarCompra(bool b){
        PopUpRestaurar.SetActive(b);  
        darkBackground.SetActive(b);            
         
    }

    IEnumerator InitPacks(){

        // Polls every 0.1 seconds; FinishInitPacks needs purchased packs, cards and prices from
        // StoreHandler.
        while(!StoreHandler.Instance.isSoomlaInitialized){
            yield return new WaitForSeconds(0.1f);
        }

        FinishInitPacks();
    }

    void FinishInitPacks(){

        purchasedPacks = StoreHandler.Instance.getPurchasedPacks();

        for (int i = 0; i < packs.Length; i++)
        {
            GameObject pack = Instantiate(packPrefab);
            // The index is stored as the name; PackClicked and the card lookup below parse it back
            // into Packs, so the name must stay a plain integer.
            pack.name = "" + i;
            
            pack.GetComponent<Image>().sprite = packs[i].MainImage;


            Image Title = pack.transform.FindChild("Title").GetComponent<Image>();
            Image NumberBackground = pack.transform.FindChild("Number").GetComponent<Image>();


            
            // Title sprite comes from the language-specific array at the same index i as packs.
            Title.sprite = GetImagesByLanguage(Application.systemLanguage.ToString())[i];


            NumberBackground.gameObject.SetActive(packs[i].PackNumber > 0);
            if(packs[i].PackNumber > 0)
            {
                NumberBackground.sprite = NumbersSprites[packs[i].PackNumber - 1];
            }
            

            // With no "CardSelectedForStore" value, the first pack in order that is not purchased
            // gets selected. Otherwise it selects the first pack holding a card whose
            // GetCartaForma equals the stored string; if none matches, nothing is selected.
            if (selectedPackObject == null)
            {
                if (PlayerPrefs.GetString("CardSelectedForStore") == string.Empty)
                {
                    if (!purchasedPacks.Contains((Packs)i))
                        PackClicked(pack);
                    
                }
                else
                {
                    string cartaForma = PlayerPrefs.GetString("CardSelectedForStore");
                    // Equal to (Packs)i, because the name was set from i above.
                    Packs pack1 = (Packs)(int.Parse(pack.name));
                    CartasEspeciales[] cards = StoreHandler.Instance.GetCardsFromPack(pack1);
                    for (int j = 0; j < cards.Length; j++)
                    {
                        string packFromCard = StoreHandler.Instance.GetCartaForma(cards[j]);
                        if (packFromCard == cartaForma)
                        {
                            PackClicked(pack);
                            break;
                        }
                    }
                }
            }
            

			// pack is declared inside the loop, so each listener captures its own button.
			pack.GetComponent<Button> ().onClick.AddListener (() => {
				PackClicked (pack);
			});

			ColorBlock cb = pack.GetComponent<Button> ().colors;
			cb.highlightedColor = new Color (0.75f, 0.75f, 0.75f, 1);
			pack.GetComponent<Button> ().colors = cb;

			packsScroller.AddItem (pack);

            //apago la pantalita que muestra los pack ya comprados y el tic verde de que ya compre el pack aparezca en el detalle
            if (!purchasedPacks.Contains((Packs)i))
            {
                // Check marks stay visible only on packs already bought; PurchaseSucceded turns
                // them on for a new purchase.
                pack.transform.FindChild("CheckedBackground").gameObject.SetActive(false);
                pack.transform.FindChild("Checked").gameObject.SetActive(false);
            }
		}
	}


    
	void Update ()
	{

        // Escape behaves like the back button.
        if (Input.GetKeyDown(KeyCode.Escape))
        {
            SceneManager.PreLoadScene(PlayerPrefs.GetString("SceneBeforeStore"), false);
        }
    }
    



	public void BuyClicked ()
	{
		// Removing the listener stops repeated taps from starting a second purchase while one is
		// pending; each purchase callback adds one listener back.
		buyButton.onClick.RemoveAllListeners ();
		Debug.Log ("Aca cambiar texto de Compra");
		priceText.text = "Procesando...";
        OnlineOffline.googleAnalytics.LogEvent("Purchases", "ClickBtnCompra", "Clickeó el boton de comprar carta", 10);

		// The outcome arrives later through PurchaseSucceded, PurchaseFailed or PurchaseCancelled.
		StoreHandler.Instance.BuyItem (StoreHandler.Instance.GetIDFromPack (selectedPack), PurchaseSucceded, PurchaseFailed, PurchaseCancelled);
		darkBackground.SetActive (true);
		Widow.Analytics.Analytics.PurchaseStart(new Widow.Analytics.AnalyticsBuilder().Add(Widow.Analytics.DataType.ItemName, StoreHandler.Instance.GetIDFromPack(selectedPack)).Add(Widow.Analytics.DataType.ItemID, selectedPack).Add(Widow.Analytics.DataType.Currency, string.Empty).Add(Widow.Analytics.DataType.ItemAmount, 1).Add(Widow.Analytics.DataType.ItemCost, StoreHandler.Instance.GetPackPrice(selectedPack)));
	}

	void PurchaseCancelled ()
	{
		// Leaves boughtCards false, so closing the overlay afterwards does not reload the scene.
		boughtCards = false;

		buyButton.onClick.AddListener (() => {
			BuyClicked ();
		});
		// Puts the price back in place of the processing text.
		priceText.text = StoreHandler.Instance.GetPackPrice (selectedPack);
		darkBackground.SetActive (false);
		Widow.Analytics.Analytics.PurchaseFail(new Widow.Analytics.AnalyticsBuilder().Add(Widow.Analytics.DataType.ItemName, StoreHandler.Instance.GetIDFromPack(selectedPack)).Add(Widow.Analytics.DataType.ItemID, selectedPack).Add(Widow.Analytics.DataType.Currency, string.Empty).Add(Widow.Analytics.DataType.ItemAmount, 1).Add(Widow.Analytics.DataType.ItemCost, StoreHandler.Instance.GetPackPrice(selectedPack)));
	}

	void PurchaseFailed ()
	{
		boughtCards = false;

		buyButton.onClick.AddListener (() => {
			BuyClicked ();
		});
		priceText.text = "Error, reintentar!";
		darkBackground.SetActive (false);
		Widow.Analytics.Analytics.PurchaseFail(new Widow.Analytics.AnalyticsBuilder().Add(Widow.Analytics.DataType.ItemName, StoreHandler.Instance.GetIDFromPack(selectedPack)).Add(Widow.Analytics.DataType.ItemID, selectedPack).Add(Widow.Analytics.DataType.Currency, string.Empty).Add(Widow.Analytics.DataType.ItemAmount, 1).Add(Widow.Analytics.DataType.ItemCost, StoreHandler.Instance.GetPackPrice(selectedPack)));
	}

	void PurchaseSucceded ()
	{
        Debug.Log("Llego hasta aca: PurchasedSucceded");
        

		// Makes BackToStore reload the scene once the user closes the success panel.
		boughtCards = true;

		buyButton.onClick.AddListener (() => {
			BuyClicked ();
		});
		darkBackground.SetActive (true);
		boughtCardsPanel.SetActive (true);
		boughtPackBackground.SetActive (true);
		congratulationsBackground.SetActive (true);

        boughtPackName.text = WidowLang.GetText("PackName_" + (int)selectedPack);

        // Adding here lets PackClicked hide the buy button for this pack before any reload
        // happens.
        purchasedPacks.Add(selectedPack);
		selectedPackObject.transform.FindChild("CheckedBackground").gameObject.SetActive(true);
		selectedPackObject.transform.FindChild("Checked").gameObject.SetActive(true);
        buyButton.gameObject.SetActive(false);
        


		CartasEspeciales[] cards = StoreHandler.Instance.GetCardsFromPack (selectedPack);

		// Packs of up to three cards show each card; larger packs show a single card image that
		// uses the pack's MainImage.
		if (cards.Length <= 3) {

			for (int i = 0; i < cards.Length; i++) {
				GameObject card = Instantiate (cardPrefab);
				cardsBought.Add (card);
				card.name = cards [i].ToString ();


				card.transform.SetParent (boughtCardsPanel.transform, true);
				card.GetComponent<Image> ().rectTransform.localScale = new Vector3 (1, 1, 1);

                card.GetComponent<Image>().sprite = cardsImages[(int)cards[i]];
				card.GetComponent<Button> ().enabled = false;
				card.transform.FindChild ("Name").GetComponent<Text> ().text = WidowLang.GetText("CardTitle_" + StoreHandler.Instance.GetCartaForma(cards[i]));


			}
            //card rotation (for two and three cards)
            if (cards.Length == 2)
            {
                // Two cards fan out: tilted +10 and -10 degrees, placed at x = -120 and x = 120,
                // both at y = 150.
                cardsBought[0].GetComponent<RectTransform>().Rotate(new Vector3(0, 0, 10));
                cardsBought[1].GetComponent<RectTransform>().Rotate(new Vector3(0, 0, -10));

                cardsBought[0].GetComponent<Image>().rectTransform.localPosition = new Vector3(-120, 150, 0);
                cardsBought[1].GetComponent<Image>().rectTransform.localPosition = new Vector3(120, 150, 0);
            }
            else if (cards.Length == 3)
            {
                // Three cards: the outer ones tilt +20 and -20 degrees at x = -140 and x = 140 (y
                // = 130), and the middle one stays upright at x = 0, y = 150.
                cardsBought[0].GetComponent<RectTransform>().Rotate(new Vector3(0, 0, 20));
                cardsBought[2].GetComponent<RectTransform>().Rotate(new Vector3(0, 0, -20));

                cardsBought[0].GetComponent<Image>().rectTransform.localPosition = new Vector3(-140, 130, 0);
                cardsBought[1].GetComponent<Image>().rectTransform.localPosition = new Vector3(0, 150, 0);
                cardsBought[2].GetComponent<Image>().rectTransform.localPosition = new Vector3(140, 130, 0);

            }
		} else {


			GameObject card = Instantiate (cardPrefab);
			cardsBought.Add (card);

			card.transform.SetParent (boughtCardsPanel.transform, true);

			card.GetComponent<Image> ().rectTransform.localScale = new Vector3 (1, 1, 1);
            card.GetComponent<Image>().rectTransform.localPosition = new Vector3(0, 150, 0);

            card.GetComponent<Image>().sprite = packs[(int)selectedPack].MainImage;
			card.GetComponent<Button> ().enabled = false;
			card.transform.FindChild ("Name").GetComponent<Text> ().text = "";
		}


		Widow.Analytics.Analytics.PurchaseSuccess(new Widow.Analytics.AnalyticsBuilder().Add(Widow.Analytics.DataType.ItemName, StoreHandler.Instance.GetIDFromPack(selectedPack)).Add(Widow.Analytics.DataType.ItemID, selectedPack).Add(Widow.Analytics.DataType.Currency, string.Empty).Add(Widow.Analytics.DataType.ItemAmount, 1).Add(Widow.Analytics.DataType.ItemCost, StoreHandler.Instance.GetPackPrice(selectedPack)));
	}

	/// <summary>
	/// Closes every overlay and popup, destroys the spawned success cards and, after a purchase,
	/// reloads the scene so the store rebuilds from StoreHandler.
	/// </summary>
	void BackToStore ()
	{
		darkBackground.SetActive (false);
		boughtCardsPanel.SetActive (false);
		boughtPackBackground.SetActive (false);
		congratulationsBackground.SetActive (false);

		cardDetailDescriptionBackground.SetActive (false);
		cardDetailNameBackground.SetActive (false);
		cardDetailImage.gameObject.SetActive (false);
        PopUpRestaurar.SetActive(false);
		
		foreach (GameObject go in cardsBought) {
			Destroy (go);
		}

		cardsBought.Clear ();

		if (boughtCards) {
			boughtCards = false;
			Application.LoadLevel (Application.loadedLevelName);
		}
	}

	void PackClicked (GameObject packObject)
	{
		detailsBackground.SetActive (true);

		// The pack button's name holds its index, set in FinishInitPacks.
		selectedPack = (Packs)(int.Parse(packObject.name));
		selectedPackObject = packObject;
		Debug.Log ("Pack clicked: " + selectedPack);

		detailsImage.sprite = packs[(int)selectedPack].CutImage;
		// GetFlagColor maps the pack to a FlagColor, whose integer value picks the sprite in
		// flagsImages.
		detailsNameBackground.sprite = flagsImages [(int)GetFlagColor (selectedPack)];
        detailsNameText.text = WidowLang.GetText("PackName_" + (int)selectedPack);

		detailsDescriptionText.text = WidowLang.GetText("PackDescription_" + (int)selectedPack);
		priceText.text = StoreHandler.Instance.GetPackPrice (selectedPack);

		CartasEspeciales[] cards = StoreHandler.Instance.GetCardsFromPack (selectedPack);
		Debug.Log ("cards: " + cards.Length);

		// Clears the previous pack's cards before refilling the scroller for this pack.
		cardsScroller.Clear ();
		cardsScroller.Initialize (cardPrefab, cards.Length);

		for (int i = 0; i < cards.Length; i++) {
			GameObject card = Instantiate (cardPrefab);
			// The enum name is stored so CardClicked can parse it back with Enum.Parse.
			card.name = cards [i].ToString ();
			Debug.Log ("card: " + card.name);

			card.GetComponent<Image> ().sprite = cardsImages [(int)cards [i]];
			// card is declared inside the loop, so each listener opens the detail view of its own
			// card.
			card.GetComponent<Button> ().onClick.AddListener (() => {
				CardClicked (card);
			});

			cardsScroller.AddItem (card);

			card.transform.FindChild ("Name").GetComponent<Text> ().text = WidowLang.GetText("CardTitle_" + StoreHandler.Instance.GetCartaForma(cards[i]));


		}

        // The buy button is shown only for packs not in purchasedPacks.
        if (purchasedPacks.Contains(selectedPack))
            buyButton.gameObject.SetActive(false);
        else
            buyButton.gameObject.SetActive(true);
	}

	void CardClicked (GameObject card)
	{
		darkBackground.SetActive (true);

		cardDetailDescriptionBackground.SetActive (true);
		cardDetailNameBackground.SetActive (true);
		cardDetailImage.gameObject.SetActive (true);

		// Parses the name set from cards[i].ToString() in PackClicked, ignoring case.
		CartasEspeciales cardDetail = (CartasEspeciales)Enum.Parse (typeof(CartasEspeciales), card.name, true);
		cardDetailDescriptionText.text = WidowLang.GetText ("CardExplication_" + StoreHandler.Instance.GetCartaForma (cardDetail));
		cardDetailNameText.text = WidowLang.GetText ("CardTitle_" + StoreHandler.Instance.GetCartaForma (cardDetail));
		cardDetailNameInCardText.text = cardDetailNameText.text;
		// Reuses the sprite the clicked card already shows instead of looking it up again.
		cardDetailImage.sprite = card.GetComponent<Image> ().sprite;

	}

	/// <summary>
	/// The declaration order sets the integer values used to index flagsImages.
	/// </summary>
	enum FlagColor
	{
		CELESTE,
		NARANJA,
		PURPURA,
		VIOLETA,
		TURQUESA,
		DORADO}

	;

	/// <summary>
	/// Any Packs value without a case returns CELESTE.
	/// </summary>
	FlagColor GetFlagColor (Packs pack)
	{
		switch (pack) {
		case Packs.VELRITIA:
			return FlagColor.DORADO;
		case Packs.ARBITRO_RIGUROSO_I:
			return FlagColor.PURPURA;
		case Packs.ARBITRO_RIGUROSO_II:
			return FlagColor.PURPURA;
		case Packs.JOGO_BONITO_I:
			return FlagColor.VIOLETA;
		case Packs.JOGO_BONITO_II:
			return FlagColor.VIOLETA;
		case Packs.JOGO_BONITO_III:
			return FlagColor.VIOLETA;
		case Packs.JUEGO_TACTICO_I:
			return FlagColor.CELESTE;
		case Packs.JUEGO_TACTICO_II:
			return FlagColor.CELESTE;
		case Packs.ARQUERO_MARAVILLA:
			return FlagColor.NARANJA;
		case Packs.DEFENSOR_AGERRIDO:
			return FlagColor.NARANJA;
		case Packs.GOLEADOR_LEGENDARIO:
			return FlagColor.NARANJA;
		case Packs.LAS_INVENCIBLES:
			return FlagColor.TURQUESA;
		case Packs.LAS_AMATEURS:
			return FlagColor.TURQUESA;
		case Packs.LAS_PROFESIONALES:
			return FlagColor.TURQUESA;
        case Packs.ANTI_FOULEROS:
            return FlagColor.PURPURA;
        case Packs.JUEGO_AEREO:
            return FlagColor.CELESTE;
		}

		return FlagColor.CELESTE;
	}

	/// <summary>
	/// Falls back to the first entry when no Language matches; an empty LanguageSpecificImage array
	/// makes that fallback index out of range.
	/// </summary>
	Sprite[] GetImagesByLanguage (string lang)
	{
		foreach (LanguageSpecificImages los in LanguageSpecificImage) {
			if (los.Language == lang)
				return los.Images;
		}

		return LanguageSpecificImage [0].Images;
	}


    [System.Serializable]
    public class PackData
    {
        public Sprite MainImage;
        public Sprite CutImage;
        public bool Show = true;
        /// <summary>
        /// A value above 0 shows the number badge, using NumbersSprites[PackNumber - 1].
        /// </summary>
        public int PackNumber;
    }



    [System.Serializable]
    public class LanguageSpecificImages{

        public string Language;
        public Sprite[] Images;
    }






}
