using UnityEngine;

// Clase responsable del movimiento, sonido y particulas generadas por las cartas dentro del mini-juego de Carrousel.

public class TrasladaCarta : MonoBehaviour
{
	public Transform inC, outC;
	public ParticulasManager pm;

	bool entrar, adentro = true, ganadora;
	float timer;
	Vector3 scaleOriginal, scaleWin;
	public Carrousel car;
	bool initDone;

	/// <summary>
	/// Runs once, from Update, after the carousel (if one is set) has finished its own setup.
	/// </summary>
	void Init(){
		Carta c = GetComponent<Carta> ();
		// Se calculan el tamaño de la pantalla
		Vector3 worldMin = Camera.main.ScreenToWorldPoint (Vector3.zero);
		Vector3 worldMax = Camera.main.ScreenToWorldPoint (new Vector3 (Screen.width, Screen.height, 0f));
		Rect screenBounds = new Rect (worldMin.x, worldMin.y, worldMax.x - worldMin.x, worldMax.y - worldMin.y);
		// Ubica los transform dependiendo del tamaño de la pantalla
		if (c != null && c.cartaSprite != null) {
			if(outC != null){
				// outC is moved past the screen edge on the side where it already sat relative to
				// inC, 0.8 card heights beyond, so the card starts hidden. The two-argument
				// Vector3 sets z to 0.
				if (outC.transform.position.y > inC.transform.position.y) {
					outC.transform.position = new Vector3 (outC.transform.position.x, screenBounds.yMax + (c.cartaSprite.GetBounds ().size.y * 0.8f));
				} else {
					outC.transform.position = new Vector3 (outC.transform.position.x, screenBounds.yMin - (c.cartaSprite.GetBounds ().size.y * 0.8f));
				}
			}
		}
		// Asigna posiciones de origen a la carta
		transform.position = outC.position;
		scaleOriginal = transform.localScale;
        // Winning size: a scale of 1 grows to 1.15.
        scaleWin = scaleOriginal * 1.15f;
		initDone = true;
	}

	// Métodos para asignar el entrar o salir de una carta
	public void setSacarCarta(){
		entrar = false;
		adentro = false;
		transform.position = outC.position;
	}

	public void setEntrarCarta(bool b){
		// Entering restarts the travel at 0. Leaving stores the current time as the start of the
		// winner growth in Update.
		timer = b ? 0f : Time.time;
		entrar = b;
		adentro = !b;

		if(b){
			reubicar();
		}
	}

	// Metodos para controlar cuando la carta sea seleccionada como ganadora
	public void setGanadora(bool b){
		ganadora = b;
	}
	// Re-ubica la carta fuera de la pantalla y restablece su escala
	void reubicar(){
        transform.position = outC.position;
		transform.localScale = scaleOriginal;
		ganadora = false;
		adentro = false;
	}
	// Invoca las partículas
	void particulasWin(){
		reubicar ();
		if (pm != null) {
			pm.setDisparaParticulas (true);
			SendMessageUpwards("disparaSoundParticulas");
		}
	}

	void Update ()
	{
		if (!initDone) {
			if (car == null || car.initDone) {
					Init ();
			}
		}
		//************* ESTE SCRIPT SIMULA EL MOVIMIENTO DE UNA CARTA CENTRAL HACIA UNA FUERA DE LA CARTA
		if (entrar) {
			// timer grows by three times the frame time, so the trip from outC to inC takes about
			// a third of a second.
			if (timer < 1f && !adentro) {
				transform.position = outC.position + (inC.position - outC.position) * timer;
				timer += Time.deltaTime * 3f;
			} else if (!adentro){
				// Clamped to exactly 1 so the card lands on inC despite any overshoot.
				timer = 1f;
				transform.position = outC.position + (inC.position - outC.position) * timer;
				adentro = true;
				if (pm != null) {
					Carrousel.instance.setRecentrarCartas(); //Asigna re-centradode posición
					transform.localPosition = new Vector3(transform.localPosition.x, 0f, transform.localPosition.z); 
					pm.setDisparaParticulas (true);
					SendMessageUpwards("disparaSoundParticulas");
                }
            }
		} else if(!entrar && adentro) {
			if (ganadora) {
				if (transform.localScale != scaleWin && adentro) {
					// Lerp clamps t at 1, so after 0.25 s the scale equals scaleWin and the else
					// branch runs once.
					transform.localScale = Vector3.Lerp (scaleOriginal, scaleWin, (Time.time - timer) * 4f);
				} else {
					adentro = false;
			        // Clearing adentro stops this branch. The card goes offscreen and particles
			        // fire 0.3 s later.
			        Invoke ("particulasWin", 0.3f);
				}
			} else {
				// A card that leaves without winning returns offscreen at once.
				reubicar();
			}
		}
	}
}
