/*
 * Drives a goalkeeper by switching Animator bools, placing its pointer, choosing which goal
 * colliders are live and sliding the keeper toward a target. direccionSalta sets the start, target
 * and colliders, setAvanzar(true) starts the timed move run by Update, and setAvanzar(false) snaps
 * back to the central spot in idle. The two catch plays are held as pending and shown as idle
 * until animacionTrasCruce receives this object's name.
 */
using UnityEngine;

public class AnimArquero : MonoBehaviour {

	private string equipo = string.Empty;
	private string jugadaResuelta = string.Empty;
	/// <summary>
	/// Plays listed here stop the forward move when setIfAvanzar checks them.
	/// </summary>
	private string[] jugadasQuietas = new string[]{"idle"};

	public Animator anim;
	public PointrPosition pp;
	public PelotaManager pelota;
	public CollidersArco[] colArco;
	public Transform ArqueroRival;
	public Transform posCentral;
	public Transform posAdelantado;
	public Transform posFaseUno;
	public Transform[] posIzqoDer;
	public Transform posQuitaPelota;
	private float velocidad = 0.5f;
	private Vector3 salida = new Vector3();
	private Vector3 llegada = new Vector3();
	private AnimatorStateInfo animState;
	private bool chequeaClip = false;
	private bool avanzar = false;
	private bool centrando = true;
	private bool ataja = false;
	private float timer;
	/// <summary>
	/// Animator bool currently on; each new play turns it off first so only one stays set.
	/// </summary>
	private string jugadaRealizada = "idle";

	// Use this for initialization
	void Awake () {
		
		foreach (CollidersArco col in colArco){
			col.setNombreArquero(name);
		}
		transform.LookAt(ArqueroRival.position);
	}

	// Update is called once per frame
	void Update () {
		if(transform.position != llegada && avanzar){
			if(!chequeaClip){
				animState = anim.GetCurrentAnimatorStateInfo(0);
			}
			// While the Animator is in either IdleAtaja92 state the move waits; once another state
			// is seen, chequeaClip stops resampling and the lerp runs, reaching llegada 2 seconds
			// after timer with velocidad 0.5.
			if (animState.nameHash != Animator.StringToHash("Idle.IdleAtaja92") && animState.nameHash != Animator.StringToHash("Idle.IdleAtaja92 0"))
			{
				chequeaClip = true;
				transform.position = Vector3.Lerp(salida, llegada, (Time.time - timer) * velocidad);
			}
		}
	}

	public void setIfAvanzar(string anim){
		avanzar = true;
		foreach(string st in jugadasQuietas){
			if(st == anim){
				avanzar = false;
			}
		}
	}

	public void animacionTrasCruce(string nmbr){
		if(jugadaResuelta != string.Empty && nmbr == name){
			setAnimJugador1Tit(jugadaResuelta);
		}
	}

	private void delayParaAnim(){
		setAnimJugador1Tit(jugadaResuelta);
	}

	public void setAnimJugador1Tit(string jugada){
		anim.SetBool(jugadaRealizada,false);

		if(jugadaResuelta != string.Empty){
			pp.setPointerPos(jugadaResuelta);
			jugadaRealizada = jugadaResuelta;
			jugadaResuelta = string.Empty;
		}else{
			pp.setPointerPos(jugada);
			jugadaRealizada = setJugadaResuelta(jugada);
		}
		setIfAvanzar(jugadaRealizada);
		anim.SetBool(jugadaRealizada, true);
	}

	/// <summary>
	/// Example: "atajadaMirror" is stored as pending and "idle" plays now; any other play clears
	/// the pending one and plays as given.
	/// </summary>
	private string setJugadaResuelta(string jugada){ 
		jugadaResuelta = jugada;
		if(jugada == "atajadaEmbolsa" || jugada == "atajadaMirror"){
			jugada = "idle";
		}else{
			jugadaResuelta = string.Empty;
		}

		return jugada;
	}

	public void setEquipo(string st){
		equipo = st;
	}

	public string getEquipo(){
		return equipo;
	}

	public void setAvanzar(bool b){
		if(b){
			centrando = false;
			avanzar = true;
			timer = Time.time;
			chequeaClip = false;
		}else if(!b){
			avanzar = false;
			centrando = true;
			setAnimJugador1Tit("idle");
			salida = posCentral.position;
			transform.position = salida;
		}
	}

	public void direccionSalta(int i, bool atj){
		for(int x = 0; x < colArco.Length; x++){
			// With atj only collider i is on, otherwise every collider but i is on: for i = 1 of
			// three, atj gives off, on, off and no atj gives on, off, on.
			colArco[x].setColliderArco(((atj && x == i) || (!atj && !(x == i))),atj);
		}
		ataja = atj;
		anim.SetBool("fueGol", !atj);

		salida = posCentral.position;
		if(!atj){
			llegada = posIzqoDer[i].position;
		}else{
			llegada = getPosicionPointerPelota(i);
		}
	}

	public Vector3 getLadoArco(int i){
		if(!ataja)
			return colArco[i].transform.position;
		else
			return getPosicionPointerPelota(i);
	}

	private Vector3 getPosicionPointerPelota(int i){ 
		// Adds the pointer's offset from the keeper to the side spot.
		return posIzqoDer[i].position + (pp.transform.position - transform.position);
	}

	public void setAgarraPelota(string tg){
		if(tg == tag){
			pp.setPointerPos("agarroPelota");
			pelota.setAgarraPelota(pp.transform.name, equipo);
		}
	}
	public void atajaPelota(){
		Debug.Log("ATAJEEEEEEEEEEE PELOTAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAA");
		SendMessageUpwards("setGanaPelota", tag);
	}
}
