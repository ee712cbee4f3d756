/*
 * Picks a card and an option for a computer-controlled player on each turn. Hand cards, history
 * cards and the attacking force are stored through setters, and the situation setters forward to
 * the JugadasPosibles instance. getCartaAJugar keeps every hand card and option index that
 * instance accepts, then hands those lists to getMejorOpcion. getMejorOpcion sets cartaElegida and
 * opcionElegida through several passes in which later matches override earlier ones, some of them
 * decided by random draws, and the result is read back through the getters. The hand, the history
 * list and jugoCartaHistoria persist between turns until they are cleared or reset.
 */
using UnityEngine;
using System.Collections.Generic;
using System;
using Widow;

[System.Serializable]
public class JugadorAI {
	
	/// <summary>
	/// Card ids of the hand; setCartasEnMano appends and only setLimpiarMano empties it, so
	/// duplicate ids are kept.
	/// </summary>
	private List<int> manoCartas = new List<int>();
	
	/// <summary>
	/// Read by getCartaElegida; it keeps its previous value when getCartaAJugar finds nothing to
	/// play.
	/// </summary>
	private int cartaElegida = 0;
	/// <summary>
	/// cartasJugables and opcionesJugables are parallel lists: entry k pairs a card id with one
	/// option index from 0 to 3, so one card can appear up to four times.
	/// </summary>
	private List<int> cartasJugables = new List<int>();
	private List<int> opcionesJugables = new List<int>();
	
	/// <summary>
	/// Ids of history cards, tried apart from the hand in the last stage of getMejorOpcion and
	/// always with option 0.
	/// </summary>
	private List<int> cartasHistoria = new List<int>();
	
	/// <summary>
	/// Option 3 doubles as the starting choice: getMejorOpcion resets to it, and its first passes
	/// skip entries whose option is 3.
	/// </summary>
	private int opcionElegida=3;
	/// <summary>
	/// Force of the move being answered, compared with each defending force; it changes only
	/// through setFuerzaJugadaAtacante.
	/// </summary>
	private int fuerzaAtacante=0;
	
	private bool sancionado=false;
	/// <summary>
	/// Once a history card is chosen this stays true across calls and blocks further history cards
	/// until resetJugoCartaHistoria.
	/// </summary>
	private bool jugoCartaHistoria=false;
	private bool bloqueadoXDT=false;
	/// <summary>
	/// Recomputed by each getCartaAJugar; true when any hand card is special, and required before
	/// history cards are considered.
	/// </summary>
	private bool quedanEspeciales=false;
	
	private JugadasPosibles flPosibles = new JugadasPosibles();
	private Mazo mazoReferencia = new Mazo();
	
	/// <summary>
	/// fase and descartar are copied in by getCartaAJugar so that getMejorOpcion can pass them to
	/// the playability check.
	/// </summary>
	private int fase = 0;
	private string descartar = string.Empty;
	
	/// <summary>
	/// hasDef and mejorDefensaFuerza record whether a normal defense exists and its highest force;
	/// the history stage reads them.
	/// </summary>
	private bool hasDef = false;
	/// <summary>
	/// Once set it stays true, because no method of this class clears it; it lets the randomly
	/// gated history cards play without the draw.
	/// </summary>
	private bool descartarHistoria = false;
	private int mejorDefensaFuerza = -1;

	//SET
	
	public void setCartasHistoria(string st){
		// Appends rather than replaces: each comma-separated entry becomes a card id through
		// getIdFromFormaEsp, so calling twice doubles the entries.
		string[] vs = UtilsWidow.getArray(st, ',');
		for(int i = 0; i < vs.Length; i++){
			cartasHistoria.Add (mazoReferencia.getIdFromFormaEsp(vs[i]));
		}
	}

	public void setDescartarHistoria(){
		this.descartarHistoria = true;
	}
	
	public void resetJugoCartaHistoria(){
		this.jugoCartaHistoria = false;
	}
	
	public void removeCartasHistoria(int i){
		// Removes the first entry equal to the card id i, not the element at index i; nothing
		// happens if that id is absent.
		cartasHistoria.Remove(i);
	}
	
	public void setbloqueadoXDT(bool b){
		this.bloqueadoXDT=b;
	}
	
	public void setLimpiarMano(){
		manoCartas.Clear();
	}
	
