/*
 * Moves the ball along passes and snaps it to holders. setPasePelota stores start and target and
 * sets the flight time from their distance; patearPelota then detaches the ball and starts the
 * timer, so Update moves it each frame. On arrival, a pending goal hides the ball, fires particles
 * and makes players celebrate. setAgarraPelota parents the ball to the named anchor and cancels
 * any pass.
 */
using UnityEngine;

public class PelotaManager : MonoBehaviour {
	public Transform[] punterosPelota;

	private float timer;
	private float velocidad = 0.5f;

	private bool pasar;
	private string tagUltimodueno = string.Empty;


	public pelotaParticulas particulas;
	public Transform ball;
	public ManajerJugadores jugadores;
	private bool isGol;
	private Vector3 origScale;

	private Vector3 dondeRecibe = new Vector3();
	private Vector3 dondeDispara = new Vector3();

	public string duenioPelota = string.Empty;

	void Awake() {
		origScale = ball.localScale;
	}

	private void Update() {
		if(pasar && (transform.position != dondeRecibe)) {
			// Lerp clamps the fraction at 1, so the ball ends exactly on dondeRecibe, which the
			// equality check below relies on.
			transform.position = Vector3.Lerp(dondeDispara, dondeRecibe, (Time.time - timer) / velocidad);
		}
		
		else if(pasar && (transform.position == dondeRecibe)) {
			pasar = false;
			
			if(isGol) {
				ball.GetComponent<Renderer>().enabled = false;
				setDisparaParticulas(transform.position);
				
				jugadores.setjugadoresAnim("Festeja");

				isGol = false;
			}
		}
	}
	
	public void setPasePelota(Vector3 desde, Vector3 hasta) { 
		dondeRecibe = hasta;
		dondeDispara = desde;

		// A distance of 20 gives a flight time of 0.3 seconds.
		velocidad = Vector3.Distance(dondeDispara, dondeRecibe) * 0.015f;
	}

	public void setIfGol(bool b) {
		isGol = b;
	}

	public void patearPelota() {
		// Unparenting stops the previous holder's movement from dragging the ball mid-flight.
		transform.parent = null;
		
		duenioPelota = string.Empty;
		
		timer = Time.time;
		pasar = true;
	}

	public string getTagUltimodueno() {
		return tagUltimodueno;
	}

	public string getTengoPelota() {
		return duenioPelota;
	}

	public void setPelotaVisible(bool b) {
		// Passing false never hides the ball.
		if((!ball.GetComponent<Renderer>().enabled) && (b)) {
			isGol = false;
			ball.GetComponent<Renderer>().enabled = true;
		}
			
	}

	public void setAgarraPelota(string nombreTr, string eq) {
		foreach(var p in punterosPelota) {
			if(p.name == nombreTr) {
				ball.GetComponent<Renderer>().enabled = true;

				ball.localScale = origScale;
				duenioPelota = p.name;

				pasar = false;

				transform.eulerAngles = p.eulerAngles;
				transform.position = p.position;
				transform.parent = p;


				tagUltimodueno = eq;
			}
		}
	}

	public void setDisparaParticulas(Vector3 pos) {
		particulas.setPosicionar(pos);
		particulas.setDisparaParticulas(true);
	}
	
}
