/*
 * Static scores for two sides and a player count starting at 2, shared across the whole process.
 */
using UnityEngine;

public class Eternos {
	public static int scoreA = 0;
	public static int scoreB = 0;
	public static int cantJugadores = 2;
}
