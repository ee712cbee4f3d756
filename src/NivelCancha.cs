/*
 * Holds one level's number, story text, card text, team name and card list, all set at once by
 * setNivel and read back through getters; setCandado locks its button and setVisible shows or
 * hides the whole object.
 */
using UnityEngine;
using Widow;

public class NivelCancha : MonoBehaviour {

	int nivel;
	string[] cartas;
	string textoHistoria = string.Empty;
	string textoCartas = string.Empty;
	string nombreEquipo= string.Empty;
	public uiButton botScript;

	public void setNivel(int level, string historia, string txtCartas, string nombreEq, string cartas, bool nivelEleg){
		nivel 			= level;
		textoHistoria 	= historia;
		textoCartas 	= txtCartas;
		nombreEquipo 	= nombreEq;
		setCartasNivel(cartas);
	
	}
	
	/// <summary>
	/// Keeps the array UtilsWidow.getArray returns for the string and ',' separator; before
	/// setNivel runs, cartas is null and getCantidadCartas throws NullReferenceException.
	/// </summary>
	private void setCartasNivel(string st){
		cartas = UtilsWidow.getArray(st,',');
	}
	
	public void setCandado(){
		botScript.released.SetSprite("Candado");
		// With its collider off, the button can no longer be hit by raycasts.
		botScript.GetComponent<Collider>().enabled = false;
	}
	// Getters ================================
	public int getCantidadCartas(){
		return cartas.Length;
	}
	
	public int getNivel(){
		return nivel;
	}
	public string getNombreEquipo(){
		return nombreEquipo;
	}
	public string getTextoHistoria(){
		return textoHistoria;
	}
	public string getTextoCartas(){
		return textoCartas;
	}
	
	public string[] getCartas(){
		return cartas;
	}

	public void setVisible(bool b){
		gameObject.SetActive(b);
	}

}
