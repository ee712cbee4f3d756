using UnityEngine;

// Boton de los menus que maneja el InputManager; MainGameSceneName es la escena del partido.
public class MenuOnOffline : BotonBase {

	public const string MainGameSceneName = "Juego";

	private bool estadoBoton = true;

	public void setBotonBool(){
		estadoBoton = !estadoBoton;
	}

	public bool getEstadoBotonBool(){
		return estadoBoton;
	}

	public void setTextureBool(){
		estadoBoton = true;
		resetTouched();
	}

	public void setUntouched(){
		resetTouched();
	}
}
