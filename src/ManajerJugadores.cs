/*
 * Runs a two-against-two match scene. It holds two field players per team, a goalkeeper per team,
 * the ball and the camera, and turns a named play into animations, ball flights and camera moves.
 * setjugadoresAnim stores the play in jugadaHecha and starts its animations. setJugadoresSeCruzan
 * later reads that same stored play to move the ball or hand over possession, then tells every
 * actor which animation just crossed. setUbicarTitulares, setAvanzar and setCombatir store the
 * phase, the attacking team and the combat flag, then push them to all four field players through
 * setPosX. Awake must run first, because it binds the starter and substitute slots to the players
 * assigned in the inspector.
 */
using UnityEngine;
using System.Collections.Generic;
using System;

public class ManajerJugadores : MonoBehaviour {
	public Transform[] PosEquipoA;
	public Transform[] PosEquipoB;

	public Transform[] PosSuplenteA;
	public Transform[] PosSuplenteB;

	
	public Transform targetArcoA;
	public Transform targetArcoB;

	public PelotaManager pelota;

	/// <summary>
	/// Phase number passed to every field player's setPosicion. In setJugadoresSeCruzan, phase 3
	/// sends a pass to the starter's own pointer instead of the substitute's.
	/// </summary>
	private int fase;
	/// <summary>
	/// Raw 0 or 1 drawn by setPatadayArquero. The Tiro and Atajada cases read it right after that
	/// call to pick the keeper animation and the goal side, so the call must come before those
	/// reads.
	/// </summary>
	private int patea;
	/// <summary>
	/// Attacking team name, compared with EquipoAoB.EquipoA.ToString(). Any other value, including
	/// empty, takes the team B branch in setjugadoresAnim.
	/// </summary>
	private string eqAtacando = string.Empty;

	/// <summary>
	/// Play last given to setjugadoresAnim; setJugadoresSeCruzan branches on it. setTitularXEquipo
	/// clears it, so a cross after a swap takes the fallback branch that hands over possession.
	/// </summary>
	private string jugadaHecha = string.Empty;

	private Vector3 faseMaxima = new Vector3();

	private Vector3 posAtaca1 = new Vector3();
	private Vector3 posAtaca2 = new Vector3();

	private Vector3 posDefiende1 = new Vector3();
	private Vector3 posDefiende2 = new Vector3();


	private Vector3 posXfase = new Vector3();

	/// <summary>
	/// Starter and substitute slots per team. Awake replaces these initial objects with the
	/// inspector players, and setTitularXEquipo swaps them.
	/// </summary>
	private setAnimaciones TitularEquipoA = new   setAnimaciones();
	private setAnimaciones TitularEquipoB = new   setAnimaciones();

		private setAnimaciones SuplenteEquipoA = new   setAnimaciones();
	private setAnimaciones SuplenteEquipoB = new   setAnimaciones();

	/// <summary>
	/// Fixed pair of players per team. The slots above decide which one currently starts.
	/// </summary>
	public setAnimaciones JugadorEquipoA1;
	public setAnimaciones JugadorEquipoA2;
	public setAnimaciones JugadorEquipoB1;
	public setAnimaciones JugadorEquipoB2;

	public AnimArquero ArqueroA;
	public AnimArquero ArqueroB;
	
	public MovimientosCamara camara;

	private bool quietas;
	/// <summary>
	/// Sent to setPosicion as 0 by the placing and advancing calls and as 1 by setCombatir.
	/// </summary>
	private int combate;

	/// <summary>
	/// Exact, case-sensitive names that getJugadasQuietas reports as true.
	/// </summary>
	private string[] jugadasQuietas = new string[3]{"Pase", "Tiro", "Atajada"};
	

