/*
 * Serializable card record holding an id, two strengths, a type name, two four-slot move arrays, a
 * sprite sheet number and phase flags. Each of setComodin, setSuerteOEspecial, setNormal and
 * setDoble rewrites the type, id and both move arrays, so the last one called defines the card.
 * setUltimaYFases and setIdStore change only their own fields. isCardWanted compares a requested
 * move or type and a strength against these fields, for searching among cards.
 */
using System;
using UnityEngine;

[Serializable]
public class CartaBase {
	[SerializeField]
	private int idCarta;
	[SerializeField]
	private int fuerza1;
	[SerializeField]
	private int fuerza2;
	private bool locked;
	private string idStore = string.Empty;
	[SerializeField]
	private string tipodeCarta = string.Empty;
	private int avanzaFases = 1;
	private int numSabana = 1;
	[SerializeField]
	private string[] forma1 = new string[4];
	[SerializeField]
	private string[] forma2 = new string[4];
	[SerializeField]
	private bool esUltima = true;

	public CartaBase(){
	}
	//------------------GETTERS
	public int getIdCarta(){
		return idCarta;
	}
	public string getIdStore(){
		return idStore;
	}
	public string getTipoCarta(){
		return tipodeCarta;
	}
	public int getSpriteSheet(){
		return numSabana;
	}
	public string getForma1(int f){
		return forma1 [f];
	}
	public string getForma2(int f){
		return forma2 [f];
	}
	public bool getIfEsUltima(){
		return esUltima;
	}
	public int getAvanzaFases(){
		return avanzaFases;
	}
	/// <summary>
	/// Option 3 always yields 1, option 1 yields fuerza2, and any other value yields fuerza1.
	/// </summary>
	public int getFuerza(int op){
		if (op == 3) {
			return 1;
		}
		if (op == 1) {
			return fuerza2;
		}
		return fuerza1;
	}
	//------------------SETTERS
	public void setIdStore(string idstr){
		idStore = idstr;
	}
	public void setComodin(int fuerza, int numCarta){
		numSabana = 1;
		tipodeCarta = TipoCarta.isComodin.ToString ();
		idCarta = numCarta;
		// Only comodines get four distinct moves in each array, with slot 3 of both set to Tapada.
		forma1 [0] = "Tiro";
		forma1 [1] = "Gambeta";
		forma1 [2] = "Pase";
		forma1 [3] = "Tapada";
		forma2 [0] = "Atajada";
		forma2 [1] = "Barrida";
		forma2 [2] = "Intercepta";
		forma2 [3] = "Tapada";
		fuerza1 = fuerza;
		fuerza2 = fuerza;
	}
	public void setSuerteOEspecial(int numCarta, int fuerza, string forma, string tipo, int numeroSabana){
		numSabana = numeroSabana;
		tipodeCarta = tipo;
		idCarta = numCarta;
		// Slot 2 is left empty here, so a search with an empty string matches this card's moves.
		forma1 [0] = forma;
		forma1 [1] = forma;
		forma1 [2] = string.Empty;
		forma1 [3] = "Tapada";
		forma2 [0] = forma;
		forma2 [1] = forma;
		forma2 [2] = string.Empty;
		forma2 [3] = "Tapada";
		fuerza1 = fuerza;
		fuerza2 = fuerza;
	}
	public void setUltimaYFases(bool siUltima, int sumaFases){
		esUltima = siUltima;
		avanzaFases = sumaFases;
	}
	public void setNormal(string formaA, string formaB, int fuerzaA, int fuerzaB, int numCarta){
		tipodeCarta = TipoCarta.isNormal.ToString ();
		idCarta = numCarta;
		numSabana = 1;
		forma1 [0] = formaA;
		forma1 [1] = formaB;
		forma1 [2] = string.Empty;
		forma1 [3] = "Tapada";
		forma2 [0] = formaA;
		forma2 [1] = formaB;
		forma2 [2] = string.Empty;
		forma2 [3] = "Tapada";
		fuerza1 = fuerzaA;
		fuerza2 = fuerzaB;
	}
	public void setDoble(int numCarta, string formaA, string formaB){
		tipodeCarta = TipoCarta.isDoble.ToString ();
		idCarta = numCarta;
		numSabana = 1;
		forma1 [0] = formaA;
		forma1 [1] = formaB;
		forma1 [2] = string.Empty;
		forma1 [3] = "Tapada";
		forma2 [0] = formaA;
		forma2 [1] = formaB;
		forma2 [2] = string.Empty;
		forma2 [3] = "Tapada";
		// Doble cards get a fixed strength of 8 in both slots, whatever card they replace.
		fuerza1 = 8;
		fuerza2 = 8;
	}
	//------------------BUSQUEDA
	public bool isCardWanted(string forma, int strength = -1){
		// This starts true only when searching by the comodin type and this card is a comodin;
		// otherwise a move match in either array sets it.
		bool coincide = forma == TipoCarta.isComodin.ToString () && tipodeCarta == forma;
		foreach (string f in forma1) {
			if (f == forma)
				coincide = true;
		}
		foreach (string f in forma2) {
			if (f == forma)
				coincide = true;
		}
		if (coincide) {
			// A comodin matched by move name is rejected, so comodines are found only when
			// searched by their type.
			if (forma != TipoCarta.isComodin.ToString () && tipodeCarta == TipoCarta.isComodin.ToString ())
				return false;
			if (tipodeCarta == TipoCarta.isEspecial.ToString () || tipodeCarta == TipoCarta.isSuerte.ToString ())
				return true;
			// With the default -1, a normal card matches only if a strength is -1; for example,
			// fuerzas 3 and 5 searched as Pase, 5 returns true if Pase is in its moves.
			if (fuerza1 == strength || fuerza2 == strength)
				return true;
		}
		return false;
	}
	public bool IsSuerte(){
		return tipodeCarta == TipoCarta.isSuerte.ToString ();
	}
}
