/*
 * Decides whether one named play may be used right now by the player being checked. It compares
 * the play name and card type, both as enum `ToString()` names, against stored state: attacking or
 * defending, the match phase and a forced phase, whose discard turn it is, the current situation,
 * and the last winning play. `getIfFlechaJugable` sets the turn, phase and role from player ids
 * and then calls `getOpcionesJugadas`. That method handles `Tapada` by turn alone, sends normal
 * cards to `getNormales` and sends special cards to `getEspeciales`, which passes the defending
 * side to `getHabilitarEspecialesDefensa`. The situation, last winner and forced phase are not set
 * by that entry point, so they must come from their setters first; `resetJPosibles` clears
 * everything.
 */
using UnityEngine;
using System;

/// <summary>
/// Jugadas posibles.
/// contiene forma de jugada posible a realizar para el jugador
/// </summary>
[System.Serializable]
public class JugadasPosibles{

	private bool atacando;
	/// <summary>
	/// `setFaseJuego` caps this at 4. `faseForzada` is stored as given, so either one can meet a
	/// phase check on its own.
	/// </summary>
	private int fase;
	private int faseForzada;
	private string turnoDescarte=string.Empty;
	private string ultimaGanadora=string.Empty;
	private string situacion=string.Empty;
	
	/// <summary>
	/// Special plays the attacker may use on the `ataque` turn. Being in this list is needed but
	/// not enough, because `getEspeciales` adds phase and situation rules for each one.
	/// </summary>
	private string[] especialesAtaque={FormasJugadas.Estudioso.ToString(),
										FormasJugadas.Amague.ToString(),
										FormasJugadas.Apilada.ToString(),
										FormasJugadas.ArqAdelantado.ToString(),
										FormasJugadas.ArqAdelantadoA.ToString(),
										FormasJugadas.ArqAdelantadoP.ToString(),
										FormasJugadas.Canio.ToString(),
										FormasJugadas.PaseProf.ToString(),
										FormasJugadas.PaseAlto.ToString(),
										FormasJugadas.AutoPase.ToString(),
										FormasJugadas.Sombrerito.ToString(),
										FormasJugadas.Pisada.ToString(),
										FormasJugadas.Cambio.ToString(),
										FormasJugadas.Cabezazo.ToString()};	

	/// <summary>
	/// Situations against which the defender may play `SuperDef`.
	/// </summary>
	private string[] pierdeConSuperDefensa={FormasJugadas.Apilada.ToString(),
											FormasJugadas.Canio.ToString(),
											FormasJugadas.PaseProf.ToString(),										 
											FormasJugadas.Sombrerito.ToString(),
											FormasJugadas.Pisada.ToString(),
											FormasJugadas.Pase.ToString(),
											FormasJugadas.Gambeta.ToString(),
											FormasJugadas.Amague.ToString(),
											FormasJugadas.AutoPase.ToString(),
											FormasJugadas.PaseAlto.ToString(),
											FormasJugadas.Tapada.ToString()
										};
	
	/// <summary>
	/// The only special attacking plays allowed when the situation is `Amague`.
	/// </summary>
	private string[] especialesAmague={FormasJugadas.PaseProf.ToString(),
									   FormasJugadas.Canio.ToString(),
									   FormasJugadas.Apilada.ToString(),
									   FormasJugadas.Taquito.ToString(),
									   FormasJugadas.AutoPase.ToString(),
									   FormasJugadas.Sombrerito.ToString()
									   };	

	/// <summary>
	/// Sets the estado jugador.
	/// </summary>
	/// <param name="siAtaca">If set to <c>true</c> si ataca.</param>
	public void setEstadoJugador(bool siAtaca){
		atacando=siAtaca;
	}
	/// <summary>
	/// Sets the fase juego.
	/// </summary>
	/// <param name="fasePartido">Fase partido.</param>
	public void setFaseJuego(int fasePartido){
		// Only values above 4 are clamped, so 7 becomes 4. Negative values are stored unchanged.
		if(fasePartido>4){
			fasePartido=4;
		}
		fase=fasePartido;
	}
	/// <summary>
	/// Sets the fase juego.
	/// </summary>
	/// <param name="fasePartido">Fase partido.</param>
	public void setForzarFaseJuego(int fasePartido){
		faseForzada=fasePartido;
	}

	public void setSituacionActual(string situacionActual){
		situacion=situacionActual;
	}
	
	public void setUltimaGanadora(string st){
		ultimaGanadora=st;
	}

	public string getSituacion(){
		return situacion;
	}

	/// <summary>
	/// Sets the descarte.
	/// </summary>
	/// <param name="turnoDActual">Turno descarte actual.</param>
	public void setTurnoDescarte(string turnoDActual){
		turnoDescarte=turnoDActual;
	}

