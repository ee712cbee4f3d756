/*
 * Drives a level-select screen split into tournaments. On start it clamps the stored highest
 * level, picks the tournament that holds it, moves the view there and shows only that tournament's
 * levels and flag. Update turns each press into a raycast that either opens the pop-up for a level
 * or marks a button as touched. Each release is checked as a swipe, which changes tournament while
 * the pop-up is hidden. Arrows and swipes both go through setNextCampeonato and setPrevCampeonato,
 * which share numTorneo with the visibility code. Confirming play stores the chosen level and
 * tournament in OnlineOffline before loading the next scene.
 */
using UnityEngine;

public class BotonesYGestos : MonoBehaviour {
	
	public PopUpNiveles        popUp;
	public TrasladarXLerp      trsl;
	public NivelCancha[]       niveles;
	public BotonClasico[]      botones;
	public Transform[]		   torneos;
	public TextGris[] 		   tg;
	public Renderer[]		    banderas;
	/// <summary>
	/// Index into torneos of the tournament on screen. Every visibility check compares a parent
	/// name with torneos[numTorneo].name.
	/// </summary>
	private int 			numTorneo;
	/// <summary>
	/// Index in niveles of the level whose pop-up was last opened, read when play is confirmed.
	/// </summary>
	private int 			nivelElegido;
	private string btnTocado = string.Empty;
	private Vector3 initTouchPos;
	
	void Awake() {
		
		// Each flag shows a different region of its material's main texture, chosen by UV offset,
		// so the order of banderas must match these offsets.
		banderas[0].material.SetTextureOffset("_MainTex",new Vector2(0,0.75f));
		banderas[1].material.SetTextureOffset("_MainTex",new Vector2(0,0.5f));
		banderas[2].material.SetTextureOffset("_MainTex",new Vector2(0.5f,0.75f));
		
	}
	
	void Start () {
		setBotonesStart();
		getNivelStart();
		
		// Clamps the stored highest level so it indexes niveles; with 12 levels a stored 15
		// becomes 11.
		if(OnlineOffline.getNivelH() >= niveles.Length ){
			OnlineOffline.setNivelH(niveles.Length-1);
		}
		setNivelesHabilitados(OnlineOffline.getNivelH());
	}
	
	void Update () {
		// Swiping
		
		if(Input.GetButtonDown("Fire1")){
			initTouchPos = Camera.main.ScreenToWorldPoint( Input.mousePosition );
		}

		RaycastHit hit;
		// A press over a collider within 100 units goes to setBtnTocado. A release goes to
		// setBtnTocadoUp, with empty strings when nothing is under the pointer, which clears the
		// touched state of every button.
		if(Input.GetButtonDown("Fire1") && Physics.Raycast(Camera.main.ScreenPointToRay(Input.mousePosition), out hit, 100)){
			setBtnTocado(hit.transform.name, hit.transform.tag);
		}else if(Input.GetButtonUp("Fire1")){
			bool encima = Physics.Raycast(Camera.main.ScreenPointToRay(Input.mousePosition), out hit, 100);
			setBtnTocadoUp(encima ? hit.transform.name : string.Empty, encima ? hit.transform.tag : string.Empty);
		}
		
		// A drag counts only if it exceeds 0.75 world units and is more horizontal than vertical.
		// For example, (+1.0, 0.3) goes to the previous tournament and (-1.0, 0.3) to the next.
		if(Input.GetButtonUp("Fire1") && !popUp.GetComponent<Renderer>().enabled){
			Vector3 finalTouchPos = Camera.main.ScreenToWorldPoint( Input.mousePosition );
			Vector3 dif = finalTouchPos - initTouchPos;
			
			if(dif.magnitude > 0.75f){
				if(Mathf.Abs(dif.x) > Mathf.Abs(dif.y)){
					// Dirección Horizontal
					
					if(dif.x > 0){
						// izquierda a derecha
						setPrevCampeonato();
					}else{
						// Derecha a izquierda
						setNextCampeonato();
					}
				}
			}
		}
		
		// Fin Swipe
	}
	
	/// <summary>
	/// Levels 0–4 map to tournament 0, 5–9 to 1, and 10 and above to 2, so level 7 opens tournament
	/// 1.
	/// </summary>
	void getNivelStart(){
		if(OnlineOffline.getNivelH() < 5){
			numTorneo = 0;
		}else if(OnlineOffline.getNivelH() > 9){
			numTorneo = 2;
		}else{
			numTorneo = 1;
		}
		trsl.setAPosActual(torneos[numTorneo].position);
		grisarMapa();
		activarFlechas();
	}
	
	void grisarMapa(){
		for(int i = 0; i< tg.Length; i++){

			Debug.Log("CHEQUEO GRIIISSSSSSSSS "+i+" ... "+numTorneo);
			// Calls setVisible(true) on every overlay except the one at the current tournament's
			// index, so tg must be ordered like torneos.
			tg[i].setVisible(numTorneo != i);
		}
	}
	
