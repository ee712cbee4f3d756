using UnityEngine;

// Pone la textura de la cancha del campeonato que se juega.
public class CanchaTexture : MonoBehaviour {

	public Texture[] texturas;

	public void setTexturaCancha(int campeonato){
		if(campeonato >= 0 && campeonato < texturas.Length){
			GetComponent<Renderer>().material.mainTexture = texturas[campeonato];
		}
	}
}