	/// <summary>
	/// Makes player 1 the starter and player 2 the substitute for each team. It then tags all six
	/// actors with their team string, which later comparisons with eqAtacando depend on.
	/// </summary>
	void Awake() {
		TitularEquipoA = JugadorEquipoA1;
		SuplenteEquipoA = JugadorEquipoA2;

		TitularEquipoB = JugadorEquipoB1;
		SuplenteEquipoB = JugadorEquipoB2;

		TitularEquipoA.setSoyTitular(true);
		TitularEquipoB.setSoyTitular(true);

		SuplenteEquipoA.setSoyTitular(false);
		SuplenteEquipoB.setSoyTitular(false);


		ArqueroA.setEquipo(EquipoAoB.EquipoA.ToString());
		ArqueroB.setEquipo(EquipoAoB.EquipoB.ToString());

		TitularEquipoA.setEquipo(EquipoAoB.EquipoA.ToString());
		TitularEquipoB.setEquipo(EquipoAoB.EquipoB.ToString());


		SuplenteEquipoA.setEquipo(EquipoAoB.EquipoA.ToString());
		SuplenteEquipoB.setEquipo(EquipoAoB.EquipoB.ToString());
	}

	/// <summary>
	/// Swaps the team's starter and substitute by comparing the starter's name with player 1's
	/// name. For example, if A1 starts, A2 becomes starter and A1 substitute. Any value other than
	/// "EquipoA" swaps team B. After the swap the flags are updated and possession goes to that
	/// team.
	/// </summary>
	public void setTitularXEquipo(string equipo) {
		jugadaHecha = string.Empty;
		if(equipo == "EquipoA") {
			if(TitularEquipoA.name == JugadorEquipoA1.name) {
				TitularEquipoA = JugadorEquipoA2;
				SuplenteEquipoA = JugadorEquipoA1;
			}
			else {
				TitularEquipoA = JugadorEquipoA1;
				SuplenteEquipoA = JugadorEquipoA2;
			}
			TitularEquipoA.setSoyTitular(true);
			SuplenteEquipoA.setSoyTitular(false);

			setJugadorConPelota(EquipoAoB.EquipoA.ToString());
		}
			
		else {
			if(TitularEquipoB.name == JugadorEquipoB1.name) {
				TitularEquipoB = JugadorEquipoB2;
				SuplenteEquipoB = JugadorEquipoB1;
			}
			else {
				TitularEquipoB = JugadorEquipoB1;
				SuplenteEquipoB = JugadorEquipoB2;
			}
			TitularEquipoB.setSoyTitular(true);
			SuplenteEquipoB.setSoyTitular(false);

			setJugadorConPelota(EquipoAoB.EquipoB.ToString());
		}
	}

	/// <summary>
	/// Gives each field player the shared phase, whether its own team is attacking, the combat
	/// flag, and whether the last play was exactly "Pase" ("PaseProf" counts as false). It then
	/// sets the advance flag on all four. Both keepers are always told not to advance.
	/// </summary>
	private void setPosX(bool avanza) {
		TitularEquipoA.setPosicion(fase, eqAtacando == TitularEquipoA.getEquipo(), combate, jugadaHecha == "Pase");
		TitularEquipoB.setPosicion(fase, eqAtacando == TitularEquipoB.getEquipo(), combate, jugadaHecha == "Pase");

		SuplenteEquipoA.setPosicion(fase, eqAtacando == SuplenteEquipoA.getEquipo(), combate, jugadaHecha == "Pase");
		SuplenteEquipoB.setPosicion(fase, eqAtacando == SuplenteEquipoB.getEquipo(), combate, jugadaHecha == "Pase");

		TitularEquipoA.setAvanzar(avanza);
		TitularEquipoB.setAvanzar(avanza);

		SuplenteEquipoA.setAvanzar(avanza);
		SuplenteEquipoB.setAvanzar(avanza);

		ArqueroA.setAvanzar(false);
		ArqueroB.setAvanzar(false);
	}

	/// <summary>
	/// Places players for a new phase without advancing, resetting combat to 0.
	/// </summary>
	public void setUbicarTitulares(string equipo, int f) {
		combate = 0;
		fase = f;
		eqAtacando = equipo;
		
		setPosX(false);
	}

