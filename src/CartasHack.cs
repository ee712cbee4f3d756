/*
 * Fixed table of 21 card names, some listed twice; getCartas accepts indexes 0 to 20 and throws
 * IndexOutOfRangeException otherwise.
 */
using UnityEngine;

public class CartasHack {

	public static string[]  cartas = { "PaseAlto","FoulRapido","Sombrerito","DefTiempista","Roja",
										"JugadaPrep","DejaPasar","Pisada","Presion","ArqAdelantadoA",
										"AsPalos","Amague","AutoPase","PaseAlto","Cabezazo",
										"Roja","FairPlay","ArqTiempo","SuperDef","Apilada","Canio"};
	public static string getCartas(int i){
		return cartas[i];
	}

}
