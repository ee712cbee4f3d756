/*
 * Shows a number from 1 to 10 on this object by selecting one cell of a texture grid, and can move
 * or hide the object. Awake precomputes a one-cell tiling scale and ten cell offsets, setFuerza
 * picks the offset for a value, setFuerzaEnBandera swaps between two assigned positions, and
 * setVisible toggles the renderer.
 */
using UnityEngine;

public class FuerzaCarta : MonoBehaviour
{
	/// <summary>
	/// Offsets for each value; offset holds the size of one grid cell and also serves as the tiling
	/// scale.
	/// </summary>
	Vector2 uno, dos, tres, cuatro, cinco, seis, siete, ocho, nueve, diez, offset;
	public Transform posInicial, posEnBandera;

	void Awake ()
	{
		// Se coloca y asigna la textura del objeto
		offset = new Vector2 (0.1666f, 0.1818f);
		// Column 4 holds 10 at row 4, then 1 to 4 at rows 3 down to 0; for example uno is (0.6664,
		// 0.5454).
		diez = new Vector2 (offset.x * 4, offset.y * 4);
		uno = new Vector2 (offset.x * 4, offset.y * 3);
		dos = new Vector2 (offset.x * 4, offset.y * 2);
		tres = new Vector2 (offset.x * 4, offset.y * 1);
		cuatro = new Vector2 (offset.x * 4, offset.y * 0);
		// Column 5 holds 5 to 9 at rows 4 down to 0.
		cinco = new Vector2 (offset.x * 5, offset.y * 4);
		seis = new Vector2 (offset.x * 5, offset.y * 3);
		siete = new Vector2 (offset.x * 5, offset.y * 2);
		ocho = new Vector2 (offset.x * 5, offset.y * 1);
		nueve = new Vector2 (offset.x * 5, offset.y * 0);
		// Scaling by one cell shows exactly one cell, so setFuerza only has to move the offset.
		gameObject.GetComponent<Renderer>().material.SetTextureScale("_MainTex", offset);
	}

	public void setFuerza(int f){
		// Values outside 1 to 10 match no case and leave the previous cell showing.
		switch(f){
		case (1):
			gameObject.GetComponent<Renderer>().material.SetTextureOffset("_MainTex", uno);
			break;
		case (2):
			gameObject.GetComponent<Renderer>().material.SetTextureOffset("_MainTex", dos);
			break;
		case (3):
			gameObject.GetComponent<Renderer>().material.SetTextureOffset("_MainTex", tres);
			break;
		case (4):
			gameObject.GetComponent<Renderer>().material.SetTextureOffset("_MainTex", cuatro);
			break;
		case (5):
			gameObject.GetComponent<Renderer>().material.SetTextureOffset("_MainTex", cinco);
			break;
		case (6):
			gameObject.GetComponent<Renderer>().material.SetTextureOffset("_MainTex", seis);
			break;
		case (7):
			gameObject.GetComponent<Renderer>().material.SetTextureOffset("_MainTex", siete);
			break;
		case (8):
			gameObject.GetComponent<Renderer>().material.SetTextureOffset("_MainTex", ocho);
			break;
		case (9):
			gameObject.GetComponent<Renderer>().material.SetTextureOffset("_MainTex", nueve);
			break;
		case (10):
			gameObject.GetComponent<Renderer>().material.SetTextureOffset("_MainTex", diez);
			break;
		}
	}

	/// <summary>
	/// Both transforms must be assigned in the inspector.
	/// </summary>
	public void setFuerzaEnBandera(bool b){
		if (b) {
			gameObject.transform.position = posEnBandera.position; //Al ganar un match...
		} else {
			gameObject.transform.position = posInicial.position;
		}
	}

	public void setVisible(bool b){
		gameObject.GetComponent<Renderer>().enabled = b;
	}
}
