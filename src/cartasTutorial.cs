/*
 * Picks fixed deck indices from a Mazo for a scripted tutorial and hands them out in sequence.
 * setCartasTutorial scans the deck once to fill the AI hand, the player hand and the player's play
 * order, and must run before the getters. Its counters only ever increase. getCartaTuto advances
 * the AI counter itself and sets the option that getOptionTuto then returns.
 */
using UnityEngine;
using System;

[System.Serializable]
public class cartasTutorial {
	
	private int slide;	
	
	private int playerCard;
	
	private int cartelIndicativo;
	
	private int aiCard;
	private int aiOption;
	
	/// <summary>
	/// The two hands hold deck indices by slot; ordenCartasPlayer holds player indices in the order
	/// they are played.
	/// </summary>
	private int[] cartasPlayer = new int[8];
	private int[] ordenCartasPlayer = new int[8];
	
	private int[] cartasAI = new int[8];
	
	private Mazo mazo = new Mazo();

	public cartasTutorial(){
	}
	
	public void setCartasTutorial(){
		
	
		// Each index fills at most one slot, from the first branch it matches. A later matching
		// index overwrites an earlier one, and a slot nothing matches stays 0. Fixed-index
		// branches such as i == 28 apply only if that index failed every test above them.
		for(int i = 0; i < mazo.getLargoDeLista(); i++){
			if((mazo.getForma1(i, 0) == "Pase") && 
				(mazo.getFuerza(i, 0) == 10) && 
				(mazo.getTipoCarta(i) != "isComodin")){
					cartasAI[0] = i;
			} else if((mazo.getForma2(i, 1) == "Barrida") && 
				(mazo.getFuerza(i, 1) == 9) && 
				(mazo.getTipoCarta(i) != "isComodin")){
					cartasAI[1] = i;
			} else if(i == 0){
				cartasAI[2] = i;
			} else if((mazo.getForma2(i, 1) == "Barrida") && 
				(mazo.getFuerza(i, 1) == 5) && 
				(mazo.getTipoCarta(i) != "isComodin")){
					cartasAI[3] = i;
			} else if(i == 28){
				cartasAI[4] = i;
			} else if((mazo.getForma2(i, 1) == "Atajada") && 
				(mazo.getFuerza(i, 1) == 8) && 
				(mazo.getTipoCarta(i) != "isComodin")){
					cartasAI[5] = i;
			} else if(i == 40){
				// Index 40 fills both of the last AI slots, so the AI plays that card twice.
				cartasAI[6] = i;
				cartasAI[7] = i;
			}
			
			else if (i == 7){
				cartasPlayer[0] = i;
			}
			
			else if (i == 8){
				cartasPlayer[1] = i;
				// Index 8 is the player's second card but third in play order.
				ordenCartasPlayer[2] = i;
			}
			
			else if((mazo.getForma2(i, 1) == "Intercepta") && 
				(mazo.getFuerza(i, 1) == 10) && 
				(mazo.getTipoCarta(i) != "isComodin")){
					cartasPlayer[2] = i;
					ordenCartasPlayer[0] = i;
			} else if((mazo.getForma1(i, 0) == "Gambeta") && 
				(mazo.getFuerza(i, 0) == 9) && 
				(mazo.getTipoCarta(i) != "isComodin")){
					cartasPlayer[3] = i;
					ordenCartasPlayer[1] = i;
			} else if((mazo.getForma1(i, 1) == "Gambeta") && 
				(mazo.getFuerza(i, 1) == 6) && 
				(mazo.getTipoCarta(i) == "isComodin")){
					cartasPlayer[4] = i;
					ordenCartasPlayer[4] = i;
			} else if((mazo.getForma1(i, 0) == "Tiro") && 
				(mazo.getFuerza(i, 0) == 10) && 
				(mazo.getTipoCarta(i) != "isComodin")){
					cartasPlayer[5] = i;
					ordenCartasPlayer[5] = i;
			} else if((mazo.getForma1(i, 0) == "Tiro") && 
				(mazo.getFuerza(i, 0) == 8) && 
				(mazo.getTipoCarta(i) != "isComodin")){
					cartasPlayer[6] = i;
			} else if((mazo.getForma1(i, 0) == "Pase") && 
				(mazo.getFuerza(i, 0) == 6) && 
				(mazo.getTipoCarta(i) != "isComodin")){
					cartasPlayer[7] = i;
					ordenCartasPlayer[3] = i;
			}
		}
		
	}
	
	public void setSiguienteCartaAJugar(){
		this.playerCard++;
	}
	
	public int getPlayerCard(){
		return this.playerCard;
	}
	
	public int getCartaPlayerAJugar(){
		// There is no bounds check, so this throws IndexOutOfRangeException once
		// setSiguienteCartaAJugar has run 8 times.
		return ordenCartasPlayer[playerCard];
	}
	
	public int getCartaTuto(){
		int i = cartasAI[aiCard];
		// The option is chosen before the counter advances. The first call gives cartasAI[0] with
		// option 0, the third gives cartasAI[2] with option 3, and the others give option 1.
		if(aiCard == 0){aiOption=0;}
		else if(aiCard == 2){aiOption=3;}
		else {aiOption=1;}
		
		aiCard++;
		
		return i;
	}
	
	public int getExplTutorial(){
		return slide;
	}
	
	public void setSumaExplTutorial(){
		slide++;
	}
	
	public int getCartelIndicativo(){
		return cartelIndicativo;
	}
	
	public void setSiguienteCartelIndicativo(){
		cartelIndicativo++;
	}
	
	public int getOptionTuto(){
		return aiOption;
	}
	
	public int getCartasPlayerTuto(int c){
		return cartasPlayer[c];
	}
	
	public int getCartasAITuto(int c){
		return cartasAI[c];
	}
	
}