	/// <summary>
	/// Gets the opciones jugadas.
	/// </summary>
	/// <returns>The opciones jugadas.</returns>
	/// <param name="miJugada">Mi jugada.</param>
	/// <param name="tipoC">Tipo carta.</param>
	public bool getOpcionesJugadas(string miJugada, string tipoC){
		bool c=false;
		// `Tapada` depends only on the turn and role, whatever the card type. An attacker needs
		// the `ataque` turn, and a defender needs `defiende` or `amagueDefiende`.
		if(miJugada==FormasJugadas.Tapada.ToString()){
			if(atacando && turnoDescarte==TurnoDescarte.ataque.ToString()){
				c=true;	
			}else if(!atacando){
				if(turnoDescarte==TurnoDescarte.defiende.ToString() || turnoDescarte==TurnoDescarte.amagueDefiende.ToString()){
					c=true;	
				}
			}
		}else{
			// A card of type `isSuerte` matches neither branch, so it is always reported as not
			// playable.
			if(tipoC!=TipoCarta.isEspecial.ToString()&& tipoC!=TipoCarta.isSuerte.ToString()){
				c = getNormales(miJugada, tipoC);
			}else if(tipoC==TipoCarta.isEspecial.ToString()){		   
				c=getEspeciales(miJugada);
			}
		}
		return c;
	}
	/// <summary>
	/// Gets the normales.
	/// </summary>
	/// <returns>The normales.</returns>
	/// <param name="j">J.</param>
	/// <param name="tipoC">Tipo carta.</param>
	private bool getNormales(string j, string tipoC){
		bool b=false;
		if(atacando){
			if(turnoDescarte==TurnoDescarte.ataque.ToString()){
				if(j ==FormasJugadas.Pase.ToString()){
					b=true;
				}else if(j ==FormasJugadas.Gambeta.ToString()){
					if(situacion != FormasJugadas.PaseAlto.ToString() && situacion != FormasJugadas.Cabezazo.ToString()  ){
						b=true;
					}
				}else if (j ==FormasJugadas.Tiro.ToString()){
					// `&&` binds tighter than `||`. A shot is allowed at phase 4 (real or forced)
					// unless the situation is `PaseAlto`. It is also allowed after `Foul`, `Roja`
					// or `Amarilla` when the real phase is exactly 3. For example, phase 3 with
					// `Foul` gives true, while phase 4 with `PaseAlto` gives false.
					if((fase==4 || faseForzada==4) && (situacion != FormasJugadas.PaseAlto.ToString()) || 
					   ((situacion == "Foul" || situacion == "Roja"  || situacion == "Amarilla") && fase==3)){
						b=true;
					}
				}
			}
		}else{			
			if(turnoDescarte==TurnoDescarte.defiende.ToString() || turnoDescarte==TurnoDescarte.amagueDefiende.ToString()){
				// Against `Tapada` the defender may answer with `Intercepta` or `Barrida`. A
				// `Barrida` on a `isComodin` card is refused just below.
				if(situacion==FormasJugadas.Tapada.ToString() && j ==FormasJugadas.Intercepta.ToString() ||
				   situacion==FormasJugadas.Tapada.ToString() && j ==FormasJugadas.Barrida.ToString()){
					if(tipoC ==TipoCarta.isComodin.ToString() && j ==FormasJugadas.Barrida.ToString()){
						b=false;
					}else{
						b=true;
					}
				}else if(situacion==FormasJugadas.DejaPasar.ToString() && j ==FormasJugadas.Intercepta.ToString()  ||
				         situacion==FormasJugadas.Pase.ToString() && j ==FormasJugadas.Intercepta.ToString()  ||
				         situacion==FormasJugadas.Gambeta.ToString() && j == FormasJugadas.Barrida.ToString()  ||
				         situacion==FormasJugadas.Tiro.ToString() && j == FormasJugadas.Atajada.ToString()  ||
				         situacion==FormasJugadas.AsPalos.ToString() && j == FormasJugadas.Atajada.ToString()  ||
				         situacion==FormasJugadas.DesdeLinea.ToString() && j == FormasJugadas.Intercepta.ToString()  ){				       
					b=true;
				}else if(situacion==FormasJugadas.Amague.ToString()){
					// Against `Amague`, `Atajada` needs phase 4, but `Intercepta` and `Barrida`
					// are allowed in any phase.
					if(j == FormasJugadas.Atajada.ToString() && (fase==4 || faseForzada==4)){
						b=true;
					}else if(j == FormasJugadas.Intercepta.ToString() || j == FormasJugadas.Barrida.ToString()){
						b=true;
					}
				}
			}
		}
		return b;
	}

