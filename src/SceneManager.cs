using UnityEngine;

// Cargador de escenas del juego (no confundir con UnityEngine.SceneManagement).
public class SceneManager {

	public static void PreLoadScene(string escena, bool flag){
		Application.LoadLevel(escena);
	}
}
