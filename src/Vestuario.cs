using UnityEngine;

// El vestuario: lleva al jugador al partido, con su mazo ya en el objeto "DontDestroy".
public class Vestuario : MonoBehaviour {

	/// <summary>
	/// Start runs once, on the first frame this component is enabled.
	/// </summary>
	void Start(){
		SceneManager.PreLoadScene(MenuOnOffline.MainGameSceneName, false);
	}
}
