/*
 * Switches between a normal camera and an AR camera with a marker when this object is clicked, and
 * swaps the button texture to match. On start, a coroutine polls every frame for an object tagged
 * "VuforiaMarkerPosition". When it finds one, it moves the marker there, takes the cutscenes
 * camera from that object's MainCameraReference, and then turns AR off. The first activation runs
 * a one-second sequence with ARPanel shown before AR is switched on for good. The static AR_ON is
 * written together with the private flag and can be read by other classes.
 */
using UnityEngine;
using System.Collections;

public class ARButtonBehaviour : MonoBehaviour {

    public Texture ARButtonOn, ARButtonOff;
    public GameObject NormalCamera, ARCamera;
    public GameObject Marker;
    public bool isTutoButton;
    public GameState gameState;
    private bool ARIsActive;
    private bool positionateMarker;
    private GameObject cutscenesCamera;
    public static bool AR_ON = false;
    private bool FirstTimeUse = false;
    public GameObject ARPanel;

	// Use this for initialization
	void Start () {
        Debug.Log("Start AR Button Behaviour");
        positionateMarker = true;
        
        if(isTutoButton)
            gameObject.transform.position = new Vector3(gameObject.transform.position.x - (Screen.width/1000), gameObject.transform.position.y, gameObject.transform.position.z);
        StartCoroutine(waitforcamera());
	}

    IEnumerator waitforcamera()
    {
        // The loop ends only once the tagged object exists; until then it keeps polling every
        // frame and the cameras stay as the scene set them.
        while (positionateMarker)
        {
            if (GameObject.FindGameObjectWithTag("VuforiaMarkerPosition"))
            {
                Debug.Log("Se encontro el Vuforiamarkerposition");
                Marker.transform.position = GameObject.FindGameObjectWithTag("VuforiaMarkerPosition").transform.position;
                cutscenesCamera = GameObject.FindGameObjectWithTag("VuforiaMarkerPosition").GetComponent<MainCameraReference>().mainCamera;
                positionateMarker = false;
                // DeactivateAR runs only after cutscenesCamera is assigned, so that camera is
                // re-enabled along with the normal one.
                DeactivateAR();
            }
            yield return null;
        }
    }

    void OnMouseDown()
    {
        Debug.Log("AR is active: " + ARIsActive.ToString());
        if (ARIsActive)
        {
            DeactivateAR();
        }
        else
        {
            // FirstTimeUse stays false until FirstTimeCamera finishes, so every click before that
            // starts the panel sequence again.
            if (!FirstTimeUse)
                StartCoroutine("FirstTimeCamera");
            else
                ActivateAR();
        }
    }

    IEnumerator FirstTimeCamera()
    {
        ARPanel.SetActive(true);
        ActivateAR();
        // During this second ARIsActive is true, so a click here runs DeactivateAR, and the
        // coroutine still switches AR on afterwards.
        yield return new WaitForSeconds(1);
        DeactivateAR();
        FirstTimeUse = true;
        ARPanel.SetActive(false);
        ActivateAR();
    }

    void ActivateAR()
    {
        gameObject.GetComponent<Renderer>().material.mainTexture = ARButtonOff;

        ARCamera.SetActive(true);
        Marker.SetActive(true);
        NormalCamera.SetActive(false);
        // cutscenesCamera is null when the tagged object was never found; Unity's object truth
        // test also treats destroyed objects as false.
        if(cutscenesCamera)
            cutscenesCamera.SetActive(false);

        AR_ON = ARIsActive = true;
    }

    //Para desactivar la realidad aumentada.
    void DeactivateAR()
    {
        gameObject.GetComponent<Renderer>().material.mainTexture = ARButtonOn;

        NormalCamera.SetActive(true);
        if (cutscenesCamera)
            cutscenesCamera.SetActive(true);

        ARCamera.SetActive(false);
        Marker.SetActive(false);

        AR_ON = ARIsActive = false;
    }


}
