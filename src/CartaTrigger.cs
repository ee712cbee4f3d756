/*
 * Drives one hand card and its four arrows. Awake caches the Carta on the same object and finds
 * the children OpcionA to OpcionD. setCarta reloads the card, resets the played flag and enables
 * tapping only for cards in hand. Selected and Unselected show or hide the arrows, but an arrow is
 * shown, or gets a live collider, only once setFormaFlecha has given it a play name. After
 * setJugada, Selected does nothing until setCarta runs again.
 */
using UnityEngine;

// Disparador de una carta de la mano, en el mismo objeto que su Carta: la elige, la juega y maneja sus cuatro flechas.
public class CartaTrigger : MonoBehaviour {

	public Carta thisCarta;
	public string nombreOriginal;
	/// <summary>
	/// Index 0 to 3 means arrows A to D, the same in formasFlecha, so it must stay four long to
	/// match nombresFlechas.
	/// </summary>
	public FlechasPizarra[] flechas = new FlechasPizarra[4];
	public float distanciaFlecha = 1.2f;

	private static readonly string[] nombresFlechas = {"OpcionA", "OpcionB", "OpcionC", "OpcionD"};
	private bool jugada;
	private bool agarrada;
	private bool atacando = true;
	private bool manipulable = true;
	private string[] formasFlecha = new string[4];
	private float espacio;

	void Awake(){
		thisCarta = GetComponent<Carta>();
		nombreOriginal = name;
		for(int i = 0; i < flechas.Length; i++){
			// Needs children named exactly OpcionA to OpcionD; if one is missing, Find returns
			// null and the lookup throws.
			flechas[i] = transform.Find(nombresFlechas[i]).GetComponent<FlechasPizarra>();
		}
		setFlechasVisibles(false);
	}

	public void setCarta(string frmC1, string frmC2, string tC, string equipo, int frzC1, int frzC2, int nmrR, int sabanaEsp, bool ataca, bool enMano){
		// The object takes the reference number as its name, so 17 becomes "17"; nombreOriginal
		// keeps the name from Awake.
		name = nmrR + string.Empty;
		jugada = false;
		manipulable = enMano;
		atacando = ataca;
		gameObject.SetActive(true);
		thisCarta.setCarta(frmC1, frmC2, tC, equipo, frzC1, frzC2, nmrR, sabanaEsp, ataca);
		// Cards not in hand get no live collider, so a tap cannot select them.
		GetComponent<Collider>().enabled = enMano;
		setFlechasVisibles(false);
	}

	public bool getIfJugada(){
		return jugada;
	}

	public int getNumeroRef(){
		return thisCarta.getNumeroRef();
	}

	public float getAnchoCarta(){
		return thisCarta.getAnchoCarta();
	}

	public void setGlow(bool b){
		if(thisCarta.glow != null){
			thisCarta.glow.gameObject.SetActive(b);
		}
	}

	public void setBoolIsAtacando(bool b){
		atacando = b;
	}

	public void setAnimacionAtaqueYDefensa(bool b, Vector3 pos){
		atacando = b;
		// A played card keeps its look when the attack side changes.
		if(!jugada){
			thisCarta.setIfAtaca(b);
		}
	}

	public void setAgarrada(bool b){
		agarrada = b;
	}

	public void setElegidaFalse(){
		thisCarta.setIfElegida(false);
		setFlechasVisibles(false);
	}

	public void Selected(){
		if(!manipulable || jugada){
			return;
		}
		thisCarta.setIfElegida(true);
		thisCarta.SetSelected(true);
		setFlechasVisibles(true);
	}

	public void Unselected(){
		thisCarta.SetSelected(false);
		setFlechasVisibles(false);
	}

	//La carta jugada sale de la mano
	public void setJugada(){
		jugada = true;
		agarrada = false;
		setFlechasVisibles(false);
		thisCarta.setSacarCarta();
		thisCarta.setVisible(false);
	}

	//Las flechas salen hacia arriba de la carta: A y B al centro, C y D a los costados
	public void centraFlechasAyB(){
		flechas[0].transform.localPosition = new Vector3(0, distanciaFlecha, 0);
		flechas[1].transform.localPosition = new Vector3(0, distanciaFlecha * 2, 0);
	}

	public void resetFlechasActivas(){
		for(int i = 0; i < flechas.Length; i++){
			flechas[i].setActivo(false);
			flechas[i].GetComponent<Collider>().enabled = false;
		}
	}

	public void calculateAvailableSpace(){
		// With a card width of 2 and distanciaFlecha 1.2, espacio is 2.2, so setFlechasPositions
		// puts C at x -2.2 and D at x 2.2, both at height 1.8. Call this before
		// setFlechasPositions, or espacio stays 0 and C and D sit on the center line.
		espacio = thisCarta.getAnchoCarta() * 0.5f + distanciaFlecha;
	}

	public void setFormaFlecha(string forma, int i){
		formasFlecha[i] = forma;
		flechas[i].GetComponent<tk2dTextMesh>().text = string.IsNullOrEmpty(forma) ? string.Empty : WidowLang.GetText("CardTitle_" + forma);
	}

	public void setFlechasActivas(bool activa, int i, bool conCollider){
		flechas[i].setActivo(activa);
		// The collider needs both the caller's request and a play name, so an arrow without a play
		// name can never be tapped.
		flechas[i].GetComponent<Collider>().enabled = conCollider && !string.IsNullOrEmpty(formasFlecha[i]);
	}

	public void setFlechasPositions(){
		centraFlechasAyB();
		flechas[2].transform.localPosition = new Vector3(-espacio, distanciaFlecha * 1.5f, 0);
		flechas[3].transform.localPosition = new Vector3(espacio, distanciaFlecha * 1.5f, 0);
	}

	//El comodin juega sus cuatro formas: las de ataque o las de defensa
	public void setPosFlechasComodin(bool ataca){
		atacando = ataca;
		// Compares the card's type string with the enum member name.
		if(thisCarta.tipoC == TipoCarta.isComodin.ToString()){
			setFlechasPositions();
		}
	}

	public void setAnimaFlecha(string nombre){
		foreach(FlechasPizarra f in flechas){
			// Marks only the arrow whose object name equals nombre, such as "OpcionB", and unmarks
			// all the others.
			f.setFlechaMarcada(f.name == nombre);
		}
	}

	private void setFlechasVisibles(bool b){
		for(int i = 0; i < flechas.Length; i++){
			flechas[i].gameObject.SetActive(b && !string.IsNullOrEmpty(formasFlecha[i]));
		}
	}
}
