/*
 * Shows the detail pop-up for one level. setPopUp fills the banner sprites and texts and deals the
 * level's cards into one of three card slot sets. It then animates banners and cards in and scales
 * the panel to fit the camera. While the renderer is enabled, pressing a card swaps the
 * description text for that card's explanation, and releasing restores the saved level text.
 * setClosePopUp clears the texts, hides the cards and deactivates the object. Each text assignment
 * sets maxChars to the text length and calls AcomodateTextBounds.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class PopUpNiveles : MonoBehaviour {

	public tk2dSlicedSprite spJ;
	public tk2dSlicedSprite spT;
	public tk2dTextMesh textHistoria;
	public tk2dTextMesh textCancha;
	public tk2dTextMesh introCarta;
	public tk2dTextMesh nombreEqp;
	public tk2dTextMesh partidoN;
	public tk2dTextMesh torneoName;
	public tk2dSprite fondoSprite;
	public tk2dSprite closeBtnSprite;
	public Carta[] cartaX1;
	public Carta[] cartaX2;
	public Carta[] cartaX3;
	/// <summary>
	/// Card held down since the last press; cleared on release or close.
	/// </summary>
	private Carta currentSelected;
	/// <summary>
	/// Level card text saved by setPopUp so a release can restore it.
	/// </summary>
	private string origText;
	public Transform refPos;
	private int numeroDeTorneo;
	/// <summary>
	/// Slot set chosen by the last armoCartas, which setClosePopUp deselects and deactivates.
	/// </summary>
	public Carta[] currentCartas;
	Mazo mazo = new Mazo();

	void Start () {
		
	}

	void Update () {
		if(GetComponent<Renderer>().enabled){
			if(Input.GetMouseButtonDown(0)){
				Ray ray = Camera.main.ScreenPointToRay(Input.mousePosition);
				RaycastHit hit;
				if(Physics.Raycast(ray,out hit, 100)){
					Carta cartaScr = hit.collider.GetComponent<Carta>();
					
					if(cartaScr != null){
						currentSelected = cartaScr;
						cartaScr.SetSelected(true);
						textCancha.text = WidowLang.GetText("CardExplication_"+mazo.getForma1(currentSelected.cartaID,0));
						textCancha.maxChars = textCancha.text.Length;
						AcomodateTextBounds(ref textCancha, 1.85f);
						string st = mazo.getForma1(currentSelected.cartaID,0);
						introCarta.text = st+": ";
						introCarta.maxChars = introCarta.text.Length;
						AcomodateTextBounds(ref introCarta, 1.5f);
					}    
				}    
			}

			if(Input.GetMouseButtonUp(0) && currentSelected != null){
				currentSelected.SetSelected(false);
				currentSelected = null;

				textCancha.text = origText;
				textCancha.maxChars = textCancha.text.Length;
				AcomodateTextBounds(ref textCancha, 1.85f); 
				// Sets the restored text's scale to a fixed 0.75, replacing any factor left by
				// earlier shrinking.
				textCancha.scale = Vector3.one * 0.75f;

				introCarta.text = WidowLang.GetText("CargaEspecial");
				introCarta.maxChars = introCarta.text.Length;
				AcomodateTextBounds(ref introCarta, 1.5f);
			}
		}
	}

	/// <summary>
	/// Multiplies the scale by limit over the estimated half-height when that height exceeds limit;
	/// a half-height of 3.7 against 1.85 halves the scale. Text within the limit keeps its current
	/// scale, so shrinking carries over between calls.
	/// </summary>
	void AcomodateTextBounds(ref tk2dTextMesh textScript, float limit){
		if(textScript.GetEstimatedMeshBoundsForString(textScript.text).extents.y > limit){
			float dim = textScript.GetEstimatedMeshBoundsForString(textScript.text).extents.y;
			float fact = limit/dim;
			textScript.scale = new Vector2(textScript.scale.x * fact, textScript.scale.y * fact);
		}
	}

	IEnumerator AnimateBandera(tk2dSlicedSprite sliced){
		tk2dTextMesh text = torneoName;
		// Target width is the title's estimated width times 32 plus 100. The sprite starts at its
		// right border's width and grows along easeOutBack over about half a second.
		float dim = text.GetEstimatedMeshBoundsForString(text.text).extents.x * 2 * 32 + 100;

		sliced.dimensions = new Vector2(sliced.borderRight * sliced.CurrentSprite.GetBounds().size.x * 32, sliced.dimensions.y);

		float prog = 0;
		while(prog < 1){
			float prop = MMath.Easing.easeOutBack(0,1,prog);
			sliced.dimensions = new Vector2(dim * prop,sliced.dimensions.y);

			prog += Time.deltaTime * 2;
			yield return null;
		}
	}

	IEnumerator AnimateBanderaJugar(tk2dSlicedSprite sliced){
		float prog = 0;
		while(prog < 1){
			float prop = MMath.Easing.easeOutBack(0,1,prog);
			// Grows the play banner from width 300 toward 400 over about half a second.
			sliced.dimensions = new Vector2(300 + 100 * prop,sliced.dimensions.y);
			
			prog += Time.deltaTime * 2;
			yield return null;
		}
	}

	IEnumerator AnimateCarta(Carta carta){
		// Angles above 180 are mapped to negatives, so a 350° resting tilt animates as -10° rather
		// than a near-full turn.
		Vector3 finalPos = carta.transform.localPosition;
		float finalAngle = carta.transform.eulerAngles.z;
		if(finalAngle > 180){
			finalAngle = finalAngle - 360;
		}

		carta.transform.localRotation = Quaternion.identity;
		carta.transform.localPosition = refPos.transform.localPosition;
		Vector3 dir = carta.transform.localPosition - finalPos;
		
		float prog = 0;
		while(prog < 1){
			// Slides the card from refPos to its resting spot in about a third of a second; the
			// lines after the loop set exact final values because prog overshoots 1.
			carta.transform.localPosition = finalPos + dir * (1 - prog);

			carta.transform.rotation = Quaternion.AngleAxis(finalAngle * prog, Vector3.forward);

			prog += Time.deltaTime * 3;
			yield return null;
		}

		carta.transform.localPosition = finalPos;
		carta.transform.localRotation = Quaternion.AngleAxis(finalAngle, Vector3.forward);
	}

	public void setPopUp(int i, NivelCancha nc, int _torneoNum) {

		// The parent's name is a suffix on both banner sprite names, so every parent needs
		// matching sprites.
		string color = nc.transform.parent.name;
		gameObject.SetActive(true);
		spJ.SetSprite("banderaJugar"+color);
		spT.SetSprite("bandera"+color);
		setCartas(nc.getCartas());

		textHistoria.text 		= nc.getTextoHistoria();
		textHistoria.maxChars 	= textHistoria.text.Length;
		AcomodateTextBounds(ref textHistoria, 2.5f);
		textCancha.text   		= nc.getTextoCartas();
		textCancha.maxChars		= textCancha.text.Length;
		AcomodateTextBounds(ref textCancha, 1.85f);
		introCarta.text = WidowLang.GetText("CargaEspecial");
		introCarta.maxChars		= introCarta.text.Length;
		AcomodateTextBounds(ref introCarta, 1.5f);
		nombreEqp.text 			= nc.getNombreEquipo();
		nombreEqp.maxChars 		= nombreEqp.text.Length;
		AcomodateTextBounds(ref nombreEqp, 1.5f);
		partidoN.text      		= WidowLang.GetText("Partido")+" "+(i+1);
		partidoN.maxChars		= partidoN.text.Length;
		AcomodateTextBounds(ref partidoN, 1.5f);
		origText = textCancha.text;
		numeroDeTorneo = _torneoNum;
		torneoName.text		= WidowLang.GetText("TorneoName_"+numeroDeTorneo);

		// Coroutines are started by name, so these strings must match the method names.
		StartCoroutine("AnimateBandera", spT);
		StartCoroutine("AnimateBanderaJugar", spJ);

		// Fits the panel into the visible world area minus 1.25 close-button widths, using the
		// smaller ratio. Room of 8×4 for a 10×10 sprite gives 0.4.
		Vector3 topLeft = Camera.main.ScreenToWorldPoint(Vector3.zero);
		Vector3 botRight = Camera.main.ScreenToWorldPoint(new Vector3(Screen.width, Screen.height, 0));
		Rect camRect = new Rect(topLeft.x, topLeft.y, botRight.x - topLeft.x, botRight.y - topLeft.y);
		Vector2 popUpSpriteSize = fondoSprite.GetBounds().size;
		float closeBtnSize = closeBtnSprite.GetBounds().size.x * 1.25f;
		
		float factor = 1;
		if((camRect.width - closeBtnSize) / popUpSpriteSize.x > (camRect.height - closeBtnSize) / popUpSpriteSize.y)
			factor = (camRect.height - closeBtnSize) / popUpSpriteSize.y; //Achica en base al lado con menor proporción
		else
			factor = (camRect.width - closeBtnSize)/ popUpSpriteSize.x;

		transform.localScale = Vector3.one * factor;
	}

	public void setClosePopUp() {
		Debug.Log("CIERRA POPUP");
		setCartasInvisibles();
		textCancha.text = string.Empty;
		textHistoria.text = string.Empty;
		nombreEqp.text = string.Empty;
		partidoN.text = string.Empty;
		introCarta.text =string.Empty;
		gameObject.SetActive(false);
		currentSelected = null;
		for(int i = 0; i < currentCartas.Length; i++){
			currentCartas[i].SetSelected(false);
			currentCartas[i].gameObject.SetActive(false);
		}
	}

	/// <summary>
	/// Matches the card count against the set lengths in the order cartaX1, cartaX2, cartaX3. A
	/// count at least cartaX3's length also uses cartaX3, and any other count deals no cards.
	/// </summary>
	void setCartas(string[] cartas) {
		Debug.Log("cartas.Length...... " + cartas.Length);
		if(cartas.Length == cartaX1.Length){
			armoCartas(cartaX1, cartas);
		}else if(cartas.Length == cartaX2.Length){
			armoCartas(cartaX2, cartas);
		}else if(cartas.Length >= cartaX3.Length){
			armoCartas(cartaX3, cartas);
		}
	}

	private void armoCartas(Carta[] cartaX, string[] cartas){
		int idCarta = 0;
		currentCartas = cartaX;
		// Fills at most three slots, and cartas must hold at least that many names.
		int tope = 3;
		if(cartaX.Length < 3)
			tope = cartaX.Length;
		for(int i = 0; i < tope ; i++){
			idCarta = mazo.getIdFromFormaEsp(cartas[i]);
			cartaX[i].setCarta(mazo.getForma1(idCarta,0),
			                   mazo.getForma2(idCarta,1),
			                   mazo.getTipoCarta(idCarta),
			                   EquipoAoB.EquipoA.ToString(),
			                   -1,-1,idCarta,mazo.getSpriteSheet(idCarta),true);
			
			cartaX[i].setVisible(true);
			cartaX[i].GetComponent<Collider>().enabled = true;

			StartCoroutine("AnimateCarta", cartaX[i]);
		}
	}

	/// <summary>
	/// Judges which set is showing by its first card only, hiding the first visible set in this
	/// order.
	/// </summary>
	private void setCartasInvisibles(){
		if(cartaX1[0].getIfVisible()){
			desaparecerCards(cartaX1);
		}else if(cartaX2[0].getIfVisible()){
			desaparecerCards(cartaX2);
		}else if(cartaX3[0].getIfVisible()){
			desaparecerCards(cartaX3);
		}
	}

	private void desaparecerCards(Carta[] cartaX){
		foreach(Carta carta in cartaX){
			carta.setVisible(false);
		}
	}

}