	public void setForzarFaseJuego(int i) {
		// These setters pass their values on unchanged to the JugadasPosibles instance that
		// getCartaAJugar and the history stage later query.
		flPosibles.setForzarFaseJuego(i);
	}
	
	public void setTurnoDescarte(string descartar){
		flPosibles.setTurnoDescarte (descartar);
	}
	
	public void setUltimaGanadora(string st){
		flPosibles.setUltimaGanadora(st);
	}
	
	public void setSituacionActual(string f) {
		flPosibles.setSituacionActual(f);
	}
	
	public void resetJPosibles(){
		flPosibles.resetJPosibles();
	}
	
	public void setFuerzaJugadaAtacante(int f){
		fuerzaAtacante=f;
	}
	
	/// <summary>
	/// Appends one card id to the hand; duplicates are not checked.
	/// </summary>
	public void setCartasEnMano(int id){
		manoCartas.Add(id);
	}
	
	//GET
	
	public bool getJugoCartaHistoria(){
		return jugoCartaHistoria;
	}
	public bool getBloqueadoXDT(){
		return bloqueadoXDT;
	}
	
	public int getCartaElegida(){
		return cartaElegida;
	}
	
	public int getOpcionElegida(){
		return opcionElegida;
	}
	
	/// <summary>
	/// Rebuilds the playable lists for this turn and returns whether a choice was made. id is this
	/// player: when it equals idAtaca the getForma1 options are tested, when it equals idDefiende
	/// the getForma2 options are tested, and when it matches neither no hand card becomes playable.
	/// sanc, faseX and descartarX are stored first because getMejorOpcion reads them from fields.
	/// </summary>
	public bool getCartaAJugar(string id, string descartarX, string idAtaca, string idDefiende, int faseX, bool sanc){

		sancionado=sanc;
		fase=faseX;
		
		descartar = descartarX;
		
		// Cleared on each call so entries from an earlier turn never reach the choice.
		cartasJugables.Clear();
		opcionesJugables.Clear();
		quedanEspeciales=false;
		
		//obtener todas las cartas posibles para jugar, de la situacion dada: descartando siempre aquellas flechas que NO pueden jugarse
				
		foreach(int c in manoCartas){
			// Any special card in the hand enables the history stage, even when none of its
			// options is playable.
			if(mazoReferencia.getTipoCarta(c) == TipoCarta.isEspecial.ToString()){
				quedanEspeciales=true;
			}
			// Indices 0 to 3 cover the four options of each card, and each accepted index adds its
			// own entry.
			for(int i = 0; i < 4; i++){
				
				if(id == idAtaca){//SI GANO el turno ultimo => juego
					
					if(flPosibles.getIfFlechaJugable(mazoReferencia.getForma1(c,i), mazoReferencia.getTipoCarta(c), id, descartar, idAtaca, idDefiende, fase)){
						
						// A FoulRapido attack is kept only in phase 2, even when the playability
						// check accepts it in another phase.
						if(mazoReferencia.getForma1(c,i) == FormasJugadas.FoulRapido.ToString()){
							
							if (fase == 2) {
								cartasJugables.Add(c);
								opcionesJugables.Add(i);
							}
							
						} else {
							cartasJugables.Add(c);
							opcionesJugables.Add(i);
						}
						
					}
					
				} else if(id == idDefiende) {//SI PIERDO el turno ultimo => defiendo
					
					if(flPosibles.getIfFlechaJugable(mazoReferencia.getForma2(c,i), mazoReferencia.getTipoCarta(c), id, descartar, idAtaca, idDefiende, fase)){
						
						cartasJugables.Add(c);
						opcionesJugables.Add(i);
						
					}
					
				}
			}
		}
		
		// History cards can be played with an empty playable list, so getMejorOpcion runs when
		// either list has entries; otherwise the previous choice is left untouched and false is
		// returned.
		if(cartasJugables.Count > 0 || cartasHistoria.Count > 0){
			return getMejorOpcion(id, idAtaca, idDefiende);
		} else {
			return false;
		}
	}
	
	//-----------------------------------------------------------------------------
	
	//-----------------------------------------------------------------------------
	
