using UnityEngine;

// Ayuda de depuracion que las escenas publicadas no tienen: su instance queda en null.
public class DebuguerTallera : MonoBehaviour {
	public static DebuguerTallera instance;
	public MazoCartasXJugador mazoIA;
	public Mazo mazoReferencia;
	public bool ShowAIButtons;
	public bool debeJugarIA;
	public string mensajeATirarAlElegirCartaIA;
	public bool boolParaChequearSiDebeTirarRetrucaNow;

	public void Log(string texto, string tipo){
		Debug.Log(tipo + ": " + texto);
	}
}
