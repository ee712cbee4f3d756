using UnityEngine;

// Fuerza que las especiales suman (o restan) a la jugada del equipo.
public class Pentagono : MonoBehaviour {

	public tk2dTextMesh texto;

	public void setPentagono(int f){
		texto.text = f > 0 ? "+" + f : f.ToString();
		GetComponent<Renderer>().enabled = f != 0;
		texto.GetComponent<Renderer>().enabled = f != 0;
	}
}
