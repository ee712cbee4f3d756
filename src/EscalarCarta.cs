/*
 * Shows a card by growing it from zero to its Awake scale over 0.4 seconds, and passes card data
 * and visibility to the linked Carta.
 */
using UnityEngine;

public class EscalarCarta : MonoBehaviour
{
	Vector3 scaleOriginal;
	float timerScale;
	public Carta crt;
	bool mostrar = true;
	// Use this for initialization
	void Awake ()
	{
		scaleOriginal = transform.localScale;
	}

	void Update(){
		if (mostrar) {
			// Elapsed time times 2.5 is the grow fraction: after 0.2 s it is 0.5, so half scale;
			// after 0.4 s it ends at the full scale.
			if ((Time.time - timerScale) * 2.5f <= 1) {
				transform.localScale = Vector3.Lerp (Vector3.zero,
					scaleOriginal, (Time.time - timerScale) * 2.5f);
			} else {
				mostrar = false;
				transform.localScale = scaleOriginal;
			}
		}
	}

	public void setCarta (string frmC1, string frmC2, string tC, string equipo, int frzC1, int frzC2, int nmrR, int sabanaEsp,bool ataca)
	{
		// The object is named after nmrR, so 7 gives "7".
		name = nmrR+string.Empty;
		crt.setCarta (frmC1, frmC2, tC, equipo, frzC1, frzC2, nmrR,sabanaEsp,ataca);
		setMostrarCarta (true);
	}

	public void setMostrarCarta (bool b)
	{
		if (!b) {
			transform.localScale = Vector3.zero;
		} else {
			timerScale = Time.time;
			transform.localScale = Vector3.zero;
		}
		timerScale = Time.time;
		transform.localScale = Vector3.zero;
		mostrar = true;
		crt.setVisible (b);
	}
}