	public bool getMejorOpcion(string id, string idAtaca, string idDefiende){
		
		bool algunaJugada = false;
		// Reset before branching because the history stage reads these values even when the
		// defending branch did not run.
		hasDef = false;
		mejorDefensaFuerza = -1;
		
		if(!sancionado) {
			
			if (cartasJugables.Count > 0) {
				//por defecto, tomar la primera opcion
				cartaElegida=cartasJugables[0];
				
				// The default pairs the first playable card with option 3 even when that entry
				// holds another index, so its form and force are looked up under option 3.
				opcionElegida=3;
				
				algunaJugada=true;
				
				//nueva IA
				if(id == idAtaca){
					bool hayPaseAlto=false;
					bool hayTiro=false;
					for(int i = 0; i < cartasJugables.Count; i++){
						if(opcionesJugables[i] != 3){//si todavia no se ha hecho la opcion por defecto, ya que si no se hubiera hecho en el else
							
							// A Tiro replaces any non-Tiro choice, and a stronger Tiro replaces a
							// weaker one; hayTiro later unlocks the reserved forms in the second
							// pass.
							if(mazoReferencia.getForma1(cartasJugables[i], opcionesJugables[i]) == FormasJugadas.Tiro.ToString()){
								
								hayTiro=true;
								
								if (mazoReferencia.getForma1(cartaElegida,opcionElegida) == FormasJugadas.Tiro.ToString()) {
									if(mazoReferencia.getFuerza(cartasJugables[i], opcionesJugables[i]) > mazoReferencia.getFuerza(cartaElegida, opcionElegida)){
										//nueva mejor opcion: elegir la de + fuerza
										actualizoJugadaElegida(cartasJugables[i], opcionesJugables[i]);
									}
								} else {
									actualizoJugadaElegida(cartasJugables[i], opcionesJugables[i]);
								}
								
							} else if (mazoReferencia.getTipoCarta(cartasJugables[i]) != TipoCarta.isEspecial.ToString()){//tipo Normal
								
								// When the current choice is special, a normal entry with force 7
								// to 9 replaces it only when Random.Range(0,4) returns 3, one
								// chance in four, and an entry below 7 always does.
								if (mazoReferencia.getTipoCarta(cartaElegida) == TipoCarta.isEspecial.ToString()) {//HAY JUGADA ANTERIOR ESPECIAL
									
									if(mazoReferencia.getForma1(cartasJugables[i], opcionesJugables[i]) != FormasJugadas.Tiro.ToString()){
										if(mazoReferencia.getFuerza(cartasJugables[i], opcionesJugables[i]) >= 7
										   && mazoReferencia.getFuerza(cartasJugables[i], opcionesJugables[i]) <= 9){
											
											int r = UnityEngine.Random.Range(0,4);
											if(r > 2){
												actualizoJugadaElegida(cartasJugables[i], opcionesJugables[i]);
											}
											
										}else if(mazoReferencia.getFuerza(cartasJugables[i], opcionesJugables[i]) < 7){
											
											actualizoJugadaElegida(cartasJugables[i], opcionesJugables[i]);
											
										}
									}
									
								} else if (mazoReferencia.getTipoCarta(cartaElegida) != TipoCarta.isEspecial.ToString()){//HAY JUGADA ANTERIOR NORMAL
									
									//GAMBETA
									if (mazoReferencia.getForma1(cartasJugables[i], opcionesJugables[i]) == FormasJugadas.Gambeta.ToString()) {
										
										// A Gambeta replaces a weaker Gambeta, or any choice that
										// is neither a Gambeta nor a Tiro.
										if(mazoReferencia.getForma1(cartaElegida, opcionElegida) == FormasJugadas.Gambeta.ToString()){
											if(mazoReferencia.getFuerza(cartasJugables[i], opcionesJugables[i]) > mazoReferencia.getFuerza(cartaElegida, opcionElegida)){
												//nueva mejor opcion: elegir la de + fuerza
												actualizoJugadaElegida(cartasJugables[i], opcionesJugables[i]);
											}
										} else if(mazoReferencia.getForma1(cartaElegida, opcionElegida) != FormasJugadas.Tiro.ToString()){//x si hay un tiro
											actualizoJugadaElegida(cartasJugables[i], opcionesJugables[i]);
										}
										
									} else if (mazoReferencia.getForma1(cartasJugables[i], opcionesJugables[i]) == FormasJugadas.Pase.ToString()) {
										
										//GAMBETA
										if(mazoReferencia.getForma1(cartaElegida, opcionElegida) == FormasJugadas.Gambeta.ToString()){
											
											// Against a Gambeta, a Pase of force 8 or more sets
											// hayPaseAlto, and a Pase replaces the Gambeta only
											// when it is at least two points stronger: against
											// force 5, a Pase of 6 is passed over and one of 7 is
											// chosen.
											if(mazoReferencia.getFuerza(cartasJugables[i], opcionesJugables[i]) > 7){
												hayPaseAlto=true;
											}
											
											if(mazoReferencia.getFuerza(cartasJugables[i], opcionesJugables[i]) > mazoReferencia.getFuerza(cartaElegida, opcionElegida)+1){
												hayPaseAlto=true;//x si hay un pase alto
												actualizoJugadaElegida(cartasJugables[i], opcionesJugables[i]);
											}
											
										} else if(mazoReferencia.getForma1(cartaElegida, opcionElegida) == FormasJugadas.Pase.ToString()){
											// A stronger Pase replaces a current Pase, and any
											// Pase replaces a choice that is not a Tiro, Gambeta
											// or Pase; both cases set hayPaseAlto.
											hayPaseAlto=true;//x si hay un pase alto
											if(mazoReferencia.getFuerza(cartasJugables[i], opcionesJugables[i]) > mazoReferencia.getFuerza(cartaElegida, opcionElegida)){
												//nueva mejor opcion: elegir la de + fuerza
												actualizoJugadaElegida(cartasJugables[i], opcionesJugables[i]);
											}
											
											
										} else if(mazoReferencia.getForma1(cartaElegida, opcionElegida) != FormasJugadas.Tiro.ToString()){
											
											//x si hay un tiro
											hayPaseAlto=true;//x si hay un pase alto
											
											actualizoJugadaElegida(cartasJugables[i], opcionesJugables[i]);
										}
										
										
										
									} else if (mazoReferencia.getForma1(cartasJugables[i], opcionesJugables[i]) == FormasJugadas.Tiro.ToString()) {
										
										hayPaseAlto=true;
										
										if (mazoReferencia.getForma1(cartaElegida, opcionElegida) != FormasJugadas.Tiro.ToString()){
											actualizoJugadaElegida(cartasJugables[i], opcionesJugables[i]);
										} else {
											if(mazoReferencia.getFuerza(cartasJugables[i], opcionesJugables[i]) > mazoReferencia.getFuerza(cartaElegida, opcionElegida)){
												//nueva mejor opcion: elegir la de + fuerza
												actualizoJugadaElegida(cartasJugables[i], opcionesJugables[i]);
											}
										}
										
									}
								}
								
							} else if (mazoReferencia.getTipoCarta(cartasJugables[i]) == TipoCarta.isEspecial.ToString()){//ES ESPECIAL
								
								if(mazoReferencia.getForma1(cartasJugables[i], opcionesJugables[i]) != FormasJugadas.Bombazo.ToString()
								   && mazoReferencia.getForma1(cartasJugables[i], opcionesJugables[i]) != FormasJugadas.Simula.ToString()
								   && mazoReferencia.getForma1(cartasJugables[i], opcionesJugables[i]) != FormasJugadas.ArqAdelantado.ToString()
								   && mazoReferencia.getForma1(cartasJugables[i], opcionesJugables[i]) != FormasJugadas.ArqAdelantadoP.ToString()
								   && mazoReferencia.getForma1(cartasJugables[i], opcionesJugables[i]) != FormasJugadas.ArqAdelantadoA.ToString()
								){
									// Specials outside the five reserved forms replace the choice
									// when Random.Range(0,6) gives 3, 4 or 5, half the time, or
									// unconditionally while the default is still in place.
									int r2 = UnityEngine.Random.Range(0,6);
									if(r2 > 2 || opcionElegida == 3){
										actualizoJugadaElegida(cartasJugables[i], opcionesJugables[i]);
									}
								}
								
							}
							
						}
					}
					
					//Modificaciones para respetar el hecho de que los tiros dobles siempre ganan
					for(int i = 0; i < cartasJugables.Count; i++){
						
						
						
						// The second pass covers every entry, option 3 included, and overrides the
						// first: the five reserved forms are chosen only when a Tiro was playable,
						// a Cabezazo only when hayPaseAlto is set, and Mano, Siga, Amarilla and
						// Roja always.
						if(mazoReferencia.getForma1(cartasJugables[i], opcionesJugables[i]) == FormasJugadas.Bombazo.ToString()
						   || mazoReferencia.getForma1(cartasJugables[i], opcionesJugables[i]) == FormasJugadas.Simula.ToString()
						   || mazoReferencia.getForma1(cartasJugables[i], opcionesJugables[i]) == FormasJugadas.ArqAdelantado.ToString()
						   || mazoReferencia.getForma1(cartasJugables[i], opcionesJugables[i]) == FormasJugadas.ArqAdelantadoP.ToString()
						   || mazoReferencia.getForma1(cartasJugables[i], opcionesJugables[i]) == FormasJugadas.ArqAdelantadoA.ToString()
						   ){
							if(hayTiro){
								actualizoJugadaElegida(cartasJugables[i], opcionesJugables[i]);
							}
						} else if (mazoReferencia.getForma1(cartasJugables[i], opcionesJugables[i]) == FormasJugadas.Cabezazo.ToString()){
							if(hayPaseAlto){
								actualizoJugadaElegida(cartasJugables[i], opcionesJugables[i]);
							}
						} else if (mazoReferencia.getForma1(cartasJugables[i], opcionesJugables[i]) == FormasJugadas.Mano.ToString()){
							actualizoJugadaElegida(cartasJugables[i], opcionesJugables[i]);
						} else if (mazoReferencia.getForma1(cartasJugables[i], opcionesJugables[i]) == FormasJugadas.Siga.ToString()){
							actualizoJugadaElegida(cartasJugables[i], opcionesJugables[i]);
						} else if (mazoReferencia.getForma1(cartasJugables[i], opcionesJugables[i]) == FormasJugadas.Amarilla.ToString()){
							actualizoJugadaElegida(cartasJugables[i], opcionesJugables[i]);
						} else if (mazoReferencia.getForma1(cartasJugables[i], opcionesJugables[i]) == FormasJugadas.Roja.ToString()){
							actualizoJugadaElegida(cartasJugables[i], opcionesJugables[i]);
						} else if (mazoReferencia.getForma1(cartasJugables[i], opcionesJugables[i]) == FormasJugadas.Simula.ToString()){
							actualizoJugadaElegida(cartasJugables[i], opcionesJugables[i]);
						}
						
					}
					
				} else if(id == idDefiende) {
					
					// Defending: the first pass looks at normal cards only, aiming for a low force
					// that still beats fuerzaAtacante, and taking an equal force when the current
					// choice is below the attack.
					hasDef = false;
					bool hayFuerzaMayor = false;
					bool hayIntercepta = false;
					int mejorDefensaCarta = -1;
					int mejorDefensaOpcion = -1;
					mejorDefensaFuerza = -1;
					
					//2) Jugada elegida --> la q tenga la fuerza de la jugada ganadora <-- o una fuerza menor
					//si no hayFuerzaMayor o si hayFuerzaMayor, la que tenga mayor fuerza posible o la q tenga menor fuerza posible
					
					int s = 0;
					for(int i = 0; i < cartasJugables.Count; i++){
						
						if(opcionesJugables[i] != 3){//si todavia no se ha hecho la opcion por defecto, ya que si no se hubiera hecho en el else
							
							//si hay una jugada interceptora, tomarla
							if(mazoReferencia.getForma1(cartasJugables[i], opcionesJugables[i]) == FormasJugadas.Intercepta.ToString()){
								// Set by any entry whose form is Intercepta, special or not.
								hayIntercepta=true;
							}
							
							if (mazoReferencia.getTipoCarta(cartasJugables[i]) != TipoCarta.isEspecial.ToString()){
								
								hasDef = true;
								// mejorDefensaFuerza keeps the strongest normal defense even when
								// the choice itself ends up weaker.
								s = mazoReferencia.getFuerza(cartasJugables[i], opcionesJugables[i]);
								
								if(opcionesJugables[i] != 3 && s > mejorDefensaFuerza ){
									mejorDefensaFuerza = s;
									mejorDefensaOpcion = opcionesJugables[i];
									mejorDefensaCarta = cartasJugables[i];
								}
								
								// With an attack of 5 and a default of force 9, entries of 6 and
								// then 8 give this: 6 is below 9 and replaces the default, while 8
								// is not below 6 and 6 is not below 5, so 6 stays. With an attack
								// of 1, every stronger entry replaces the choice.
								if (s > fuerzaAtacante) {
									hayFuerzaMayor=true;
									
									if (mazoReferencia.getFuerza(cartasJugables[i], opcionesJugables[i]) < mazoReferencia.getFuerza(cartaElegida, opcionElegida)) {
										//nueva mejor opcion: elegir la de - fuerza
										actualizoJugadaElegida(cartasJugables[i], opcionesJugables[i]);
									} else if( mazoReferencia.getFuerza(cartaElegida, opcionElegida) < fuerzaAtacante ||
									          fuerzaAtacante == 1){
										//si el ataque es de 1, tratar siempre de evitar que la defensa supere el * minimo
										//la primera vez que setea, es porque hay una matchpoint, que como maximo vale 1 de fuerza.. y la defensa existe siempre defendiendo el arco, va a haber fuerza del medio con 1 (+1)
										//en ese caso, asegurate que esa fuerza nunca se juegue
										actualizoJugadaElegida(cartasJugables[i], opcionesJugables[i]);
									}
									
								} else if (mazoReferencia.getFuerza(cartasJugables[i], opcionesJugables[i]) == fuerzaAtacante) {
									//si es la misma fuerza, el mejor es barrido o presion
									
									if( mazoReferencia.getFuerza(cartaElegida, opcionElegida) < fuerzaAtacante
									   ){
										//este de aca es el mejor: el de misma fuerza
										actualizoJugadaElegida(cartasJugables[i], opcionesJugables[i]);
									}
									
								}
							}
							
						}
						
					}
					
					//3) hago las modificaciones especiales de las cartas especiales
					
					for(int i = 0; i < cartasJugables.Count; i++){
						
						// The third pass looks only at special cards and overrides the choice from
						// the normal pass.
						string forma = mazoReferencia.getForma1(cartasJugables[i], opcionesJugables[i]);
						
						if (mazoReferencia.getTipoCarta(cartasJugables[i]) == TipoCarta.isEspecial.ToString()){
							
							//Polémico
							if(forma == FormasJugadas.DesdeLinea.ToString() && hayIntercepta && !hayFuerzaMayor){//si hay intercepto y es posible ganarlo, jugar este primero
								// DesdeLinea ends the method at once when an Intercepta exists and
								// no normal entry beats the attack, so later entries and history
								// cards are never considered.
								actualizoJugadaElegida(cartasJugables[i], opcionesJugables[i]);
								return true;
							} else if(forma == FormasJugadas.DefTiempista.ToString()){
								
								// DefTiempista is chosen when the best normal defense reaches one
								// below the attack: with an attack of 6, a best defense of 5
								// qualifies and 4 does not.
								if (hasDef && (fuerzaAtacante-1) <= mejorDefensaFuerza) {
									actualizoJugadaElegida(cartasJugables[i], opcionesJugables[i]);
								}
								
							} else if(forma == FormasJugadas.Presion.ToString() || forma == FormasJugadas.PresionP.ToString()){
								
								if(hasDef && !hayFuerzaMayor){
									// Presion and PresionP apply only when no normal entry beats
									// the attack, and they need the best defense within one or two
									// points of it: with an attack of 7 and a best defense of 5,
									// PresionP qualifies and Presion does not.
									if((forma == FormasJugadas.Presion.ToString() && (fuerzaAtacante-1) <= mejorDefensaFuerza) ||
									   (forma == FormasJugadas.PresionP.ToString() && (fuerzaAtacante-2) <= mejorDefensaFuerza)){
										actualizoJugadaElegida(cartasJugables[i], opcionesJugables[i]);
									}
								}
								
							} else if ( (!hayFuerzaMayor && opcionesJugables[i] != 3) ||
							           (hayFuerzaMayor && opcionesJugables[i] != 3 && UnityEngine.Random.value > 0.5f) ){//SI no hay fuerza mayor, tratar de no usar esta carta e ir por una normal. Y si hay fuerza mayor, tirarla un 50% de las veces
							    
								// Any other special with an option other than 3 is taken when no
								// normal entry beats the attack, or on a coin flip when one does.
								// Clearing hasDef stops the later DefTiempista and Presion checks,
								// including the history DefTiempista, from firing.
								hasDef = false;
								
								actualizoJugadaElegida(cartasJugables[i], opcionesJugables[i]);
							}
							
							// Siga comes after the checks above, so it overrides whatever this or
							// earlier entries chose.
							if(forma == FormasJugadas.Siga.ToString()){
								actualizoJugadaElegida(cartasJugables[i], opcionesJugables[i]);
							}
							
							
						}
						
					}
					
				}
				
			}
			
			
			
			// The history stage needs at least one history card, bloqueadoXDT false and a special
			// card in the hand. One Random.Range(0,6) draw is shared by all history cards, and a
			// value above 1, four chances in six, passes the random gate.
			if(cartasHistoria.Count > 0 && !bloqueadoXDT && quedanEspeciales){
				int aprob = UnityEngine.Random.Range(0,6);
				foreach(int c in cartasHistoria){
					// A history card is used only if it passes the playability check on option 0
					// and its own rule. The first such card sets jugoCartaHistoria, which blocks
					// the rest.
					if(!jugoCartaHistoria && flPosibles.getIfFlechaJugable(mazoReferencia.getForma2(c, 0), mazoReferencia.getTipoCarta(c), id, descartar, idAtaca, idDefiende, fase)){
						
						if(mazoReferencia.getForma2(c,0) == FormasJugadas.DefTiempista.ToString()) {
							if(hasDef && (fuerzaAtacante-1) <= mejorDefensaFuerza ){
								actualizoJugadaElegida(c,0);
								jugoCartaHistoria = true;
							}
						} else if(mazoReferencia.getForma2(c,0) == FormasJugadas.FoulRapido.ToString()){
							if (fase == 2) {
								actualizoJugadaElegida(c,0);
								jugoCartaHistoria = true;
							}
						} else if(mazoReferencia.getForma2(c,0) == FormasJugadas.FairPlay.ToString()){
							// FairPlay needs phase 2 or later, while FoulRapido above needs
							// exactly phase 2.
							if (fase >= 2) {
								if(aprob > 1 || descartarHistoria){
									actualizoJugadaElegida(c,0);
									jugoCartaHistoria = true;
								}
							}
						} else if(mazoReferencia.getForma2(c,0) == FormasJugadas.AutoPase.ToString()){
							// Each paired form, AutoPase with Amague and Cabezazo with PaseAlto,
							// is skipped while the situation reported by flPosibles is its
							// partner.
							if(flPosibles.getSituacion() != "Amague"){
								if(aprob > 1 || descartarHistoria){
									actualizoJugadaElegida(c,0);
									jugoCartaHistoria = true;
								}
							}
						} else if(mazoReferencia.getForma2(c,0) == FormasJugadas.Amague.ToString()){
							if(flPosibles.getSituacion() != "AutoPase"){
								if(aprob > 1 || descartarHistoria){
									actualizoJugadaElegida(c,0);
									jugoCartaHistoria = true;
								}
							}
						} else if(mazoReferencia.getForma2(c,0) == FormasJugadas.Cabezazo.ToString()){
							if(flPosibles.getSituacion() != "PaseAlto"){
								if(aprob > 1 || descartarHistoria){
									actualizoJugadaElegida(c,0);
									jugoCartaHistoria = true;
								}
							}
						} else if(mazoReferencia.getForma2(c,0) == FormasJugadas.PaseAlto.ToString()){
							if(flPosibles.getSituacion() != "Cabezazo"){
								if(aprob > 1 || descartarHistoria){
									actualizoJugadaElegida(c,0);
									jugoCartaHistoria = true;
								}
							}
						} else {
							// Any other history form is played as soon as it is playable, with no
							// random gate.
							actualizoJugadaElegida(c,0);
							jugoCartaHistoria = true;
						}
						
						// A history card turns a call with no hand choice into a success, but it
						// never changes a true result.
						if(!algunaJugada){
							algunaJugada = jugoCartaHistoria;
						}
						
					}
				}
			}
			
		} else {
			// When sanctioned, the passes and the history stage are skipped, and the first entry
			// is reported with option 3.
			algunaJugada=true;//uso igual como que no se jugo
			
			if(cartasJugables != null && cartasJugables.Count > 0){
				cartaElegida=cartasJugables[0];
			} else {
				algunaJugada=false;
			}
			opcionElegida=3;
		}
		
		return algunaJugada;
		
	}
	
	//-----------------------------------------------------------------------------
	
	private void actualizoJugadaElegida(int carta, int opcion){
		cartaElegida=carta;
		opcionElegida=opcion;
	}
	
}
