/*
 * Drives one player's position, facing, animator state and contact reactions. setPosicion chooses
 * a destination from the PosTitular or PosSuplente slots. setAvanzar records the start and
 * destination and derives the lerp duration. Update moves the transform once the animator has left
 * its Idle states, then returns the player to idle on arrival. setAnimJugador1Tit toggles animator
 * bools and may keep a follow-up play in jugadaResuelta, which animacionTrasCruce or
 * setDesbloquearAnimacion applies later, while OnTriggerEnter reports crossings and ball gains to
 * parent objects through SendMessageUpwards.
 */
using UnityEngine;

public class setAnimaciones : MonoBehaviour {
	public Animator anim;
	public PointrPosition pp;
	public Transform[] PosTitular;
	public Transform[] PosSuplente;
	public Transform ArqueroRival;

	private Vector3 posicion ; 

	Vector3 salida ;
	Vector3 llegada ;
	private Vector3 nuevoTarget ;
	private float timer;
	private int posInt;
	public  int posSalidaInt;
	public int posLlegadaInt;
	public PelotaManager pelota;
	public Transform puntero;
	private bool soyTitular;
	private bool avanzar;
	private bool chequeaClip;
	private bool estoyVolviendo;
	private bool offsetCollider;
	/// <summary>
	/// A play in this list leaves avanzar false in setIfAvanzar, so the player stays in place while
	/// it runs.
	/// </summary>
	private string[] jugadasQuietas = new string[]{"paseExitoso1", "interceptaExitoso", "interceptaFallida", "idle", "Foul", "festeja"};

	private string jugadaRealizada = "idle";

	private string jugadaResuelta = string.Empty;
	private Vector3 PosColliderOrig = new Vector3();
	public BoxCollider bxC;
	private float velocidad = 0.5f;
	private Vector3 vdist = new Vector3();
	private AnimatorStateInfo animState;
	private string equipo = string.Empty;



	// Use this for initialization
	void Start () {
		// Keeps the collider's starting center so setOffsetCollider(false) can restore it.
		PosColliderOrig = bxC.center;
	}
	
	// Update is called once per frame
	void Update () {
		// Once a non-idle state is seen, chequeaClip stops animState from being read again until
		// arrival. Vector3.Lerp clamps its fraction to 1, so after velocidad seconds the position
		// equals llegada exactly and the else branch runs.
		if (this.transform.position !=  llegada && avanzar ){
			if (chequeaClip == false){
				animState = anim.GetCurrentAnimatorStateInfo(0);
			}
			if (animState.nameHash != Animator.StringToHash("Idle.Idle") && animState.nameHash != Animator.StringToHash("Idle.Idle 0")){
				chequeaClip = true;
				this.transform.position = Vector3.Lerp(salida , llegada, (Time.time-timer)/velocidad );
			}
		} 
		else if (this.transform.position == llegada && jugadaRealizada != "idle"){
			chequeaClip = false;
			avanzar = false;
			setAnimJugador1Tit("idle");
			estoyVolviendo = false;
			setTarget (false);
		}
	}


	public void forzarDetenerse(){

		avanzar = false;

	}

	public void setDesbloquearAnimacion(){
		if (jugadaRealizada == "Foul"){
			jugadaResuelta = "corre";
			this.setAnimJugador1Tit(jugadaRealizada);
			this.setAvanzar(true);
		}
		else if (jugadaRealizada == "festeja"){
			jugadaResuelta = "idle";
			this.setAnimJugador1Tit(jugadaRealizada);
			this.setAvanzar(false);
		}
	}

	public void setIfAvanzar(string anim){
		avanzar= true;
		foreach (string item in jugadasQuietas) {
			if (item == anim){
				avanzar = false;
			}
		};
	}

