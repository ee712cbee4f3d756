using UnityEngine;

public class NombresJugadores : MonoBehaviour {
	string nombre=string.Empty;

	public Transform emptyScore;  
	public Transform emptyResultado;  

	public float offSize=1;
	// Use this for initialization
	void Awake () {
		GetComponent<GUIText>().fontSize = (int)(Camera.main.pixelWidth/40 * offSize);
		Vector3 pos =Camera.main.WorldToScreenPoint(emptyScore.position);
		GetComponent<GUIText>().pixelOffset=pos;
	}


	/// <summary>
	/// Sets the text.
	/// </summary>
	/// <param name="nombreX">Nombre x.</param>
	public void setTexto(string nombreX){
		nombre=nombreX;
		publicarNombre();
	}

	/// <summary>
	/// Sets the prende nombre.
	/// </summary>
	/// <param name="b">If set to <c>true</c> b.</param>
	public void setPrendeNombre(bool b){
		if(!b){
			transform.GetComponent<GUIText>().text=string.Empty;
		}else{
			publicarNombre();
		}
	}

	public void setEnScore(bool b){
		if(b){
			Vector3 pos =Camera.main.WorldToScreenPoint(emptyScore.position);
			GetComponent<GUIText>().pixelOffset=pos;
		}else{
			Vector3 pos =Camera.main.WorldToScreenPoint(emptyResultado.position);
			GetComponent<GUIText>().pixelOffset=pos;
		}
	}

	private void publicarNombre(){
		transform.GetComponent<GUIText>().text=nombre;
	}
}