	/// <summary>
	/// Turns off all four field colliders, then runs the "Corre" play before advancing. Because of
	/// that order, jugadaHecha is "Corre" when setPosX reads it, so players are told the last play
	/// was not a pass.
	/// </summary>
	public void setRedireccionarJ(string equipo, int f) {
		TitularEquipoA.setCollider(false);
		TitularEquipoB.setCollider(false);

		SuplenteEquipoA.setCollider(false);
		SuplenteEquipoB.setCollider(false);

		setjugadoresAnim("Corre");

		setAvanzar(equipo, f);
	}

	/// <summary>
	/// Same state update as setUbicarTitulares, but players are told to advance.
	/// </summary>
	public void setAvanzar(string equipo, int f) {
		combate = 0;
		fase = f;
		eqAtacando = equipo;
		setPosX(true);
	}

	/// <summary>
	/// Keeps the stored phase and attacking team, switching only the combat flag to 1 before
	/// repositioning with advance on.
	/// </summary>
	public void setCombatir() {
		combate = 1;
		setPosX(true);
	}

	/// <summary>
	/// Scans the whole array without stopping early. "Pase", "Tiro" and "Atajada" give true;
	/// "PaseProf" or "pase" give false.
	/// </summary>
	public bool getJugadasQuietas(string st) {
		quietas = false;

		for(int a = 0; a < jugadasQuietas.Length; a++) {
			if(st == jugadasQuietas[a]) {
				quietas = true;
			}
		}
		return quietas;
	}

	private void setPasoPelota(Vector3 posI, Vector3 posF) {
		pelota.setPasePelota(posI, posF);
	}

	/// <summary>
	/// Launches the ball along the path last set by setPasoPelota. Only the two substitutes start
	/// running and advancing; the starters keep their current animation.
	/// </summary>
	public void patearPelota() {
		pelota.patearPelota();

		SuplenteEquipoA.setAnimJugador1Tit("corre");
		SuplenteEquipoB.setAnimJugador1Tit("corre");

		SuplenteEquipoA.setAvanzar(true);
		SuplenteEquipoB.setAvanzar(true);
	}

	public void setCamaraAPosBase() {
		camara.setCamaraAPosBase();
	}

	

