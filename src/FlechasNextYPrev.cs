using UnityEngine;

public class FlechasNextYPrev : MonoBehaviour
{
	Vector2 flechaArr; // Orientación de la flecha hacia arriba

	Vector2 RecorreFlecha; // Vector en el que almacenar x e y para coger la textura
	bool flechaMarcada; // Flecha playando una animación
	float timer; // Timer para el cambio de textura
	int yy; // Parte de la textura en la que se encuentra (Vertical)
	int xx; // Parte de la textura en la que se encuentra (Horizontal)
	// Use this for initialization
	void Awake ()
	{
		flechaArr = new Vector2 (0, 0);
		RecorreFlecha = flechaArr;

		// Según el numero de elementos que vaya a visitar
		GetComponent<Renderer> ().material.mainTextureScale = new Vector2 (0.25f, 0.25f);
	}
	
	// Update is called once per frame
	void Update ()
	{

		// Si la flecha se encuentra marcada
		if (flechaMarcada) {

			// Si se cumple el tiempo deseado
			if (Time.time > timer + 0.01f) {
				if (xx < 3) {
					xx++;
				} else if (yy < 1) {
					yy++;
					xx = 0;
				}

				// Rellena el vector de orientación con las posiciones actuales en la textura
				RecorreFlecha.x = xx * 0.25f;
				RecorreFlecha.y = yy * 0.25f;

				// Ejecuta el vector
				GetComponent<Renderer> ().material.mainTextureOffset = RecorreFlecha;

				// Reinicia el timer
				timer = Time.time;	
			}
		} else if (RecorreFlecha != flechaArr) {
			// Si no se encuentra marcada, la situa hacia arriba
			GetComponent<Renderer> ().material.mainTextureOffset = flechaArr;

			// Sitúa el vector de orientación hacia arriba
			RecorreFlecha = flechaArr;
		}
	
	}

	public void setFlechaMarcada (bool marc)
	{
		if (marc && flechaMarcada != marc) {
			timer = 0;
			yy = 0;
			xx = 0;
		}
		flechaMarcada = marc;
	}

}
