/*
 * Runs one spinning loading wheel shared through a static instance. Awake registers the instance
 * and hides the object. setLoadingWheel turns the renderer and the indication sign on or off, and
 * Update spins the wheel only while loading is set. When the stairs sprite is visible, the sign
 * goes to a fixed height with empty text. Otherwise it sits below the score sprite and reads
 * "Reconectando". Init measures the camera's world view once.
 */
using UnityEngine;

public class LoadingWheel : MonoBehaviour {

	public static LoadingWheel instance;
	private bool loading;
	private bool initDone;

	public CartelIndicaciones indica;

	public tk2dSprite escaleras;
	public tk2dSprite score;

	Vector3 onEscaleraPos;
	Vector3 onCanchaPos;

	private Rect r;
	float timeWaiting;

	// Use this for initialization
	void Awake(){
		if(instance!=null)
			Debug.LogError("LoadingWheel already have an instance");

		instance = this;

		gameObject.SetActive(false);
		if(!initDone)Init();
	}

	void Init(){
		GetComponent<Renderer>().sortingOrder = 510;
		Vector3 botIz = Camera.main.ScreenToWorldPoint(Vector3.zero);
		Vector3 topDer = Camera.main.ScreenToWorldPoint(new Vector3(Screen.width,Screen.height,0));
		// World-space rectangle covered by the camera. Only its height is used below, so the
		// stairs spot sits at 40% of the view height.
		r = new Rect(botIz.x,botIz.y,topDer.x - botIz.x, topDer.y - botIz.y);

		onEscaleraPos = new Vector3(0, r.height * 0.4f, 0);
		initDone = true;
	}
	
	// Update is called once per frame
	void Update () {
		if(loading){
			// This turns -90 degrees per second about z, so the wheel makes a clockwise quarter
			// turn each second.
			transform.Rotate(Vector3.forward * -90 * Time.deltaTime);
		}
	}

	public void setLoadingWheel(bool b){

		if(!initDone)Init();

		// A repeated call with the current state returns without touching the renderer or the
		// sign.
		if(b != loading){
			loading = b;
			GetComponent<Renderer>().enabled = b;

			if(indica != null){
				if(b){
					if(escaleras.GetComponent<Renderer>().enabled ){
						indica.mostrarIndicacion(string.Empty);
						if(indica.transform.localPosition != onEscaleraPos)
							indica.transform.localPosition = onEscaleraPos;
					}
					else {
						// Just below the score sprite's bottom edge: a score centred at y=10 and 4
						// units tall gives 10-2-2=6. This is a world position, unlike the local
						// one used for the stairs.
						onCanchaPos = new Vector3(0, score.transform.position.y - score.GetBounds().size.y * 0.5f - 2, 0);
						if(indica.transform.position != onCanchaPos )
							indica.transform.position = onCanchaPos;
						indica.mostrarIndicacion("Reconectando");
					}
				}
				indica.gameObject.SetActive(b);
			}
		}
	}

	public bool getLoadingWheel(){
		return loading;
	}

}