	public void animacionTrasCruce(string nmbr){
		// Only a pending play is replayed: the player whose name matches applies it at once, and
		// every other player applies it after 0.1 s or 0.25 s.
		if (jugadaResuelta != string.Empty){
			if (nmbr == this.name){
				this.setAnimJugador1Tit(jugadaResuelta);

			}
			else if (jugadaResuelta == "interceptaExitoso") {
				Invoke ("delayParaAnim", 0.1f);
			}
			else if (jugadaResuelta == "gambetear" || jugadaResuelta == "gambeta8Fallida" || jugadaResuelta == "Barrida1OK" || jugadaResuelta=="Foul"){
				Invoke ("delayParaAnim", 0.1f);
			}
			else {
			Invoke ("delayParaAnim" , 0.25f);
			}
		}

	}


	void delayParaAnim(){
		this.setAnimJugador1Tit(jugadaResuelta);	
	}


	/// <summary>
	/// A pending jugadaResuelta overrides the requested play. A request for "corre" during "Foul"
	/// keeps "Foul". Otherwise setJugadaResuelta maps the request: "gambetear" sets the bool
	/// "corre" and stores "gambetear", which the next call turns on.
	/// </summary>
	public void setAnimJugador1Tit(string jugada) {
		anim.SetBool (jugadaRealizada, false);
		if (jugadaResuelta!=string.Empty){
			pp.setPointerPos(jugadaResuelta);
			jugadaRealizada = jugadaResuelta;
			jugadaResuelta = string.Empty;
		}
		else if (jugadaRealizada == "Foul" && jugada == "corre"){

		}
		else{
			pp.setPointerPos(jugada);
			jugadaRealizada = setJugadaResuelta(jugada);
		}
		setIfAvanzar(jugadaRealizada);
		anim.SetBool (jugadaRealizada, true);

	}

	/// <summary>
	/// Returns the animator bool to set now. "paseExitoso1" maps to "idle" and the listed duel
	/// plays map to "corre", each kept as pending. Any other play has no pending follow-up.
	/// </summary>
	private string setJugadaResuelta (string jugada){
		jugadaResuelta = jugada;
		if (jugada == "paseExitoso1") {
			jugada= "idle";
		}
		else if (jugada == "interceptaFallida" || jugada == "interceptaExitoso" || jugada == "gambetear" || jugada == "gambeta8Fallida" || jugada == "Barrida1OK" || jugada == "Foul") {
			jugada= "corre";
		} 
		else {
			jugadaResuelta = string.Empty;
		}
		return jugada;	
	}

	public void setEquipo (string st){
		equipo = st;
	}

	public void  setSoyTitular(bool b){
		soyTitular = b;
	}

	public string getEquipo(){
		return equipo;
	}

	public bool getSoyTitular(){
		return soyTitular;
	}

	public Vector3 getPosLlegada(){
		return llegada;
	}

	public void setAvanzar(bool b){
		if (b){
			if (jugadaRealizada != "Foul"){
				salida = this.transform.position;
				posLlegadaInt = posInt;
				llegada = posicion;
				// Duration grows with distance: 10 units gives 0.5 s, so every run covers about 20
				// units per second.
				velocidad = Vector3.Distance(salida,llegada)*0.05f;
				timer = Time.time;
			}
		}
		else {
			// Stopping snaps the player onto posicion and makes both slot indices equal, so
			// setTarget aims at the next starting slot.
			setCollider(true);
			setOffsetCollider(false);
			estoyVolviendo = false;
			jugadaResuelta = string.Empty;
			this.setAnimJugador1Tit("idle");
			posLlegadaInt = posInt;
			posSalidaInt = posInt;
			llegada = posicion;
			salida = posicion;
			this.transform.position = llegada;
		}
		// Aims using the current avanzar flag, not the argument b.
		setTarget(avanzar);
	}

	public float setAjustarVelocidad(Vector3 s, Vector3 l){
		vdist = s - l;
		return vdist.magnitude;
	}

	public void setCollider(bool b){
		this.transform.GetComponent<Collider>().enabled = b;
	}

	void sendMessageRedireccionar(){
	}
	void sendMessageSwitchTitulares(){
	}