	/// <summary>
	/// Finishes a play after the players cross, using jugadaHecha. An empty team falls back to the
	/// attacking team. Each ball pass also centres the camera on the midpoint of the pass start and
	/// end, given as both travelling points. For example, a starter at (0,0,0) and a pointer at
	/// (4,0,2) put the camera at (2,0,1).
	/// </summary>
	public void setJugadoresSeCruzan(string equipo, string nmbr) {
		if(equipo == string.Empty)
			equipo = eqAtacando;

		// For Intercepta, the team argument is the receiving side. Team A means the ball goes from
		// B's starter to A's starter.
		if(jugadaHecha == "Intercepta") {
			if(equipo == EquipoAoB.EquipoA.ToString()) {
				setPasoPelota(TitularEquipoB.transform.position, TitularEquipoA.transform.position);
			}
				
			else
				setPasoPelota(TitularEquipoA.transform.position, TitularEquipoB.transform.position);
		}

		else if(jugadaHecha == "Offside") {
			// For Offside with team A, the ball is moved by team B's players: from B's starter to
			// B's substitute pointer, or to the starter's own pointer in phase 3.
			if(equipo == EquipoAoB.EquipoA.ToString()) {
				if(fase != 3) {
					camara.setTravelling((TitularEquipoB.transform.position + SuplenteEquipoB.getPosicionPointerPelota()) / 2.0f, 
					(TitularEquipoB.transform.position + SuplenteEquipoB.getPosicionPointerPelota()) / 2.0f, true, 1.0f);

					setPasoPelota(TitularEquipoB.transform.position, SuplenteEquipoB.getPosicionPointerPelota());
				}
					
				else {
					setPasoPelota(TitularEquipoB.transform.position, TitularEquipoB.getPosicionPointerPelota());
					camara.setTravelling((TitularEquipoB.transform.position + TitularEquipoB.getPosicionPointerPelota()) / 2.0f, 
					(TitularEquipoB.transform.position + TitularEquipoB.getPosicionPointerPelota()) / 2.0f, true, 1.0f);
				}
					
				// Clears the collider offset that setjugadoresAnim turned on for this starter when
				// the play began.
				TitularEquipoB.setOffsetCollider(false);
			}
				
			else {
				if(fase != 3) {
					camara.setTravelling((TitularEquipoA.transform.position + SuplenteEquipoA.getPosicionPointerPelota()) / 2.0f, 
					(TitularEquipoA.transform.position + SuplenteEquipoA.getPosicionPointerPelota()) / 2.0f, true, 1.0f);
				
					setPasoPelota(TitularEquipoA.transform.position, SuplenteEquipoA.getPosicionPointerPelota());
					
				}
				
				else {
					camara.setTravelling((TitularEquipoA.transform.position + TitularEquipoA.getPosicionPointerPelota()) / 2.0f, 
					(TitularEquipoA.transform.position + TitularEquipoA.getPosicionPointerPelota()) / 2.0f, true, 1.0f);

					setPasoPelota(TitularEquipoA.transform.position, TitularEquipoA.getPosicionPointerPelota());
				}

				
				TitularEquipoA.setOffsetCollider(false);
			}
		}

		else if((jugadaHecha == "Pase") || (jugadaHecha == "PaseProf")) {
			// For a pass, the team's own starter sends the ball to its substitute's pointer. In
			// phase 3 it goes to its own pointer instead.
			if(equipo == EquipoAoB.EquipoA.ToString()) {
				if(fase != 3) {
					camara.setTravelling((TitularEquipoA.transform.position + SuplenteEquipoA.getPosicionPointerPelota()) / 2.0f, 
					(TitularEquipoA.transform.position + SuplenteEquipoA.getPosicionPointerPelota()) / 2.0f, true, 1.0f);

					setPasoPelota(TitularEquipoA.transform.position, SuplenteEquipoA.getPosicionPointerPelota());
				}


				else {
					camara.setTravelling((TitularEquipoA.transform.position + TitularEquipoA.getPosicionPointerPelota()) / 2.0f, 
					(TitularEquipoA.transform.position + TitularEquipoA.getPosicionPointerPelota()) / 2.0f, true, 1.0f);

					setPasoPelota(TitularEquipoA.transform.position, TitularEquipoA.getPosicionPointerPelota());
				}
				
				// Undoes the offset the passer got from setjugadoresAnim.
				TitularEquipoA.setOffsetCollider(false);
			}
				
			else {
				if(fase != 3) {
					camara.setTravelling((TitularEquipoB.transform.position + SuplenteEquipoB.getPosicionPointerPelota()) / 2.0f, 
					(TitularEquipoB.transform.position + SuplenteEquipoB.getPosicionPointerPelota()) / 2.0f, true, 1.0f);

					setPasoPelota(TitularEquipoB.transform.position, SuplenteEquipoB.getPosicionPointerPelota());
				}


				else {
					setPasoPelota(TitularEquipoB.transform.position, TitularEquipoB.getPosicionPointerPelota());
					camara.setTravelling((TitularEquipoB.transform.position + TitularEquipoB.getPosicionPointerPelota()) / 2.0f, 
					(TitularEquipoB.transform.position + TitularEquipoB.getPosicionPointerPelota()) / 2.0f, true, 1.0f);
				}
					
				TitularEquipoB.setOffsetCollider(false);
			}
		}

		else if((jugadaHecha == "Tiro") || (jugadaHecha == "Atajada") || (jugadaHecha == "AutoPase")) {

		}
		else {
			// Any other play, including an empty or cleared one, only hands possession to the
			// team. Tiro, Atajada and AutoPase do nothing here because setjugadoresAnim already
			// sent the ball.
			setJugadorConPelota(equipo);
		}

		// All six actors get the crossed animation name, whatever branch ran above.
		TitularEquipoA.animacionTrasCruce(nmbr);
		TitularEquipoB.animacionTrasCruce(nmbr);

		SuplenteEquipoA.animacionTrasCruce(nmbr);
		SuplenteEquipoB.animacionTrasCruce(nmbr);
			
		ArqueroA.animacionTrasCruce(nmbr);
		ArqueroB.animacionTrasCruce(nmbr);
	}

