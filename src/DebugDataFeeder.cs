using UnityEngine;

// Ayuda de depuracion que las escenas publicadas no tienen: su instance queda en null.
public class DebugDataFeeder : MonoBehaviour {
	public static DebugDataFeeder instance;
	public static bool UseFeeder;
	public bool EmpiezaJugador;
	public bool UseDebugForzarSuerte;
	public Mazo.MovidaSuerte DebugForzarSuerte;

	public void Init(){
	}
}
