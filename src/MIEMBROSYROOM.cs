/*
 * setTexto and setTexto2 append each string plus a newline to a static text; nothing here clears
 * either text.
 */
using UnityEngine;

public class MIEMBROSYROOM : MonoBehaviour {

	public static string texto = string.Empty;
	public static string texto2 = string.Empty;

	private GUIStyle myStyle = new GUIStyle ();

	void OnGUI () {
	}

	public static void setTexto(string st){
		texto = texto + st + "\n";
	}
	public static void setTexto2(string st){
		texto2 = texto2 + st + "\n";
	}
}