	/// <summary>
	/// An empty team name does nothing. Only the two starters and both keepers are told who holds
	/// the ball; the substitutes are not.
	/// </summary>
	public void setJugadorConPelota(string equipo) {
		if(equipo != string.Empty) {
			TitularEquipoA.setAgarraPelota(equipo);
			TitularEquipoB.setAgarraPelota(equipo);

			ArqueroA.setAgarraPelota(equipo);
			ArqueroB.setAgarraPelota(equipo);
		}
	}

	public void setPelotaVisible(bool b) {
		pelota.setPelotaVisible(b);
	}

	/// <summary>
	/// Integer Random.Range excludes its upper bound, so the draw is 0 or 1 and is kept in patea.
	/// With ataja true the draw is returned unchanged; otherwise it is flipped. For example,
	/// drawing 1 with ataja false leaves patea 1 and returns 0.
	/// </summary>
	private int setPatadayArquero(bool ataja) {
		patea = UnityEngine.Random.Range(0, 2);

		if(ataja)
			return patea;

		else {
			if(patea == 0)
				return 1;
			else
				return 0;
		}
	}

	/// <summary>
	/// Only the two starters are unlocked; substitutes and keepers are not touched.
	/// </summary>
	public void setDesbloquearAnimaciones() {
		TitularEquipoA.setDesbloquearAnimacion();
		TitularEquipoB.setDesbloquearAnimacion();
	}

