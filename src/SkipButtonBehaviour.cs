/*
 * Skip button that is shown only while the tutorial flag is unset. Pressing it shows the pressed
 * texture, releasing it toggles the exit popup, and accepting closes the popup and ends the
 * tutorial through gameState.
 */
using UnityEngine;

public class SkipButtonBehaviour : MonoBehaviour {

    public Texture skipButton, skipButtonPressed;
    public GameObject exitPopUp;
    public GameState gameState;

	// Use this for initialization
	void Start () {

        // Without gameState or habilitarModos the tutorial counts as done, so the button is hidden
        // and cannot be clicked.
        bool tutoDone = !gameState || gameState.habilitarModos == null || gameState.habilitarModos.getChequearPrefExiste("TutoRealizado");
        gameObject.GetComponent<Renderer>().enabled = !tutoDone;
        gameObject.GetComponent<BoxCollider>().enabled = !tutoDone;
        
        gameObject.GetComponent<Renderer>().material.mainTexture = skipButton;  
            
	}

    void OnMouseDown()
    {

        gameObject.GetComponent<Renderer>().material.mainTexture = skipButtonPressed;
    }

    void OnMouseUp()
    {
        gameObject.GetComponent<Renderer>().material.mainTexture = skipButton;
        // Toggles the popup, so a second release closes a popup that is already open.
        exitPopUp.SetActive(!exitPopUp.activeInHierarchy);
    }

    public void CancelarSkip()
    {
        exitPopUp.SetActive(!exitPopUp.activeInHierarchy);
    }

    public void AceptarSkip()
    {
        // CancelarSkip and AceptarSkip toggle rather than hide, so each closes the popup only when
        // it is open.
        exitPopUp.SetActive(!exitPopUp.activeInHierarchy);
        gameState.setTerminoTuto();
    }

}