	/// <summary>
	/// Gets the especiales.
	/// </summary>
	/// <returns>The especiales.</returns>
	/// <param name="j">J.</param>
	private bool getEspeciales(string j){
		bool b=false;
		if(atacando){
			if(turnoDescarte==TurnoDescarte.ataque.ToString()){
				// `DejaPasar` is only allowed when the last winning play was `Pase`.
				if(FormasJugadas.DejaPasar.ToString()==j){
					if(ultimaGanadora==FormasJugadas.Pase.ToString()){
						b=true;
					}
				}else if(FormasJugadas.JugadaPrep.ToString()==j){
					if(situacion==FormasJugadas.Foul.ToString() || situacion==FormasJugadas.Roja.ToString() || situacion==FormasJugadas.Amarilla.ToString()){
						b=true;
					}
				}else if(FormasJugadas.ArqTiempo.ToString()==j && situacion==FormasJugadas.Atajada.ToString()){
					b=true;
				}else if(FormasJugadas.Roja.ToString()==j || FormasJugadas.Amarilla.ToString()==j){
					if(situacion==FormasJugadas.Foul.ToString()){
						b=true;
					}
				}else if(j==FormasJugadas.Simula.ToString()||j==FormasJugadas.Bombazo.ToString()){
					// Either the real or the forced phase reaching 3 is enough.
					if(fase>=3 || faseForzada>=3){
						b=true;
					}
				}
				// This loop runs after the chain above and can overwrite `b`, but only for names
				// in `especialesAtaque`. The `ArqAdelantado` variants need both phases below 4 and
				// a situation other than `Amague`.
				foreach(string fp in especialesAtaque){
					if(j==fp){						
						if(j==FormasJugadas.ArqAdelantado.ToString()||j==FormasJugadas.ArqAdelantadoA.ToString()||j==FormasJugadas.ArqAdelantadoP.ToString()){							
							if(fase<4 && faseForzada<4 && situacion!=FormasJugadas.Amague.ToString() ){
								b=true;
							}
						}else if(situacion==FormasJugadas.Amague.ToString()){
							// Under `Amague` the play must also be in `especialesAmague`. For
							// example, `Canio` is allowed, but `Cabezazo` stays false.
							for(int i=0;i<especialesAmague.Length;i++){
								if(especialesAmague[i]==j){
									b=true;
								}
							}
						}else{
							// Outside `Amague` a listed play is allowed, except that `PaseProf` is
							// refused when answering `Cabezazo` or `PaseAlto`.
							b=true;
							if(situacion==FormasJugadas.Cabezazo.ToString() && j==FormasJugadas.PaseProf.ToString()){
								b=false;
							}
							if(situacion ==FormasJugadas.PaseAlto.ToString() && j==FormasJugadas.PaseProf.ToString()){
								b=false;
							} 
						}
					}
				}
			}else if(turnoDescarte==TurnoDescarte.retrucaAtaque.ToString()){
				if(FormasJugadas.Siga.ToString()==j){
					// The phase here is read from `GameState.instance.tYt`, not from the `fase`
					// field.
					int faseActual= GameState.instance.tYt.getFase();
					// This reads as `Offside`, or `Foul` with a live phase below 3. For example,
					// `Foul` at phase 3 gives false.
					if(situacion ==FormasJugadas.Offside.ToString()||(situacion ==FormasJugadas.Foul.ToString())&&(faseActual<3)){
						b=true;
					}
				}else if(j==FormasJugadas.Mano.ToString()){
					if(situacion==FormasJugadas.Intercepta.ToString()){						
						b=true;
					}
				}else if(j ==FormasJugadas.FoulRapido.ToString()){
					if(situacion==FormasJugadas.Foul.ToString()){										
						Debug.Log("SIIIIIIIIIIIIIIII ES POSIBLE en RetrucaAtaque... " + j);
						b=true;
					}
				}
			}			
		}else if(!atacando){
			// A defender's special cards use their own rules, which check the turn separately for
			// each play.
			b= getHabilitarEspecialesDefensa(j);
		}
		return b;
	}

