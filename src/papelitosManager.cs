/*
 * Colours and fires the assigned papelitos particle system. Awake sets it blue, and
 * setColorPapelitos gives blue for "EquipoA" and red for any other string.
 */
using UnityEngine;

public class papelitosManager : MonoBehaviour {

	public ParticleSystem papelitos;

	// Use this for initialization
	void Awake () {
		setColorPapelitos ("EquipoA");
	}

	void Start () {

	}

	void Update () {
		
	}

	public void setCantidadPapelitos(int i)
	{
		papelitos.emissionRate = i;
	}


	public void setColorPapelitos(string eq)
	{
		if (eq == "EquipoA") {
			papelitos.startColor = Color.blue;
		} else {
			papelitos.startColor = Color.red;
		}
	}

	public void setTirarPapelitos()
	{
		// Stopping first makes each call restart emission from the beginning.
		if (papelitos.isPlaying)
		{
			papelitos.Stop();
		}
		papelitos.Play();
	}
}