	void setBotonesStart(){
		Vector2 btOFF = new Vector2(0f,0.25f);
		Vector2 btON  = new Vector2(0.5f,0.25f);
		botones[0].setTextura(btON,btOFF);
		botones[1].setTextura(btON,btOFF);
		// Actions are given as strings naming methods of this class.
		botones[0].setNextAccion("setPrevCampeonato");
		botones[1].setNextAccion("setNextCampeonato");
		botones[0].setEnabled(true);
		botones[1].setEnabled(true);
		
		botones[2].setTextura(new Vector2(0.5f,0.4f),new Vector2(0f,0.4f));        //X  Cancelar
		botones[2].setNextAccion("setCerrarPopUp");
		botones[3].setTextura(new Vector2(0.5f,0.75f),new Vector2(0f,0.75f));	 //check Jugar
		botones[3].setNextAccion("setIrANextLevel");
	}
	
	/// <summary>
	/// Levels up to nh get their localized texts and cards, with level nh flagged as the latest;
	/// later levels get setCandado. With nh = 3, levels 0–3 are filled.
	/// </summary>
	public void setNivelesHabilitados(int nh){
		for(int i = 0; i< niveles.Length;i++){
			niveles[i].setVisible(niveles[i].transform.parent.name == torneos[numTorneo].name); 
			
			
			if(i <= nh){
				niveles[i].setNivel(	i,
				                    	WidowLang.GetText("HistoriaTexts_"+i),
				                    	WidowLang.GetText("EspecialPorEquipo_"+i),
				                    	WidowLang.GetText("NombreEquipo_"+i),
				                    	CartasHack.getCartas(i),
				                    	i == nh);
			}else{
				niveles[i].setCandado();
			}
		}
		for(int j = 0; j < banderas.Length; j++){
			banderas[j].enabled = banderas[j].transform.parent.name == torneos[numTorneo].name; 
		}
	}

	public void setBtnTocado(string nm, string tg){
		
		// Levels are recognized by the tag of niveles[0] and buttons by the tag of botones[0].
		if(niveles[0].transform.tag == tg){
			for(int i = 0; i < niveles.Length; i++){
				if(niveles[i].transform.name == nm){
					nivelElegido = i;
					popUp.setPopUp(i, niveles[i], numTorneo);
					GetCurrentBandera().enabled = false;
					DesActivarFlechas();
					botones[2].setEnabled(true);
					botones[3].setEnabled(true);
				}
			}
		}else if(botones[0].tag == tg){
			foreach(BotonClasico bot in botones){
				bot.setTouched(nm == bot.name);
			}
		}
		btnTocado = nm;
	}

	/// <summary>
	/// Returns the first flag parented under the current tournament, or null when none matches.
	/// </summary>
	private Renderer GetCurrentBandera(){
		for(int i = 0; i < banderas.Length; i++){
			if(banderas[i].transform.parent.name == torneos[numTorneo].name){
				return banderas[i];
			}
		}

		return null;
	}
	
	public void setBtnTocadoUp(string nm, string tg){
		foreach(BotonClasico bot in botones){
			bot.setTouched(nm == bot.name);
		}
	}
	
	public void setCerrarPopUp(){
		popUp.setClosePopUp();
		activarFlechas();
		GetCurrentBandera().enabled = true;
		botones[2].setEnabled(false);
		botones[3].setEnabled(false);
	}
	
	void setIrANextLevel() {
		OnlineOffline.setJugarNivelHist(nivelElegido);
		// Uses the same thresholds as getNivelStart but on the chosen level, so the stored
		// tournament follows the level being played.
		if(OnlineOffline.getJugarNivelH() < 5){
			numTorneo = 0;
		}else if(OnlineOffline.getJugarNivelH() > 9){
			numTorneo = 2;
		}else{
			numTorneo = 1;
		}

		OnlineOffline.setCampeonatoN(numTorneo);
		
		OnlineOffline.setNombreEquipoHUD(WidowLang.GetText("NombreEquipoHud_"+nivelElegido));
		OnlineOffline.setCartasXNivel(CartasHack.getCartas(nivelElegido));

		SceneManager.PreLoadScene("Vestuario", false);
	}
	
	void setNextCampeonato(){
		
		if(numTorneo < 2){
			Debug.Log("setNextCampeonato()");
			numTorneo++;
			activarFlechas();
			cambiaTorneo();
		}
	}
	
	void setPrevCampeonato(){
		
		if(numTorneo > 0){
			Debug.Log("setPrevCampeonato()");
			numTorneo--;
			activarFlechas();
			cambiaTorneo();
		}
	}
	
	void cambiaTorneo(){
		trsl.setAvanzar(torneos[numTorneo].position,1);
		
		for(int i = 0; i< niveles.Length;i++){
			niveles[i].setVisible(niveles[i].transform.parent.name == torneos[numTorneo].name); 
		}
		for(int j = 0; j < banderas.Length; j++){
			banderas[j].enabled = banderas[j].transform.parent.name == torneos[numTorneo].name; 
		}
		
		grisarMapa();
	}
	
	void activarFlechas(){
		// The previous arrow is enabled after the first tournament and the next arrow before the
		// last.
		botones[0].setEnabled(numTorneo > 0);
		botones[1].setEnabled(numTorneo < torneos.Length-1);
	}

	void DesActivarFlechas(){
		botones[0].setEnabled(false);
		botones[1].setEnabled(false);
	}

	public void salirDelJuego(){
		GameObject.Destroy(OnlineOffline.GO);
		Application.LoadLevel("MenuInicio");
	}

}
