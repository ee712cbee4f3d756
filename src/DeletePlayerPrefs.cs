using UnityEngine;

public class DeletePlayerPrefs : MonoBehaviour {

	// Use this for initialization
	void Start () {
		
		// Removes every PlayerPrefs key, not only this game's, each time Start runs.
		PlayerPrefs.DeleteAll();
		
	}
	
}