	/// <summary>
	/// Stores the play for setJugadoresSeCruzan, then starts its animations and camera move. Plays
	/// that end in a pass give the passer a collider offset that the cross later clears.
	/// </summary>
	public void setjugadoresAnim(string jugada) {
		Debug.Log("setjugadoresAnim: " + jugada);

		jugadaHecha = jugada;

		switch(jugadaHecha) {
			// Only the attacking side celebrates. The camera moves from the pair's midpoint to the
			// starter at 0.5 instead of 1.0.
			case "Festeja":
				if(eqAtacando == EquipoAoB.EquipoA.ToString()) {
					TitularEquipoA.setAnimJugador1Tit("festeja");
					SuplenteEquipoA.setAnimJugador1Tit("festeja");

					camara.setTravelling((SuplenteEquipoA.transform.position + TitularEquipoA.transform.position) / 2.0f, 
					(TitularEquipoA.transform.position), true, 0.5f);
				}
					
				
				else {
					TitularEquipoB.setAnimJugador1Tit("festeja");
					SuplenteEquipoB.setAnimJugador1Tit("festeja");
					camara.setTravelling((SuplenteEquipoB.transform.position + TitularEquipoB.transform.position) / 2.0f, 
					(TitularEquipoB.transform.position), true, 0.5f);
				}
				
			break;

			// The attacker's pass succeeds and the defending starter's intercept fails. The ball
			// itself moves later, in setJugadoresSeCruzan.
			case "Pase":
				if(eqAtacando == EquipoAoB.EquipoA.ToString()) {
					TitularEquipoA.setAnimJugador1Tit("paseExitoso1");
					TitularEquipoA.setOffsetCollider(true);

					TitularEquipoB.setAnimJugador1Tit("interceptaFallida");
					camara.setTravelling((TitularEquipoA.transform.position + TitularEquipoB.transform.position) / 2.0f, 
					(TitularEquipoA.transform.position + TitularEquipoB.transform.position) / 2.0f, true, 1.0f);
				}
					
				else {
					TitularEquipoB.setAnimJugador1Tit("paseExitoso1");
					TitularEquipoB.setOffsetCollider(true);

					TitularEquipoA.setAnimJugador1Tit("interceptaFallida");
					camara.setTravelling((TitularEquipoB.transform.position + TitularEquipoA.transform.position) / 2.0f, 
					(TitularEquipoB.transform.position + TitularEquipoA.transform.position) / 2.0f, true, 1.0f);
				}
			break;

			case "PaseProf":
				if(eqAtacando == EquipoAoB.EquipoA.ToString()) {
					TitularEquipoA.setAnimJugador1Tit("paseExitoso1");

					TitularEquipoA.setOffsetCollider(true);

					TitularEquipoB.setAnimJugador1Tit("interceptaFallida");
					camara.setTravelling((TitularEquipoA.transform.position + TitularEquipoB.transform.position) / 2.0f, 
					(TitularEquipoA.transform.position + TitularEquipoB.transform.position) / 2.0f, true, 1.0f);
				}
					
				else {
					TitularEquipoB.setAnimJugador1Tit("paseExitoso1");

					TitularEquipoB.setOffsetCollider(true);

					TitularEquipoA.setAnimJugador1Tit("interceptaFallida");
					camara.setTravelling((TitularEquipoB.transform.position + TitularEquipoA.transform.position) / 2.0f, 
					(TitularEquipoB.transform.position + TitularEquipoA.transform.position) / 2.0f, true, 1.0f);
				}
			break;
			// Uses the same animations as a plain pass. Offside differs only in how
			// setJugadoresSeCruzan routes the ball.
			case "Offside":
				if(eqAtacando == EquipoAoB.EquipoA.ToString()) {
					TitularEquipoA.setAnimJugador1Tit("paseExitoso1");

					TitularEquipoA.setOffsetCollider(true);

					TitularEquipoB.setAnimJugador1Tit("interceptaFallida");
					camara.setTravelling((TitularEquipoA.transform.position + TitularEquipoB.transform.position) / 2.0f, 
					(TitularEquipoA.transform.position + TitularEquipoB.transform.position) / 2.0f, true, 1.0f);
				}
					
				else {
					TitularEquipoB.setAnimJugador1Tit("paseExitoso1");

					TitularEquipoB.setOffsetCollider(true);

					TitularEquipoA.setAnimJugador1Tit("interceptaFallida");
					camara.setTravelling((TitularEquipoB.transform.position + TitularEquipoA.transform.position) / 2.0f, 
					(TitularEquipoB.transform.position + TitularEquipoA.transform.position) / 2.0f, true, 1.0f);
				}
			break;
			// Same as a pass, except that the defender's intercept succeeds.
			case "Intercepta":
				if(eqAtacando == EquipoAoB.EquipoA.ToString()) {
					TitularEquipoA.setAnimJugador1Tit("paseExitoso1");

					TitularEquipoA.setOffsetCollider(true);

					TitularEquipoB.setAnimJugador1Tit("interceptaExitoso");

					camara.setTravelling((TitularEquipoA.transform.position + TitularEquipoB.transform.position) / 2.0f, 
					(TitularEquipoA.transform.position + TitularEquipoB.transform.position) / 2.0f, true, 1.0f);
				}
					
				else {
					TitularEquipoB.setAnimJugador1Tit("paseExitoso1");

					TitularEquipoB.setOffsetCollider(true);

					TitularEquipoA.setAnimJugador1Tit("interceptaExitoso");
					camara.setTravelling((TitularEquipoB.transform.position + TitularEquipoA.transform.position) / 2.0f, 
					(TitularEquipoB.transform.position + TitularEquipoA.transform.position) / 2.0f, true, 1.0f);
				}
			break;
			case "Gambeta":
				if(eqAtacando == EquipoAoB.EquipoA.ToString()) {
					TitularEquipoA.setAnimJugador1Tit("gambetear");
					TitularEquipoB.setAnimJugador1Tit("Barrida1OK");

					camara.setTravelling((TitularEquipoA.transform.position + TitularEquipoB.transform.position) / 2.0f, 
					(TitularEquipoA.transform.position + TitularEquipoB.transform.position) / 2.0f, true, 1.0f);
				}
					
				else {
					TitularEquipoB.setAnimJugador1Tit("gambetear");
					TitularEquipoA.setAnimJugador1Tit("Barrida1OK");

					camara.setTravelling((TitularEquipoB.transform.position + TitularEquipoA.transform.position) / 2.0f, 
					(TitularEquipoB.transform.position + TitularEquipoA.transform.position) / 2.0f, true, 1.0f);
				}
			break;

			// The ball is sent from the attacker to the defender and kicked immediately, which is
			// why the cross step skips AutoPase.
			case "AutoPase":
				if(eqAtacando == EquipoAoB.EquipoA.ToString()) {
					TitularEquipoA.setAnimJugador1Tit("gambetear");
					TitularEquipoB.setAnimJugador1Tit("Barrida1OK");

					setPasoPelota(TitularEquipoA.transform.position, TitularEquipoB.transform.position);
					patearPelota();

					camara.setTravelling((TitularEquipoA.transform.position + TitularEquipoB.transform.position) / 2.0f, 
					(TitularEquipoA.transform.position + TitularEquipoB.transform.position) / 2.0f, true, 1.0f);
				}
					
				else {
					TitularEquipoB.setAnimJugador1Tit("gambetear");
					TitularEquipoA.setAnimJugador1Tit("Barrida1OK");

					setPasoPelota(TitularEquipoB.transform.position, TitularEquipoA.transform.position);
					patearPelota();

					camara.setTravelling((TitularEquipoB.transform.position + TitularEquipoA.transform.position) / 2.0f, 
					(TitularEquipoB.transform.position + TitularEquipoA.transform.position) / 2.0f, true, 1.0f);
				}
			break;

			// The dribble fails and the defender's tackle succeeds. There is no ball movement here
			// or in the cross step, which only hands over possession.
			case "Barrida":
				if(eqAtacando == EquipoAoB.EquipoA.ToString()) {
					camara.setTravelling((TitularEquipoA.transform.position + TitularEquipoB.transform.position) / 2.0f, 
					(TitularEquipoA.transform.position + TitularEquipoB.transform.position) / 2.0f, true, 1.0f);

					TitularEquipoA.setAnimJugador1Tit("gambeta8Fallida");
					TitularEquipoB.setAnimJugador1Tit("Barrida1OK");


				}
				else {
					TitularEquipoB.setAnimJugador1Tit("gambeta8Fallida");
					TitularEquipoA.setAnimJugador1Tit("Barrida1OK");
					camara.setTravelling((TitularEquipoB.transform.position + TitularEquipoA.transform.position) / 2.0f, 
					(TitularEquipoB.transform.position + TitularEquipoA.transform.position) / 2.0f, true, 1.0f);
				}
			break;

			// The shooter kicks while the defending keeper gets the flipped draw. So the value
			// passed to direccionSalta differs from patea, which picks the keeper animation and
			// the getLadoArco side the ball flies to.
			case "Tiro":
				if(eqAtacando == EquipoAoB.EquipoA.ToString()) {
					camara.setTravelling((TitularEquipoA.transform.position + TitularEquipoB.transform.position) / 2.0f, 
					(TitularEquipoA.transform.position + TitularEquipoB.transform.position) / 2.0f, true, 1.0f);

					TitularEquipoA.setAnimJugador1Tit("pegadaOK42");

					ArqueroB.direccionSalta(setPatadayArquero(false), false);

					if(patea == 1)
						ArqueroB.setAnimJugador1Tit("atajadaEmbolsa");
					else
						ArqueroB.setAnimJugador1Tit("atajadaMirror");

					setPasoPelota(TitularEquipoA.transform.position, ArqueroB.getLadoArco(patea));
				}
				else {
					
					TitularEquipoB.setAnimJugador1Tit("pegadaOK42");

					ArqueroA.direccionSalta(setPatadayArquero(false), false);

					if(patea == 1)
						ArqueroA.setAnimJugador1Tit("atajadaEmbolsa");
					else
						ArqueroA.setAnimJugador1Tit("atajadaMirror");

					setPasoPelota(TitularEquipoB.transform.position, ArqueroA.getLadoArco(patea));
					

					camara.setTravelling((TitularEquipoB.transform.position + TitularEquipoA.transform.position) / 2.0f, 
					(TitularEquipoB.transform.position + TitularEquipoA.transform.position) / 2.0f, true, 1.0f);
				}

				// Tiro is the only play that leaves this flag true, because the check after the
				// switch resets it for every other play.
				pelota.setIfGol(true);

			break;

			// Like Tiro, but the keeper gets the unflipped draw, so direccionSalta and getLadoArco
			// get the same value. This play sets no camera move.
			case "Atajada":
				if(eqAtacando == EquipoAoB.EquipoA.ToString()) {
					TitularEquipoA.setAnimJugador1Tit("pegadaOK42");

					ArqueroB.direccionSalta(setPatadayArquero(true), true);

					if(patea == 1)
						ArqueroB.setAnimJugador1Tit("atajadaEmbolsa");
					else
						ArqueroB.setAnimJugador1Tit("atajadaMirror");

					setPasoPelota(TitularEquipoA.transform.position, ArqueroB.getLadoArco(patea));
				}
				else {
					TitularEquipoB.setAnimJugador1Tit("pegadaOK42");
					ArqueroA.direccionSalta(setPatadayArquero(true), true);

					if(patea == 1)
						ArqueroA.setAnimJugador1Tit("atajadaEmbolsa");
					else
						ArqueroA.setAnimJugador1Tit("atajadaMirror");
					
					setPasoPelota(TitularEquipoB.transform.position, ArqueroA.getLadoArco(patea));
				}
			break;

			case "Foul":
				if(eqAtacando == EquipoAoB.EquipoA.ToString()) {
					TitularEquipoA.setAnimJugador1Tit("Foul");
					TitularEquipoB.setAnimJugador1Tit("Barrida1OK");

					camara.setTravelling((TitularEquipoA.transform.position + TitularEquipoB.transform.position) / 2.0f, 
					(TitularEquipoA.transform.position + TitularEquipoB.transform.position) / 2.0f, true, 1.0f);
				}
					
				else {
					TitularEquipoB.setAnimJugador1Tit("Foul");
					TitularEquipoA.setAnimJugador1Tit("Barrida1OK");

					camara.setTravelling((TitularEquipoB.transform.position + TitularEquipoA.transform.position) / 2.0f, 
					(TitularEquipoB.transform.position + TitularEquipoA.transform.position) / 2.0f, true, 1.0f);
				}
			break;

			// Every field player runs regardless of the attacking team, and the camera centres on
			// the two starters.
			case "Corre":
					TitularEquipoA.setAnimJugador1Tit("corre");
					TitularEquipoB.setAnimJugador1Tit("corre");

					SuplenteEquipoA.setAnimJugador1Tit("corre");
					SuplenteEquipoB.setAnimJugador1Tit("corre");

					camara.setTravelling((TitularEquipoB.transform.position + TitularEquipoA.transform.position) / 2.0f, 
					(TitularEquipoB.transform.position + TitularEquipoA.transform.position) / 2.0f, true, 1.0f);
			break;

			// Both starters go idle, with no camera move.
			case "FairPlay":
				TitularEquipoA.setAnimJugador1Tit("idle");
				TitularEquipoB.setAnimJugador1Tit("idle");
			break;

			case "Pisada":
				TitularEquipoA.setAnimJugador1Tit("idle");
				TitularEquipoB.setAnimJugador1Tit("idle");
			break;

			// Any unlisted play string behaves like "Gambeta".
			default:
				if(eqAtacando == EquipoAoB.EquipoA.ToString()) {
					TitularEquipoA.setAnimJugador1Tit("gambetear");
					TitularEquipoB.setAnimJugador1Tit("Barrida1OK");
					camara.setTravelling((TitularEquipoA.transform.position + TitularEquipoB.transform.position) / 2.0f, 
					(TitularEquipoA.transform.position + TitularEquipoB.transform.position) / 2.0f, true, 1.0f);
				}
					
				else {
					TitularEquipoB.setAnimJugador1Tit("gambetear");
					TitularEquipoA.setAnimJugador1Tit("Barrida1OK");
					camara.setTravelling((TitularEquipoB.transform.position + TitularEquipoA.transform.position) / 2.0f, 
					(TitularEquipoB.transform.position + TitularEquipoA.transform.position) / 2.0f, true, 1.0f);
				}
			break;
			
		}

		// Clears the goal flag for every play except Tiro, including unknown ones.
		if(jugadaHecha != "Tiro")
			pelota.setIfGol(false);
	}

}
