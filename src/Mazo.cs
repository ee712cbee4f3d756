/*
 * Clase donde va a estar el mazo del juego y todas las acciones que se pueden realizar sobre el mismo.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Builds the whole deck once, in the constructor. numCarta goes up by one after every Add, so it
/// always equals listaCartas.Count and gives each card the next number.
/// </summary>
public class Mazo {
	public enum MovidaEspecial {Cabezazo, JugadaPrep, DesdeLinea, Simula, Roja, Amarilla, Apilada, ArqAdelantadoA, ArqAdelantadoP, ArqTiempo, Mano, Estudioso, Presion, PresionP, Taquito, PaseProf, Canio, SuperDef, Siga, Offside, Foul, FoulRapido, AutoPase, Pared, AsPalos, Bombazo, DejaPasar, Sombrerito, Cambio, Amague, FairPlay, PaseAlto, DefTiempista, Pisada}
	public enum MovidaNormal {Pase,Gambeta,Tiro,Intercepta,Barrida,Atajada}
	public enum MovidaSuerte {Rebote,Gol,Palo,Corner,Atajada}
	private int numCarta;
	/// <summary>
	/// Any value other than 2 adds four double cards and builds the Pase and Gambeta cards with (3,
	/// 8) instead of (5, 6).
	/// </summary>
	private int jugadoresP = 2;
	private List<CartaBase> listaCartas =  new List<CartaBase>();
	private CartaBase carta = new CartaBase();
	private MovidaEspecial jugadaEspecial;
	private MovidaNormal ataqueJugador;
	private MovidaNormal defensaJugador;
	private MovidaSuerte jugadaSuerte;

    public Mazo()
    {
      setArmarMazo();
    }

	private void setArmarMazo(){
		// The call order below fixes each card's number, so adding or moving a card shifts every
		// later one. With two players there are 38 especiales (0–37), six comodines (38–43), 18
		// normal cards (44–61) and eight suerte cards (62–69), so 70 in all.
		numCarta = 0;
		//----------ESPECIALES---------- FUERZA 0/1/2 MANO/ARQ/TODOS
		//-----------------Sumo la carta fuera de juego--------------
		jugadaEspecial = MovidaEspecial.Offside;
		// armaMazoEspecial reads jugadaEspecial, so it must be set before each group of calls.
		armaMazoEspecial(0, "XXX", true, 0, 2);
		armaMazoEspecial(0, "XXX", true, 0, 2);
		//-----------------Sumo el bombazo--------------
		jugadaEspecial = MovidaEspecial.Bombazo;
		armaMazoEspecial(0, "XXX", false, 0, 2);
		armaMazoEspecial(0, "XXX", false, 0, 2);
		//-----------------Sumo la carta simula--------------
		jugadaEspecial = MovidaEspecial.Simula;
		armaMazoEspecial(0, "XXX", true, 0, 2);
		//-----------------Sumo la carta presion--------------
		jugadaEspecial = MovidaEspecial.Presion;
		armaMazoEspecial(-1, "XXX", false, 0, 2);
		armaMazoEspecial(-1, "XXX", false, 0, 2);
		//-----------------CARTAS ESPECIALES AVANZA UN MOVIMIENTO (SOLO VERSUS)
		//-----------------Sumo las cartas de Pase Profundo--------------
		jugadaEspecial = MovidaEspecial.PaseProf;
		armaMazoEspecial(0, "XXX", true, 2, 2);
		//-----------------Cartas siga--------------)
		jugadaEspecial = MovidaEspecial.Siga;
		armaMazoEspecial(0, "XXX", true, 1, 2);
		armaMazoEspecial(0, "XXX", true, 1, 2);
		//-----------------DEFENSIVAS-----------------
		//-----------------Sumo las cartas de foul--------------
		jugadaEspecial = MovidaEspecial.Foul;
		armaMazoEspecial(0, "XXX", true, 0, 2);
		armaMazoEspecial(0, "XXX", true, 0, 2);
		//-----------------Sumo la carta de mano al defender--------------
		jugadaEspecial = MovidaEspecial.Mano;
		armaMazoEspecial(0, "XXX", true, 0, 2);
		//-----------------Sumo la carta de amarilla--------------
		jugadaEspecial = MovidaEspecial.Amarilla;
		armaMazoEspecial(0, "XXX", false, 0, 1);
		//-----------------Sumo la jugada de cambio--------------
		jugadaEspecial = MovidaEspecial.Cambio;
		armaMazoEspecial(0, "XXX", false, 0, 1);
		armaMazoEspecial(0, "XXX", false, 0, 1);
		//-----------------Sumo la jugada de roja------------
		jugadaEspecial = MovidaEspecial.Roja;
		armaMazoEspecial(0, "YYY", false, 0, 2);
		//-----------------Sumo la jugada de Super Def--------------
		jugadaEspecial = MovidaEspecial.SuperDef;
		armaMazoEspecial(0, "YYY", true, 0, 2);
		//-----------------Sumo la jugada de cano---------------
		jugadaEspecial = MovidaEspecial.Canio;
		armaMazoEspecial(0, "YYY", true, 1, 2);
		//-----------------Sumo la jugada de apilada---------------
		jugadaEspecial = MovidaEspecial.Apilada;
		armaMazoEspecial(0, "XXX", true, 2, 1);
		//-----------------Sumo la jugada de arquero adelantado hacia atras---------------
		jugadaEspecial = MovidaEspecial.ArqAdelantadoA;
		armaMazoEspecial(-3, "YYY", false, 0, 2);
		//-----------------Sumo la jugada de arquero adelantado hacia adelante---------------
		jugadaEspecial = MovidaEspecial.ArqAdelantadoP;
		armaMazoEspecial(-2, "YYY", false, 0, 1);
		//-----------------Sumo la jugada de estudioso---------------
		jugadaEspecial = MovidaEspecial.Estudioso;
		armaMazoEspecial(0, "YYY", false, 0, 2);
		//-----------------Sumo la jugada de arquero tiempo---------------
		jugadaEspecial = MovidaEspecial.ArqTiempo;
		armaMazoEspecial(0, "XXX", true, 0, 1);
		//-----------------Sumo la jugada de amague---------------
		jugadaEspecial = MovidaEspecial.Amague;
		armaMazoEspecial(0, "YYY", false, 0, 1);
		//-----------------Sumo la jugada de cabezazo---------------
		jugadaEspecial = MovidaEspecial.Cabezazo;
		armaMazoEspecial(1, "YYY", false, 0, 1);
		//-----------------Sumo la jugada de jugada preparada desde arquero---------------
		jugadaEspecial = MovidaEspecial.JugadaPrep;
		armaMazoEspecial(1, "YYY", false, 0, 1);
		//-----------------Sumo la jugada de DESDE LINEA---------------
		jugadaEspecial = MovidaEspecial.DesdeLinea;
		armaMazoEspecial(0, "XXX", false, 0, 1);
		//-----------------Sumo la jugada de presionada para jug preparada---------------
		jugadaEspecial = MovidaEspecial.PresionP;
		armaMazoEspecial(-2, "XXX", false, 0, 2);
		//-----------------Sumo la jugada de pisada---------------
		jugadaEspecial = MovidaEspecial.Pisada;
		armaMazoEspecial(0, "YYY", true, 0, 1);
		//-----------------Sumo la jugada de foul rapido---------------
		jugadaEspecial = MovidaEspecial.FoulRapido;
		armaMazoEspecial(0, "YYY", true, 0, 1);
		//-----------------Sumo la jugada de auto pase---------------
		jugadaEspecial = MovidaEspecial.AutoPase;
		armaMazoEspecial(0, "XXX", true, 1, 1);
		//-----------------Sumo la jugada de as en palos---------------
		jugadaEspecial = MovidaEspecial.AsPalos;
		armaMazoEspecial(1, "XXX", false, 0, 1);
		//-----------------Sumo la jugada de Deja Pasar---------------
		jugadaEspecial = MovidaEspecial.DejaPasar;
		armaMazoEspecial(0, "XXX", true, 1, 1);
		//-----------------Sumo la jugada de Sombrerito---------------
		jugadaEspecial = MovidaEspecial.Sombrerito;
		armaMazoEspecial(0, "YYY", true, 1, 1);
		//-----------------Sumo la jugada de Fair Play---------------
		jugadaEspecial = MovidaEspecial.FairPlay;
		armaMazoEspecial(0, "YYY", true, 0, 1);
		//-----------------Sumo la jugada de Pase Alto---------------
		jugadaEspecial = MovidaEspecial.PaseAlto;
		armaMazoEspecial(1, "XXX", false, 0, 1);
		//-----------------Sumo la jugada de Def Tiempista---------------
		jugadaEspecial = MovidaEspecial.DefTiempista;
		armaMazoEspecial(1, "XXX", false, 0, 1);
		//----------------------------------COMODINES 
		for (int i = 0; i < 6; i++) {
			carta = new CartaBase();
			carta.setComodin (5 + i, numCarta);
			listaCartas.Add(carta);
			numCarta++;
		}

		//--------Cartas dobles para 3 o mas jugadores.
		if (jugadoresP != 2) {
			armaCartasDobles(MovidaNormal.Pase.ToString(), MovidaNormal.Gambeta.ToString());
			armaCartasDobles(MovidaNormal.Intercepta.ToString(), MovidaNormal.Barrida.ToString());
		}
		//--------ARMANDO MAZO NORMAL
		ataqueJugador = MovidaNormal.Pase;
		defensaJugador = MovidaNormal.Intercepta;
		if (jugadoresP != 2) {
			// Eight cards with first values 3 to 10, instead of six with 5 to 10.
			armaCartasNormales (3, 8);
		} else {
			armaCartasNormales (5, 6);
		}
		//--------ARMANDO NORMAL
		ataqueJugador = MovidaNormal.Gambeta;
		defensaJugador = MovidaNormal.Barrida;
		if (jugadoresP != 2) {
			armaCartasNormales (3, 8);
		} else {
			armaCartasNormales (5, 6);
		}
		//--------ARMANDO CABEZA
		ataqueJugador = MovidaNormal.Tiro;
		defensaJugador = MovidaNormal.Atajada;
		armaCartasNormales (5, 6);
		//--------------SUERTE
		jugadaSuerte = MovidaSuerte.Gol;
		armaMazoSuerte (4);
		jugadaSuerte = MovidaSuerte.Atajada;
		armaMazoSuerte (1);
		jugadaSuerte = MovidaSuerte.Palo;
		armaMazoSuerte (1);
		jugadaSuerte = MovidaSuerte.Rebote;
		armaMazoSuerte (1);
		jugadaSuerte = MovidaSuerte.Corner;
		armaMazoSuerte (1);

		// These 20 extra comodines (ten of strength 10, ten of strength 5) come after the suerte
		// cards, so they get the highest numbers and the deck grows to 90.
		if (DebugDataFeeder.instance)
		{
			for (int i=0; i<10; i++)
			{
				DebugAddComodin(10);
			}
			for (int i=0; i<10; i++)
			{
				DebugAddComodin(5);
			}
		}
	}
	//--------------PUBLICAR CARTA PARA SACAR DATOS
	public void setPublicarCarta(){
		foreach (CartaBase li in listaCartas) {
			Debug.Log(li.getIdCarta() + " XXMASO__" + li.getForma1(0) + "__" + li.getFuerza(0) + "___" + li.getTipoCarta());
        }
    }
    //-------------- ARMAR MAZO ESPECIAL-----------------------
    private void armaMazoEspecial(int valor, string idStore, bool siUltima, int sumaFases, int numSabana)
    {
        // A new CartaBase is made on each call; without it, the same object would be added again
        // and again.
        carta = new CartaBase();
        carta.setSuerteOEspecial(numCarta, valor, jugadaEspecial.ToString(), TipoCarta.isEspecial.ToString(), numSabana);
        carta.setIdStore (idStore);
        carta.setUltimaYFases(siUltima, sumaFases);
        listaCartas.Add(carta);
        numCarta++;
    }
    //-------------- ARMAR MAZO SUERTE-----------------------
    private void armaMazoSuerte(int vueltas){
        for (int i = 0; i < vueltas; i++) {
            carta = new CartaBase();
            // Every suerte card gets value 11 and sprite sheet 1.
            carta.setSuerteOEspecial(numCarta, 11, jugadaSuerte.ToString(), TipoCarta.isSuerte.ToString(), 1);
            listaCartas.Add(carta);
            numCarta++;
        }
    }

	/// <summary>
	/// Appends tope cards with first value v = c + piso. An even v is paired with v - 1 and an odd
	/// v with v + 1, so (5, 6) gives 5/6, 6/5, 7/8, 8/7, 9/10, 10/9.
	/// </summary>
	private void armaCartasNormales(int piso, int tope){
		for (int c = 0; c < tope; c++) {
			if ((c+piso) % 2 == 0) {
				carta = new CartaBase();
				carta.setNormal (ataqueJugador.ToString(), defensaJugador.ToString(), c + piso, (c + piso) - 1, numCarta);
				listaCartas.Add(carta);
				numCarta++;
			} else {
				carta = new CartaBase();
				carta.setNormal (ataqueJugador.ToString(), defensaJugador.ToString(), c + piso, (c + piso) + 1, numCarta);
				listaCartas.Add(carta);
				numCarta++;
			}
		}
	}
	//------------- ARMAR CARTA DOBLE --------------
	private void armaCartasDobles(string primeraJugada, string segundaJugada){
		for (int c = 0; c < 2; c++) {
			carta = new CartaBase();
			carta.setDoble(numCarta,primeraJugada, segundaJugada);
			listaCartas.Add(carta);
			numCarta++;
		}
	}
	//--------------------------STORE
	public string getIdStore(int id)
	{
		// This and the lookups below scan the whole list and keep the last match. When no card has
		// that id they fall back to a default: an empty string, 0 or false.
		String idstr = string.Empty;
		foreach (CartaBase li in listaCartas) 
		{
			if (li.getIdCarta() == id)
				idstr = li.getIdStore();
		}
		return idstr;
	}
	//--------------------------BUSCO POR FORMA
	public int getIdFromFormaEsp(string forma)
	{
		// Returns 100 when no card matches. When several cards share a forma, as the two Offside
		// cards do, the later card's id wins.
		int id = 100;
		foreach (CartaBase li in listaCartas) 
		{
			if (li.getForma1(0) == forma)
				id = li.getIdCarta();
		}
		return id;
	}
	//--------------------------BUSCO POR ID ------------------------
	public int getIdCarta(int numeroEnMazo){
		// Indexes by list position, not by id; a position outside 0 to Count - 1 throws
		// ArgumentOutOfRangeException.
		return listaCartas [numeroEnMazo].getIdCarta ();
	}
	//--------------------------BUSCO POR ID ------------------------
	public CartaBase getCarta(int numeroEnMazo){
		return listaCartas [numeroEnMazo];
	}
	//--------------------------BUSCO EL TIPO DE CARTA POR ID
	public string getTipoCarta(int id){
		string tipoCarta = string.Empty;
		foreach (CartaBase li in listaCartas) {
			if (li.getIdCarta () == id)
				tipoCarta = li.getTipoCarta ();
		}
		return tipoCarta;
	}
	//--------------------------BUSCO EL ID DEL SPRITESHEET
	public int getSpriteSheet(int id){
		int numSabana = 0;
		foreach (CartaBase li in listaCartas) {
			if (li.getIdCarta () == id)
				numSabana = li.getSpriteSheet ();
		}
		return numSabana;
	}

	//-------------------BUSCA FORMA 1
	public string getForma1(int id, int opcionForma){
		String forma = string.Empty;
		foreach (CartaBase li in listaCartas) {
			if (li.getIdCarta () == id)
				forma = li.getForma1 (opcionForma);
		}
		return forma;
	}
	//-------------------BUSCA FORMA 2
	public string getForma2(int id, int opcionForma){
		String forma = string.Empty;
		foreach (CartaBase li in listaCartas) {
			if (li.getIdCarta () == id)
				forma = li.getForma2 (opcionForma);
		}
		return forma;
	}
	//------------------BUSCA FUERZA / FUERZA B
	public int getFuerza(int id, int op){
		int fuerza = 0;
		foreach (CartaBase li in listaCartas) {
			if (li.getIdCarta () == id)
				fuerza = li.getFuerza(op);
		}
		return fuerza;
	}
	//------------------ LARGO DE LA LISTA DE CARTAS
	public int getLargoDeLista()
	{
		return listaCartas.Count;
	}
	// BUSCA SI ES FINAL O ES UN CONJUNTO DEL QUE PUEDE CONTINUAR LA JUGADA
	public bool getIfEsUltima(int id){
		bool esUltima = false;
		foreach (CartaBase li in listaCartas) {
			if (li.getIdCarta () == id)
				esUltima = li.getIfEsUltima ();
		}
		return esUltima;
	}
	//OPCIONES DE AVANZAR FASES
	public int getAvanzaFases(int id){
		int avanfa = 0;
		foreach (CartaBase li in listaCartas) {
			if (li.getIdCarta () == id)
				avanfa = li.getAvanzaFases ();
		}
		return avanfa;
	}

	//VER SI CONTIENE UNA CARTA ESPECIAL
	public CartaBase ContainsCard(List<CartaBase> cards, string forma, int strength = -1)
	{
		// Returns the first deck card that matches and is not already in cards, or null when none
		// is left.
		foreach (CartaBase card in listaCartas)
		{
			if (card.isCardWanted(forma, strength) && !cards.Contains(card)) return card;
		}
		return null;
	}

	public List<CartaBase> GetCartasSuerte()
	{
		// A new list is built on each call.
		List<CartaBase> cards = new List<CartaBase>();
		foreach (CartaBase card in listaCartas)
		{
			if (card.IsSuerte()) cards.Add(card);
		}
		return cards;
	}

	/// <summary>
	/// Can also be called after construction; the card gets the next free number.
	/// </summary>
	public void DebugAddComodin(int fuerza)
	{
		carta = new CartaBase();
		carta.setComodin (fuerza, numCarta);
		listaCartas.Add(carta);
		numCarta++;
	}
}
