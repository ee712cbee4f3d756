using UnityEngine;

// Reloj del partido: tiempo, tercio y cartas que quedan en la mano.
public class Reloj : MonoBehaviour {

	public tk2dTextMesh texto;

	public void setReloj(int tercio, int tiempo, int restoC){
		texto.text = WidowLang.GetText("Tiempo") + " " + tiempo + " - " + tercio + "/3 - " + restoC;
		setPrendeReloj(true);
	}

	public void setPrendeReloj(bool b){
		texto.GetComponent<Renderer>().enabled = b;
	}
}
