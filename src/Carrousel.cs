/*
 * Lays out and animates the card hands of a card game scene. It holds the player's hand (ctr
 * placed on tr slots), a second "DT" hand (ctrDT on posCartasDT slots under dtCardsT), and a grid
 * of luck cards (srt). Awake sizes everything from the main camera's visible area and must run
 * before the layout methods, since they rely on anchoC and the parenting it sets up. Update
 * re-lays the player hand every frame, runs the DT countdown text and eases the info bar and
 * player hand off or on screen after SetAnimGUIforCutscene. setRecentrarCartasDT and
 * setSacarCartasDT bring the DT hand in and out, disabling the hand colliders for that time.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class Carrousel : MonoBehaviour {

	/// <summary>
	/// Set in Awake; a second instance logs an error but still replaces the first.
	/// </summary>
	public static Carrousel instance;
	public Transform[] tr = new Transform[8];
	/// <summary>
	/// Subset of tr that setRecentrarCartas lays out; filled by armarAnchoTotal and shrunk by
	/// setRemovePosCarta or RemoveAllPosCards.
	/// </summary>
	List<Transform> posCartas = new List<Transform>();
	public CartaTrigger[] ctr = new CartaTrigger[8];
	public CartaSuerteTrigger[] srt = new CartaSuerteTrigger[8];
	public Transform[] posCartasDT;

    public RibbonManager[] rm = new RibbonManager[3];
    public RibbonManager[] rmDT = new RibbonManager[3];

    public CartaTrigger[] ctrDT = new CartaTrigger[8];

    /// <summary>
    /// Card width taken from ctr[0] in Awake; it drives both the spacing and the width cap of every
    /// hand layout.
    /// </summary>
    float anchoC;

    public  AlineadoHUD anchoMano;
	public  Transform playerCardsT;
    public Transform dtCardsT;

	public Transform banderaDT;

	public GameObject cartasDTBackground;
	public GameObject cartaDTSmoke;
	public GameObject cartasDTClock;
	/// <summary>
	/// Countdown seconds shown on the DT clock; Update lowers it only while the clock object is
	/// active.
	/// </summary>
	float cartasDTClockTime = 9;
	public TextMesh cartasDTClockText;
    public GameObject MargenIzquierdo, MargenDerecho, BarraInfo;
    /// <summary>
    /// Point just above the top of the screen; it is the end point of MoveOutCartaDT and the
    /// resting place of banderaDT. It stays at the zero vector if ctr[0] has no Carta.
    /// </summary>
    Vector3 banderaOutPos;

	public bool initDone = false;

    float T = 0;
    float HideGUItransitionTime = 1;
    bool transitioning = false;
    bool Inning = false;
    float BanderaSuperiorOriginalY, PlayerCardsOriginalY;
    /// <summary>
    /// World units the info bar and player hand travel during a hide or show transition.
    /// </summary>
    float heightMovement = 7;

	void Awake(){

		// High sorting order so the clock text draws above the hand cards (100 + index) and the DT
		// cards (250 + index).
		cartasDTClockText.gameObject.GetComponent<MeshRenderer> ().sortingOrder = 520;

		if (instance != null)
			Debug.LogError ("Carrousel already have an instance");
		
		instance = this;

		// Needs ctr[0] set up, and ctr must have at least as many entries as tr for the parenting
		// below.
		anchoC = ctr[0].getAnchoCarta ();

		emparentarCartas ();

        // Camera corners at z = 0 give the visible world rectangle for an orthographic main
        // camera.
        Vector3 bottomLeftCorner = Camera.main.ScreenToWorldPoint(new Vector3(0, 0, 0));
        Vector3 topRightCorner = Camera.main.ScreenToWorldPoint(new Vector3(Screen.width, Screen.height, 0));

        Rect screenBox = new Rect(bottomLeftCorner.x, 
                                 bottomLeftCorner.y,
								 topRightCorner.x - bottomLeftCorner.x,
								 topRightCorner.y - bottomLeftCorner.y);

        // Both hands sit 1.25 half-card-heights inside the bottom and top screen edges, measured
        // with the size of the first DT card.
        playerCardsT.transform.position = new Vector3(0, screenBox.yMin + (ctrDT[0].thisCarta.cartaSprite.GetBounds().size.y / 2) * 1.25f, 0);
        dtCardsT.transform.position = new Vector3(0, screenBox.yMax - (ctrDT[0].thisCarta.cartaSprite.GetBounds().size.y / 2) * 1.25f, 0);

		Carta testingCarta = ctr [0].thisCarta;
		if (testingCarta != null)
			banderaOutPos = new Vector3 (0, screenBox.yMax + testingCarta.cartaSprite.GetBounds ().size.y * .6f);

		banderaDT.transform.position = banderaOutPos;

		initDone = true;

		Vector2 spriteSize = srt [0].sprite.GetBounds ().size * 1.1f;
		// Example with 8 luck cards: 4 per row, the start is 1.5 widths left of the centre, so the
		// columns fall at -1.5, -0.5, 0.5 and 1.5 widths and the two rows sit half a height above
		// and below the centre.
		Vector2 startPos = (Vector2)screenBox.center + new Vector2 (-spriteSize.x * 1.5f, spriteSize.y * 0.5f); 

		for (int i = 0; i < srt.Length; ++i) {
			if (i < srt.Length / 2) {
				srt [i].transform.position = (Vector3)startPos + new Vector3 (spriteSize.x * i, 0, srt [i].transform.position.z);
			} else {
				srt [i].transform.position = (Vector3)startPos + new Vector3 (spriteSize.x * (i - srt.Length / 2), -spriteSize.y, srt [i].transform.position.z);
			}
		}
		setCartasSuerteUnable ();
	}

    void Start()
    {
        // Read in Start, after Awake has placed playerCardsT, so transitions go back to the
        // laid-out positions.
        BanderaSuperiorOriginalY = BarraInfo.transform.position.y;
        PlayerCardsOriginalY = playerCardsT.transform.position.y;
    }

	public void setEquiposSuerte(string eq){
		// Assumes srt has at least 8 entries.
		for (int i = 0; i < 8; ++i) {
			srt [i].setEquipo (eq);
		}
	}
	
	public void emparentarCartas (){
		for (int n=0; n<tr.Length; n++) {
			ctr [n].transform.parent = tr [n];
		}
	}

	public void armarAnchoTotal(){
		posCartas.Clear ();
		foreach(Transform ptr in tr){
			posCartas.Add (ptr);
		}
	}

	/// <summary>
	/// Removes every slot with that name, then lays out the rest again.
	/// </summary>
	public void setRemovePosCarta(string nombre){
		foreach (Transform go in tr) {
			if(go.name == nombre){
				posCartas.Remove (go);
			}
		}
		setRecentrarCartas ();
	}

	public void RemoveAllPosCards(){
		posCartas.Clear ();
		setRecentrarCartas ();
	}

	public void setBoolIsAtacando(bool b){
		foreach (CartaTrigger go in ctr) {			
			go.setBoolIsAtacando(b);
		}
	}

	public void setAtacando(bool b){		
		foreach (CartaTrigger go in ctr) {
			go.setAnimacionAtaqueYDefensa(b, go.transform.position);
		}
	}
	
	/// <summary>
	/// Total width is capped at anchoC × (count + 1.8) and split evenly. Example: anchoC 1, 4
	/// cards, 10 units free, cap 5.8, step 1.45, offset 2.4, so x = -2.4, -0.95, 0.5, 1.95. Each
	/// later card moves 0.3 closer on z. With an empty list the loop does nothing.
	/// </summary>
	public void setRecentrarCartas(){
		float anchoMaximo = anchoMano.getDistanciaParaCartas ();
		if (anchoMaximo > (anchoC * (posCartas.Count + 1.8f)))
			anchoMaximo = anchoC * (posCartas.Count + 1.8f);
		float anchoParcial = anchoMaximo / posCartas.Count;

		float offsetCentro = (anchoMaximo / 2 - anchoC / 2);
        
		for (int i = 0; i < posCartas.Count; ++i) {
			posCartas[i].localPosition = new Vector3(anchoParcial * i - offsetCentro, 0,  -0.3f * i); 
		}
	}

	public void setRecentrarCartasDT(bool isShowCards){

		// Primero desactivo todas las cartas
		for (int i = 0; i < ctr.Length; i++) 
		{
			ctr[i].GetComponent<Collider>().enabled = false;
		}

        // Ahora las acomodo en su posición

        List<Transform> myPositionCartas = new List<Transform>();
        // Only slots active in the hierarchy take part, so the DT layout adapts to how many DT
        // cards were shown.
        for (int i = 0; i < posCartasDT.Length; i++)
        {
            if (posCartasDT[i].gameObject.activeInHierarchy)
                myPositionCartas.Add(posCartasDT[i]);
        }

        float anchoMaximo = anchoMano.getDistanciaParaCartas();
        if (anchoMaximo > (anchoC * (myPositionCartas.Count + 1.8f)))
            anchoMaximo = anchoC * (myPositionCartas.Count + 1.8f);

        float anchoParcial = anchoMaximo / myPositionCartas.Count;

        float offsetCentro = (anchoMaximo / 2 - anchoC / 2);

        for (int i = 0; i < myPositionCartas.Count; i++)
        {
            myPositionCartas[i].localPosition = new Vector3(anchoParcial * i - offsetCentro, 0, -0.3f * i);
        }

        // Clock starts at 9 s; the first frame with the clock shown already displays 8" because
        // Update truncates.
        cartasDTClockTime = 9;
        cartasDTClock.SetActive (true);
		cartasDTClockText.text = (int)cartasDTClockTime+"\"";

        // false starts the hide transition in Update: info bar up and player hand down.
        instance.SetAnimGUIforCutscene(false);

        // Started by name, one coroutine for each DT card, all running at the same time.
        for (int i = 0; i < ctrDT.Length; ++i)
		    StartCoroutine("MoveInCartaDT", i);
    }

	/// <summary>
	/// Card starts at double scale at its current height and moves on y to the camera's height
	/// while shrinking back to its original scale. The background fades toward 200/255 alpha. Smoke
	/// is spawned 2.5 units below the card on arrival.
	/// </summary>
	IEnumerator MoveInCartaDT(int cartaIndex)
	{
		float prog = 0;
		Vector3 target = Camera.main.transform.position;
		Vector3 targetScale = ctrDT [cartaIndex].transform.localScale;

		ctrDT [cartaIndex].gameObject.transform.localScale *= 2;
		Vector3 initialPosition = ctrDT [cartaIndex].transform.position;
		initialPosition.x = Camera.main.transform.position.x;

		Vector3 dir = (initialPosition - target);
		Vector3 initialScale = ctrDT [cartaIndex].transform.localScale;
		Vector3 scaleDir = (initialScale - targetScale);

        cartasDTBackground.SetActive(true);

        while (prog < 1)
        {
            ctrDT[cartaIndex].gameObject.transform.position = new Vector3(ctrDT[cartaIndex].gameObject.transform.position.x, target.y + dir.y * (1 - prog), ctrDT[cartaIndex].gameObject.transform.position.z);
            ctrDT[cartaIndex].gameObject.transform.localScale = targetScale + scaleDir * (1 - prog);
            // Speed is 3 − index/5 per second, so card 0 takes about 0.33 s and card 7 (speed 1.6)
            // about 0.63 s.
            prog += Time.deltaTime * (3 - cartaIndex * 1 / 5f);
            cartasDTBackground.GetComponent<SpriteRenderer>().color = new Color(0, 0, 0, (200 * (0 + prog)) / 255);
            yield return null;
        }
        // Snaps to the exact end values, because prog can pass 1 on the last step.
        ctrDT[cartaIndex].gameObject.transform.position = new Vector3(ctrDT[cartaIndex].gameObject.transform.position.x, target.y, ctrDT[cartaIndex].gameObject.transform.position.z);
        ctrDT[cartaIndex].gameObject.transform.localScale = targetScale;
        Vector3 smokePosition = new Vector3(ctrDT[cartaIndex].gameObject.transform.position.x, ctrDT[cartaIndex].gameObject.transform.position.y - 2.5f, ctrDT[cartaIndex].gameObject.transform.position.z);
        Instantiate(cartaDTSmoke, smokePosition, Quaternion.identity);
    }

    /// <summary>
    /// Reverse of MoveInCartaDT: moves toward banderaOutPos while growing to double scale, then
    /// hides both the card and the background.
    /// </summary>
    IEnumerator MoveOutCartaDT(int cartaIndex)
    {
        float prog = 0;
        Vector3 target = banderaOutPos;
        Vector3 targetScale = ctrDT[cartaIndex].transform.localScale * 2;

        Vector3 initialPosition = ctrDT[cartaIndex].transform.position;
        initialPosition.x = Camera.main.transform.position.x;

        Vector3 dir = (initialPosition - target);
        Vector3 initialScale = ctrDT[cartaIndex].transform.localScale;
        Vector3 scaleDir = (initialScale - targetScale);

        while (prog < 1)
        {
            ctrDT[cartaIndex].gameObject.transform.position = new Vector3(ctrDT[cartaIndex].gameObject.transform.position.x, target.y + dir.y * (1 - prog), ctrDT[cartaIndex].gameObject.transform.position.z);
            ctrDT[cartaIndex].gameObject.transform.localScale = targetScale + scaleDir * (1 - prog);
            prog += Time.deltaTime * (3 - cartaIndex * 1 / 5f);
            // The factor 0 keeps the background fully transparent for the whole move out.
            cartasDTBackground.GetComponent<SpriteRenderer>().color = new Color(0, 0, 0, ((0) * (1 - prog)) / 255);
            yield return null;
        }
        cartasDTBackground.gameObject.SetActive(false);
        ctrDT[cartaIndex].gameObject.SetActive(false);
    }


    public void setSacarCartasDT(){

		// The text is set again below, so it ends at 5".
		cartasDTClockText.text = "8\"";
        for (int i = 0; i < ctrDT.Length; ++i)
		    StartCoroutine("MoveOutCartaDT", i);
        
		// true starts the show transition in Update, bringing the info bar and player hand back to
		// their original heights.
		instance.SetAnimGUIforCutscene (true);

		cartasDTClock.SetActive (false);
		
		cartasDTClockText.text = "5\"";

        // Gives back the colliders that setRecentrarCartasDT turned off.
        for (int i = 0; i < ctr.Length; i++)
        {
            ctr[i].GetComponent<Collider>().enabled = true;
        }
    }

	public void setDisableCartasEnManoDT(){
		for (int i=0; i<ctrDT.Length; i++) {
			ctrDT [i].thisCarta.cartaSprite.enabled = false;
		}
	}

	public void setMisCartasEnManoDT(int orden, string frmC1, string frmC2, string tC, string equipo, int frzC1, int frzC2, int nmrR, int numSabana, bool atac){
		ctrDT [orden].gameObject.SetActive (true);
		// DT cards sort at 250 + index, above the hand cards at 100 + index.
		ctrDT [orden].thisCarta.cartaSprite.SortingOrder = 250 + orden;
		ctrDT [orden].setCarta (frmC1, frmC2, tC, equipo, frzC1, frzC2, nmrR, numSabana, atac, false);
	}

	
	public void setMisCartasEnMano(int orden, string frmC1, string frmC2, string tC, string equipo, int frzC1, int frzC2, int nmrR, int numSabana, bool atac){
		ctr[orden].setElegidaFalse ();
		ctr[orden].thisCarta.cartaSprite.SortingOrder = 100 + orden;
		ctr[orden].setCarta (frmC1, frmC2, tC, equipo, frzC1, frzC2, nmrR, numSabana, atac, true);
		ctr [orden].centraFlechasAyB ();
	}

	public bool getIfCartaEnMano(int indice){
		return ctr[indice].getIfJugada();
	}

	public int getCartaEnMano(int indice){
		return ctr[indice].getNumeroRef ();
	}

	public void setCartaGlow(int nmrRef, bool glw){
		for(int i=0; i<ctr.Length; ++i){
			// Every card with that reference number gets the glow, not only the first.
			if(nmrRef== ctr[i].getNumeroRef ()){
				ctr[i].setGlow(glw);
			}
		}
	}

	public void setCartasSuerteEnabled(int cantidad){

		for (int i = 0; i < cantidad; ++i) {
			srt[i].setCartaEnabled(true);
		}
	}

	/// <summary>
	/// Sets the BoxCollider of the first cantidad luck cards to state, so true enables them.
	/// </summary>
	public  void disableCartaSuerteCollider(int cantidad, bool state){
		for (int i = 0; i < cantidad; ++i) {
			srt[i].GetComponent<BoxCollider>().enabled = state;
		}
	}

	public void setCartasSuerteUnable(){
		// Assumes srt has at least 8 entries.
		for(int i =0;i< 8;++i){
			srt[i].setCartaEnabled(false);
		}
	}
    
    /// <summary>
    /// true shows the margins and slides the GUI back in; false hides the margins and slides it
    /// out. T restarts at 0 each call.
    /// </summary>
    public void SetAnimGUIforCutscene(bool inning)
    {
        T = 0;
        Inning = inning;
        transitioning = true;
        MargenIzquierdo.SetActive(Inning);
        MargenDerecho.SetActive(Inning);
    }

    void Update()
    {
        // Player hand layout is redone every frame, so changes to posCartas or the hand width show
        // at once.
        setRecentrarCartas();
        if (cartasDTClock.activeInHierarchy)
        {
            cartasDTClockTime -= Time.deltaTime;
            cartasDTClockText.text = (int)cartasDTClockTime + "\"";
        }
        if (!transitioning)
            return;
        
        // Unscaled time keeps the transition running even when Time.timeScale is 0.
        T += Time.unscaledDeltaTime;
        if (T >= HideGUItransitionTime)
        {
            T = HideGUItransitionTime;
            transitioning = false;
            if (Inning)
                AcomodarCartasDeNuevo();
        }
        // Quadratic ease on a 1-second transition; when showing it is reversed. Example at T =
        // 0.5: hiding moves 0.25 × 7 = 1.75 units, showing leaves 0.75 × 7 = 5.25 units still to
        // go.
        float h = Mathf.Pow((T / HideGUItransitionTime), 2);
        if (Inning)
            h = 1 - h;

        h *= heightMovement;

        // Both branches move the info bar up by h and the hand down by h; only the sense of h
        // differs.
        if (Inning)
        {
            BarraInfo.transform.position = new Vector3(BarraInfo.transform.position.x, BanderaSuperiorOriginalY + h, BarraInfo.transform.position.z);
            playerCardsT.transform.position = new Vector3(playerCardsT.transform.position.x, PlayerCardsOriginalY - h, playerCardsT.transform.position.z);
        }
        else
        {
            BarraInfo.transform.position = new Vector3(BarraInfo.transform.position.x, BanderaSuperiorOriginalY + h, BarraInfo.transform.position.z);
            playerCardsT.transform.position = new Vector3(playerCardsT.transform.position.x, PlayerCardsOriginalY - h, playerCardsT.transform.position.z);
        }

        if (T >= HideGUItransitionTime && Inning)
        {
            AcomodarCartasDeNuevo();
        }
    }

    /// <summary>
    /// Lays the hand out again, then drops every unused card back to local y 0 in its slot.
    /// </summary>
    public void AcomodarCartasDeNuevo()
    {
        setRecentrarCartas();

        foreach (CartaTrigger carta in ctr)
        {
            if (!carta.thisCarta.CartaUsada)
                carta.transform.localPosition = new Vector3(carta.transform.localPosition.x, 0, carta.transform.localPosition.z);
        }
    }

    /// <summary>
    /// Turns back on the main collider of each unused card whose collider is off.
    /// </summary>
    public void ActivarLosCollidersQueTienenQueEstarActivadosHACK()
    {
        foreach (CartaTrigger carta in ctr)
        {
            Collider col = carta.GetComponent<Collider>();
            if (!carta.thisCarta.CartaUsada && !col.enabled)
                col.enabled = true;
        }
    }

    /// <summary>
    /// Lists each hand card with its used flag and main collider state, then names its enabled
    /// colliders. GetComponentsInChildren also returns the card's own collider.
    /// </summary>
    public string GetDebugInfo()
    {
        string msg = string.Empty;
        foreach (CartaTrigger carta in ctr)
        {
            Collider mainCollider = carta.GetComponent<Collider>();
            Collider[] innerColliders = carta.GetComponentsInChildren<Collider>();
            msg += "\t Carta " + carta.nombreOriginal + " | Usada: " + carta.thisCarta.CartaUsada + " | colliderEnabled: " + mainCollider.enabled + "\n";
            msg += "\t\t InnerColliders: (active)\n";
            foreach (Collider col in innerColliders)
            {
                if (col.enabled)
                    msg += "\t \t " + col.name + "\n";
            }
            msg += "\n";
        }
        return msg;
    }
}
