/*
 * Moves the camera rig. Each travel eases the tripod from where it is to one randomly chosen
 * posTomas shot. Meanwhile the camera's look point slides from its last spot toward target. When
 * the move ends, the tripod slowly spins, but only if pivoting was asked for and pivot and target
 * share one position. The irABase flag stops repeated trips to the base position from restarting
 * the move.
 */
using UnityEngine;

public class MovimientosCamara : MonoBehaviour {	

	public Transform posCancha;
	public Transform posBase;
	public Transform posPivot;
	public Transform[] posTomas;
	public Transform target;
	public Transform miraForward;
	public Transform tripode;
	private Vector3 tripodeRotacion;
	
	private Vector3 pSalida=Vector3.zero;
	private Vector3 tInicial=Vector3.zero;

	private Vector3 targetCamera=Vector3.zero;

	private bool moverCam;
	private bool pivotar;
	
	private float velocidad =0.5f;
	private float tiltY;
	private float transicion;
	private float timer;

	private bool irABase;
	
	private float zoomFactor=1;

	private int randTomas=2;

	void Awake(){
		transform.LookAt(posCancha);
		setCamaraAPosBase();
	}

	void Update(){
		
		/*
		 * Transiciones Camara Tirada
		 * */
		
		if(moverCam){
			// Progress reaches 1 after 1/velocidad seconds, which is 2 seconds at 0.5. SmoothStep
			// eases both the start and the end.
			if((Time.time - timer) * velocidad <= 1.0f){
				transicion=Mathf.SmoothStep(0.0f, 1.0f,(Time.time - timer) * velocidad);
				// zoomFactor scales the shot's world position from the origin, not the distance to
				// the target.
				tripode.position = Vector3.Lerp(pSalida, posTomas[randTomas].position * zoomFactor, transicion);
				targetCamera=Vector3.Lerp(tInicial, target.position, transicion);
				if(tripode.eulerAngles != Vector3.zero){
					tripode.eulerAngles=Vector3.Lerp(tripodeRotacion,Vector3.zero, transicion);
				}
				transform.LookAt(targetCamera);

			}else{
				moverCam=false;
			}
		}else if(posPivot.position==target.position && pivotar){
			tripode.Rotate(Vector3.up*Time.deltaTime*2);
			transform.LookAt(targetCamera);
		}
	}
	
	public void setCamaraAPosBase(){
		zoomFactor=1;
		setTravelling(posBase.position,posCancha.position, false, 1);
	}
	
	public void setRedirigirCamera(Vector3 posLlegada, Vector3 trgt){
		posPivot.position=posLlegada;
		target.position=trgt;
	}
	
	public void setTravelling(Vector3 posLlegada, Vector3 trgt, bool pvtr, float zoom=1){		
		zoomFactor=zoom;
		// The first call aimed at posBase runs and sets irABase. Later calls to posBase are
		// skipped until a call with another destination clears the flag.
		if(posLlegada!=posBase.position){
			irABase=false;
		}
		if(!irABase){
			// Integer Range excludes its upper bound, so the index runs from 0 to Length-1.
			randTomas = UnityEngine.Random.Range(0,posTomas.Length);
			tInicial=targetCamera;
			pSalida=tripode.position;
			tripodeRotacion = tripode.eulerAngles;
			// posLlegada only moves the pivot marker. The tripod's destination is always the
			// randomly picked shot.
			posPivot.position=posLlegada;
			target.position=trgt;
			
			pivotar=pvtr;
		
			timer=Time.time;
			moverCam=true;	
		}
		if(posLlegada==posBase.position){
			irABase=true;
		}
	}	
}
