/*
 * At start, activates the AR game object or, failing the preference check, the AR tutorial object.
 */
using UnityEngine;

public class ARButtonManager : MonoBehaviour {

	public GameObject ARTuto;
	public GameObject ARGame;
	public GameState gameState;

	// Use this for initialization
	void Start () {
		// A missing gameState or habilitarModos skips the check and shows the game, not the
		// tutorial.
		if(gameState == null || gameState.habilitarModos == null || gameState.habilitarModos.getChequearPrefExiste("TutoRealizado")){
			ARGame.SetActive(true);
		}else{
			ARTuto.SetActive(true);
		}
	}
}
