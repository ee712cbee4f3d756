/*
 * Configuration button that is shown only when the tutorial state matches its role, calls the
 * input manager on release, and writes a debug log on every third press. Tutorial completion is
 * read from the "TutoRealizado" preference through gameState; with no gameState or no
 * habilitarModos it counts as done.
 */
using UnityEngine;

public class ConfigButtonBehavior : MonoBehaviour {

    public Texture ConfigButton, ConfigButtonPressed;
    public InputManager inputManager;
    public bool isTutoButton;
    public GameState gameState;
    int testing = 0;

	// Use this for initialization
	void Start () {
        bool tutoIsDone = true;
        if (gameState && gameState.habilitarModos != null) {
            tutoIsDone = gameState.habilitarModos.getChequearPrefExiste("TutoRealizado");
        }

        if (isTutoButton)
        {
            gameObject.GetComponent<Renderer>().enabled = !tutoIsDone;
            gameObject.GetComponent<BoxCollider>().enabled = !tutoIsDone;
            // Deactivating the object also stops it receiving mouse events, so a hidden button
            // cannot be clicked.
            gameObject.SetActive(!tutoIsDone);
        }
        else
        {
            gameObject.GetComponent<Renderer>().enabled = tutoIsDone;
            gameObject.GetComponent<BoxCollider>().enabled = tutoIsDone;
            gameObject.SetActive(tutoIsDone);
        }

        gameObject.GetComponent<Renderer>().material.mainTexture = ConfigButton;
	}

    void OnMouseDown()
    {
        gameObject.GetComponent<Renderer>().material.mainTexture = ConfigButtonPressed;
        testing++;

        // testing counts presses; on the third press it reaches 3, the sound plays, a log is
        // written and the count resets to 0.
        if (testing > 2) {
            AudioManager.instance.PlaySfx("GritoGol");
            string currentTime = System.DateTime.Now.ToString();

            // Spaces, colons and slashes are replaced, so the time text in the log title contains
            // none of these characters.
            currentTime = currentTime.Replace(' ', '_');
            currentTime = currentTime.Replace(':', '-');
            currentTime = currentTime.Replace('/', '_');

            string messageTITLE = "CFCLog " + currentTime;

            DebugLogger.Log(messageTITLE, GameState.instance.GetDebugInfo());

            testing = 0;
        }
    }

    void OnMouseUp()
    {
        gameObject.GetComponent<Renderer>().material.mainTexture = ConfigButton;
        // The input manager is told on release, not on press.
        inputManager.configButtonPressed();
    }

}