	void OnTriggerEnter(Collider col){
		if (col.tag == "EquipoA" || col.tag == "EquipoB") {
			if (col.tag != this.tag) {
				// estoyVolviendo lets one crossing be reported until arrival or setAvanzar(false)
				// clears it.
				if (pelota.getTagUltimodueno () == this.tag && estoyVolviendo == false) {
					pelota.setDisparaParticulas (puntero.transform.position);
					SendMessageUpwards ("setCruceJugadores", this.name); 
					Invoke ("sendMessageRedireccionar", 3f);		
					estoyVolviendo = true;
				}
			}
		}
		else if (col.tag == "Pelota" && pelota.getTengoPelota()==string.Empty) {
			if (soyTitular == false && jugadaRealizada == "corre" && pelota.getTagUltimodueno() == this.tag){
				pelota.setDisparaParticulas (puntero.transform.position);
				Invoke("sendMessageSwitchTitulares",1.5f);
			}
			else if (soyTitular == true && (jugadaRealizada == "gambetear" || jugadaRealizada =="corre" ) && pelota.getTagUltimodueno()==this.tag) {
				pelota.setDisparaParticulas (puntero.transform.position);
				SendMessageUpwards ("setGanaPelota", this.getEquipo());
			}
			else if (soyTitular == true && jugadaRealizada=="interceptaExitoso" && pelota.getTagUltimodueno() != this.tag) {
				pelota.setDisparaParticulas (puntero.transform.position);
				SendMessageUpwards ("setGanaPelota", this.getEquipo());
			}
		}
		
	}


	public void setOffsetCollider(bool b){
		if (b&& offsetCollider == false) {
			// The box moves forward by a quarter of the run: 8 units puts its center at (0,0,2).
			// The flag makes repeated calls no-ops.
			float mag = (salida-nuevoTarget).magnitude;
			bxC.center = Vector3.forward*(mag*0.25f);
			offsetCollider = true;
		} else if (b==false&& offsetCollider == true) {
			bxC.center = PosColliderOrig;
			offsetCollider = false;
		}
	}

	public void setAgarraPelota(string tg){
		if (tg == this.tag && soyTitular == true) {
			pelota.setAgarraPelota (puntero.name,this.tag);
		} 
	}
	/// <summary>
	/// Returns the last valid index, not the count.
	/// </summary>
	public int getPosTitularLength(){
		return PosTitular.Length-1;
	}

	public int getPosSuplenteLength(){
		return PosSuplente.Length-1;

	}

	public void setPosicion(int f , bool siAtaco, int combate, bool isPase){
		if (siAtaco==false){
			// Defending mirrors the phase: with 6 starting slots, f = 1 becomes 3.
			f = PosTitular.Length-f-2;
			
		}
		posInt = encuadrarPosFase (f+combate);
		if (this.getSoyTitular () == true) {
			posicion = PosTitular [posInt].position;
			
		} else if (f==3 && isPase && siAtaco) {
			posicion = PosTitular[posInt].position;
		}
		else if (siAtaco||combate!=1) {
			posicion = PosSuplente [posInt].position;
		}

	}

	void setTarget(bool avanzando){
		// A player that is stationary on its slot, or has arrived, faces the next starting slot.
		// Otherwise it faces its destination.
		if ((avanzando == false && posLlegadaInt == posSalidaInt) || this.transform.position == llegada) {
			nuevoTarget = PosTitular [encuadrarPosFase (posLlegadaInt + 1)].position;
			
		} else {
			nuevoTarget = llegada;
		}
		transform.LookAt (nuevoTarget);


	}

	public Vector3 getPosicionPointerPelota(){
		return posicion + (puntero.position-this.transform.position);
	}
	/// <summary>
	/// Out-of-range indices fold by parity. Negative even goes to 0 and negative odd goes to 1, so
	/// -3 gives 1 because -3 % 2 is -1. Above the last index, even goes to 4 and odd goes to 5, so
	/// 7 gives 5.
	/// </summary>
	private int encuadrarPosFase(int f){
		if (f > getPosTitularLength () || f < 0) {
			if (f < 0) {
				if (f % 2 == 0) {
					return 0; 
				} else {
					return 1;
				} 
			} else {
				if (f % 2 == 0) {
					return 4; 
				} else {
					return 5;
				} 
			}
		} else {
			return f;
		}
	}
}