	/// <summary>
	/// Gets the habilitarlo.
	/// </summary>
	/// <returns><c>true</c>, if habilitarlo was gotten, <c>false</c> otherwise.</returns>
	/// <param name="j">J.</param>
	private bool getHabilitarEspecialesDefensa(string j){
		bool b=false;
		// `FairPlay` is allowed for the defender on any turn and in any situation, and `Cambio`
		// further down is too.
		if(FormasJugadas.FairPlay.ToString()==j){
			b=true;
		}else if(FormasJugadas.DefTiempista.ToString()==j && turnoDescarte==TurnoDescarte.defiende.ToString()){
			if(situacion==FormasJugadas.Pase.ToString() || situacion==FormasJugadas.Gambeta.ToString()){
				b=true;
			}
		}else if(FormasJugadas.Siga.ToString()==j){
			// `Siga` answers `Mano` or `Simula`, either on the defender's return turn or on a
			// normal defence.
			if(turnoDescarte==TurnoDescarte.retrucaDefensa.ToString() || turnoDescarte==TurnoDescarte.defiende.ToString()){
				if(situacion ==FormasJugadas.Mano.ToString()|| situacion ==FormasJugadas.Simula.ToString() ){
					b=true;
				}
			}
		}else if(j==FormasJugadas.SuperDef.ToString()){
			if(turnoDescarte==TurnoDescarte.defiende.ToString() || turnoDescarte==TurnoDescarte.amagueDefiende.ToString()){
				// There is no `break`, so every entry is checked. The result is true if any entry
				// equals the situation.
				foreach(string ps in pierdeConSuperDefensa){
					if(situacion ==ps){
						b=true;
					}
				}
			}
		}else if(j==FormasJugadas.Presion.ToString() || j==FormasJugadas.PresionP.ToString()){
			if(turnoDescarte==TurnoDescarte.defiende.ToString()){
				if(situacion==FormasJugadas.Pase.ToString() || situacion==FormasJugadas.PaseProf.ToString() || situacion==FormasJugadas.Tiro.ToString()  || situacion==FormasJugadas.Amague.ToString()) {
					b=true;
				}
			}
		}else if(j==FormasJugadas.Offside.ToString()){
			if(turnoDescarte==TurnoDescarte.defiende.ToString() || turnoDescarte==TurnoDescarte.amagueDefiende.ToString()){
				if(situacion==FormasJugadas.Pase.ToString() || situacion==FormasJugadas.Amague.ToString() || situacion==FormasJugadas.PaseProf.ToString() ){
					b=true;
				}
			}
		}else if(j==FormasJugadas.Foul.ToString()){
			if(turnoDescarte==TurnoDescarte.defiende.ToString() || turnoDescarte==TurnoDescarte.amagueDefiende.ToString()){
				if(situacion==FormasJugadas.Gambeta.ToString()||situacion ==FormasJugadas.Amague.ToString() ){
					b=true;
				}
			}
		}else if(j==FormasJugadas.DesdeLinea.ToString() ||j==FormasJugadas.AsPalos.ToString()){
			// `DesdeLinea` and `AsPalos` answer a `Tiro` in any phase, but answer an `Amague` only
			// at phase 4, real or forced.
			if(turnoDescarte==TurnoDescarte.defiende.ToString() || turnoDescarte==TurnoDescarte.amagueDefiende.ToString()){
				if(situacion==FormasJugadas.Tiro.ToString()){
					b=true;
				}else if(situacion ==FormasJugadas.Amague.ToString()){
					if(fase==4 || faseForzada ==4){
						b=true;
					}
				}
			}
		}else if(j==FormasJugadas.Cambio.ToString()){
			b=true;
		}
		return b;
	}

	/// <summary>
	/// Gets if flecha jugable.
	/// </summary>
	/// <returns><c>true</c>, if flecha jugable was gotten, <c>false</c> otherwise.</returns>
	/// <param name="forma">Forma.</param>
	/// <param name="tipoC">Tipo carta.</param>
	/// <param name="idPlayer">Identifier player.</param>
	/// <param name="descartar">Descartar.</param>
	/// <param name="idAtaca">Identifier ataca.</param>
	/// <param name="idDefiende">Identifier defiende.</param>
	/// <param name="fase">Fase.</param>
	public bool getIfFlechaJugable(string forma, string tipoC, string idPlayer, string descartar, string idAtaca, string idDefiende, int fase){
		bool b=false;
		// The turn is written straight to the field. The phase goes through `setFaseJuego`, so its
		// cap of 4 still applies.
		turnoDescarte = descartar;
		setFaseJuego(fase);		
		// Any player who is not the attacker is marked as defending, even one who is neither
		// attacker nor defender.
		if( idAtaca==idPlayer){
			setEstadoJugador(true);
		}else{
			setEstadoJugador(false);
		}
		// A player who is neither attacker nor defender always gets false. The turn, phase and
		// role above have already been changed anyway.
		if(idAtaca==idPlayer || idDefiende==idPlayer ){
			b = getOpcionesJugadas(forma, tipoC);
		}

		return b;
	}

	/// <summary>
	/// Resets the posibles.
	/// </summary>
	public void resetJPosibles(){
		// Puts every field back to its starting value, so the next evaluation depends on nothing
		// left over from the last one.
		atacando=false;
		turnoDescarte=string.Empty;
		ultimaGanadora=string.Empty;
		fase=0;
		faseForzada=0;
		situacion=string.Empty;
	}
}
