/*
 * Holds one exchange of cards between an attacking side and a defending side and decides which
 * card wins. setReciboDeAtacante and setReciboDeDefensa record each side's normal card, special
 * card, strength and id. getResultado, run by getCartaGanadora and getIfGanaAtaque, compares the
 * attack total with the defence total or, when a normal card is missing, applies fixed
 * special-card rules. The winner's card and strength survive between hands in ultimaGanadora and
 * ultimaFuerzaGanadora, and setResetJugadas and ResetHand clear the per-hand fields.
 */
using UnityEngine;

[System.Serializable]
public class ResultadoCartas
{
	/// <summary>
	/// This is the default idJugada, restored by setResetJugadas and replaced by the attacker's id
	/// when the defence plays Offside or Foul.
	/// </summary>
	public const int PASE_O_GAMBETA = 3000;
	
	[SerializeField]
	private string    equipoAtaque      = string.Empty;

	[SerializeField]
	private int       fuerzaAtaque;

	[SerializeField]
	private int       fuerzaAtaqueEspecial;
	
	[SerializeField]
	private int       fuerzaAtaqueEspecial2;
	
	[SerializeField]
	private int       ultimaFuerzaGanadora;
	
	[SerializeField]
	public int        idAtaque;
	
	[SerializeField]
	private string    normalAtaque      = string.Empty;
	
	[SerializeField]
	private string    especialAtaque    = string.Empty;
	
	[SerializeField]
	private string    tipoCAtaque       = string.Empty;



	[SerializeField]
	private string    equipoDefensa     = string.Empty;


	[SerializeField]
	private int       fuerzaDefensa;

	[SerializeField]
	private int       fuerzaDefensaEspecial;

	[SerializeField]
	public int        idDefensa;

	[SerializeField]
	private string    normalDefensa     = string.Empty;
	
	[SerializeField]
	private string    especialDefensa   = string.Empty;
	
	[SerializeField]
	private string    tipoCDefensa      = string.Empty;
	
	[SerializeField]
	private string    ganadora          = string.Empty;
    
    [SerializeField]
	private string    ganadoraForGlow   = string.Empty;
	
	[SerializeField]
	private string    ultimaGanadora    = string.Empty;
	
	
	[SerializeField]
	private int       idGanadora;
	
	[SerializeField]
	private int       idJugada          = PASE_O_GAMBETA;
	
	[SerializeField]
	private bool      ganaAtaque        = true;
	
	[SerializeField]
	private bool      amague;
	

	
	
	public void setReciboDeAtacante(string carta, int frza, string tipoC, int id, string eqAtaca)
	{
		idAtaque      = id;
		tipoCAtaque   = tipoC;
		equipoAtaque  = eqAtaca;
		
		if(carta == FormasJugadas.Tapada.ToString())
		{
			setTapadaAtacante();
		}
		else if(tipoC == TipoCarta.isEspecial.ToString())
		{
			normalAtaque  = string.Empty;
			fuerzaAtaque  = 0;
			// Special strength adds up with += until a reset, so specials of 2 and 3 in one hand
			// give 5.
			fuerzaAtaqueEspecial += frza;
			especialAtaque = carta;
			
			// Amague is only flagged here; its effect comes later through chequeoAmague in
			// getResultado and in the zeroed getFuerzaEspecialAtaque results.
			if(especialAtaque == "Amague")
			{
				amague = true;
			}
			else 
				if(especialAtaque == FormasJugadas.DejaPasar.ToString())
			{
				// DejaPasar becomes a normal Pase whose special strength is the previous winner's
				// strength; if the last hand was won with 4, this attack totals 0 + 4 = 4.
				especialAtaque = string.Empty;
				normalAtaque   = FormasJugadas.Pase.ToString();
				fuerzaAtaqueEspecial = ultimaFuerzaGanadora;
			}
		}
		else
		{
			fuerzaAtaque = frza;
			normalAtaque = carta;
		}
		
		// This snapshot is taken before the defence can add Presion to fuerzaAtaqueEspecial.
		fuerzaAtaqueEspecial2 = fuerzaAtaqueEspecial;
	}
	
	
	
	/// <summary>
	/// A Tapada attack counts as a normal card of strength 1 and drops any special strength
	/// gathered so far.
	/// </summary>
	private void setTapadaAtacante()
	{
		normalAtaque     = "Tapada";
		especialAtaque   = string.Empty;
		tipoCAtaque      = "isNormal";
		fuerzaAtaque     = 1;
		fuerzaAtaqueEspecial = 0;
	}
	
	
	public string getEspecialAtaque()
	{
		return especialAtaque;
	}
	
	
	public string getEspecialDefensa()
	{
		return especialDefensa;
	}
	
	
	public string getNormalAtaque()
	{
		return normalAtaque;
	}
	
	public string getNormalDefensa()
	{
		return normalDefensa;
	}
	



	public void setReciboDeDefensa(string carta, int frza, string tipoC, int id, string eqDefiende)
	{
		// This reads idAtaque, so the attacker's card must be recorded before the defence's.
		if(carta == "Offside" || carta == "Foul")
		{
			idJugada = idAtaque;
		}
		
		idDefensa    = id;
		equipoDefensa= eqDefiende;
		tipoCDefensa = tipoC;
		
		if(carta == FormasJugadas.Tapada.ToString())
		{
			setTapadaDefensa();
		}
		else if(tipoC == TipoCarta.isEspecial.ToString())
		{
			// Presion raises the attack's special strength, and only when the attacker's normal
			// card is Pase or Tiro; otherwise it adds nothing, while any other special raises the
			// defence.
			if(carta == "Presion" || carta == "PresionP")
			{
				if(normalAtaque == "Pase" || normalAtaque == "Tiro")
				{
					fuerzaAtaqueEspecial += frza;
				}
			}
			else
			{
				fuerzaDefensaEspecial += frza;
			}
			
			normalDefensa = string.Empty;
			fuerzaDefensa = 0;
			especialDefensa = carta;
		}
		else 
		{
			// After a DesdeLinea special, the defence's next normal card is recorded as Atajada
			// whatever card was sent, though its strength is still frza.
			if(especialDefensa == FormasJugadas.DesdeLinea.ToString())
			{
				normalDefensa = FormasJugadas.Atajada.ToString();
			}
			else
			{
				normalDefensa = carta;
			}
			
			fuerzaDefensa = frza;
		}
	}
	
	
	
	/// <summary>
	/// A Tapada defence has strength 0, so in the comparison any attack total above the defence
	/// special strength wins.
	/// </summary>
	private void setTapadaDefensa()
	{
		normalDefensa   = "Tapada";
		tipoCDefensa    = "isNormal";
		especialDefensa = string.Empty;
		fuerzaDefensa   = 0;
		fuerzaDefensaEspecial = 0;
	}
	
	
	public int getIdGanadora()
	{
		return idGanadora;
	}
	
	public int getIdJugada()
	{
		return idJugada;
	}
	
	public string getEquipoGanador()
	{
		// getIfGanaAtaque reruns getResultado, so asking for the team also recomputes the result.
		if(getIfGanaAtaque())
		{
			return equipoAtaque;
		}
		
		return equipoDefensa;
	}

	public int getFuerzaAtaque()
	{
		return fuerzaAtaque + fuerzaAtaqueEspecial;
	}
	
	
	public int getFuerzaEspecialDefensa()
	{
		return fuerzaDefensaEspecial;
	}
	
	
	public int getFuerzaDefensa()
	{
		return fuerzaDefensa;
	}
	
	
	public int getFuerzaEspecialAtaque()
	{
		// With Amague both getters report 0, while getFuerzaAtaque still includes the special
		// strength.
		if(amague)
		{
			return 0;
		}
		return fuerzaAtaqueEspecial;
	}
	
	public int getFuerzaEspecialAtaque2()
	{
		if(amague)
		{
			return 0;
		}
		return fuerzaAtaqueEspecial2;
	}
	
	
	public void getResultado()
	{
		//ANTES QUE NADA CHECKEA AMAGUE
		if(amague)
		{
			chequeoAmague();
		}
		
		// With attack 3 + 2 = 5 against defence 4 + 0 = 4, the attack's normal card wins. If the
		// totals tie and the attack card is none of Pase, Gambeta or Tiro, such as Tapada, no
		// branch sets the winner, and the earlier values stay.
		if(normalAtaque != string.Empty)
		{
			//CHEQUEO LA PARTICIPACION DE DEFENSA
			if(normalDefensa == string.Empty)
			{
				// The defence sent only a special, so that special is the winning card; only Foul
				// and FairPlay give the win to the attacker.
				ganadora = especialDefensa;
				
				if(especialDefensa == FormasJugadas.Foul.ToString() || especialDefensa == FormasJugadas.FairPlay.ToString())
				{
					ganaAtaque = true;
					idGanadora = idAtaque;
				}
				else
				{
					idGanadora = idDefensa;
					ganaAtaque = false;
				}
			}
			else if(fuerzaAtaque + fuerzaAtaqueEspecial > fuerzaDefensa + fuerzaDefensaEspecial)
			{
				ganadora    = normalAtaque;
				idGanadora  = idAtaque;
				ganaAtaque  = true;
			}
			else if(fuerzaAtaque + fuerzaAtaqueEspecial < fuerzaDefensa + fuerzaDefensaEspecial)
			{
				ganadora    = normalDefensa;
				idGanadora  = idDefensa;
				ganaAtaque  = false;
			}
			else if(fuerzaAtaque + fuerzaAtaqueEspecial == fuerzaDefensa + fuerzaDefensaEspecial)
			{
				//EMPATE
				switch(normalAtaque)
				{
				case "Pase":
					ganadora   = "Intercepta";
					idGanadora = idDefensa;
					ganaAtaque = false;
					break;
				case "Gambeta":
					ganadora   = "Foul";
					idGanadora = idAtaque;
					ganaAtaque = true;
					break;
				case "Tiro":
					ganadora   = "Suerte";
					idGanadora = idDefensa;
					ganaAtaque = false;
					break;
				}
			}
		}
		else if(normalAtaque == string.Empty)
		{
			//SI EL ATACANTE NO MANDO UNA NORMAL
			if(normalDefensa == string.Empty)
			{
				//SI NINGUNO MANDO CARTA NORMAL
				if(especialDefensa == FormasJugadas.FairPlay.ToString())
				{
					Debug.Log("GANO FAIR PLAYYYYYYYYYYYYY");
					//ATACANTE GANA
					ganadora   = especialDefensa;
					idGanadora = idAtaque;
					ganaAtaque = true;
				}
				else if(especialAtaque == FormasJugadas.FoulRapido.ToString() || especialAtaque == FormasJugadas.Siga.ToString()
				        || (especialAtaque == FormasJugadas.Mano.ToString()    && especialDefensa != FormasJugadas.Siga.ToString())
				        || (especialAtaque == FormasJugadas.Simula.ToString()  && especialDefensa != FormasJugadas.Siga.ToString()))
				{
					//ATACANTE GANA
					ganadora = especialAtaque;
					idGanadora = idAtaque;
					ganaAtaque = true;
				}
				else if(especialAtaque == FormasJugadas.Simula.ToString() && especialDefensa == FormasJugadas.Siga.ToString())
				{
					//DEFENSOR MARCA FOUL AL ATACANTE, PERO SE QUITAN AMBAS CARTAS, ASI QUE GANA ATAQUE (y todo lo demás se queda igual)
					ganaAtaque    = true;
					ganadora      = especialDefensa + "xSimula";
					idGanadora    = idAtaque;
				}
				else
				{
					//DEFENSOR MARCA FOUL AL ATACANTE
					ganaAtaque = false;
					ganadora   = especialDefensa;
					idGanadora = idDefensa;
				}
			}
			else
			{
				// The attacker sent only a special and the defence a normal card, so the
				// attacker's special wins.
				ganadora   = especialAtaque;
				idGanadora = idAtaque;
				ganaAtaque = true;
			}
		}
		
		// Only the normal strength is kept; an attack of 3 + 2 that wins stores 3.
		if(ganaAtaque)
		{
			ultimaFuerzaGanadora = fuerzaAtaque;
		}
		else
		{
			ultimaFuerzaGanadora = fuerzaDefensa;
		}
		
		ultimaGanadora = ganadora;
	}
	
	
	
	/// <summary>
	/// When the attacker played Amague, the defence cards this table lists for the attack are
	/// replaced by a Tapada of strength 0. The final branch covers attacks with no normal card and
	/// no PaseProf: any defence normal card, or any special other than SuperDef, is cancelled.
	/// </summary>
	private void chequeoAmague()
	{
		if(normalAtaque != string.Empty)
		{
			if(normalAtaque == "Pase")
			{
				if(normalDefensa == "Barrida" || normalDefensa == "Atajada")
				{
					setTapadaDefensa();
				}
				else if(normalDefensa == string.Empty)
				{
					if(especialDefensa == "Foul" || especialDefensa == "DesdeLinea")
					{
						setTapadaDefensa();
					}
				}
			}
			else if(normalAtaque == "Gambeta")
			{
				if(normalDefensa == "Intercepta" || normalDefensa == "Atajada")
				{
					setTapadaDefensa();
				}
				else if(normalDefensa == string.Empty)
				{
					if(especialDefensa == "Offside" || especialDefensa == "DesdeLinea")
					{
						setTapadaDefensa();
					}
				}
			}
			else if(normalAtaque == "Tiro")
			{
				if(normalDefensa == "Intercepta" || normalDefensa == "Barrida")
				{
					setTapadaDefensa();
				}
				else if(normalDefensa == string.Empty)
				{
					if(especialDefensa == "Offside" || especialDefensa == "Foul")
					{
						setTapadaDefensa();
					}
				}
			}
			else if(normalAtaque == "Tapada")
			{
				if(normalDefensa == "Atajada")
				{
					setTapadaDefensa();
				}
				else if(normalDefensa == string.Empty)
				{
					if(especialDefensa == "Offside" || especialDefensa == "Foul" || especialDefensa == "DesdeLinea")
					{
						setTapadaDefensa();
					}
				}
			}
		}
		else if(especialAtaque == "PaseProf")
		{
			if(normalDefensa == string.Empty)
			{
				if(especialDefensa == "Foul" || especialDefensa == "DesdeLinea")
				{
					setTapadaDefensa();
				}
			}
			else
			{
				setTapadaDefensa();
			}
		}
		else
		{
			if(normalDefensa == string.Empty)
			{
				if(especialDefensa != "SuperDef")
				{
					setTapadaDefensa();
				}
			}
			else 
			{
				setTapadaDefensa();
			}
		}
	}
	
	
	public string getUltimaGanadora()
	{
		return ultimaGanadora;
	}
	
	public int getUltimaFuerzaGanadora()
	{
		return ultimaFuerzaGanadora;
	}
	
	public string getCartaGanadora()
	{
        //func SUPER IMPORTANTE
		getResultado();
		return ganadora;
	}



	public string getGanadoraForGlow()
	{
		return ganadoraForGlow;
	}

	public void ResetGanadoraForGlow()
	{
		ganadora = string.Empty;
		ganadoraForGlow = string.Empty;
	}


	/// <summary>
	/// This returns the stored flag without recomputing, so it reflects the last getResultado or
	/// the true set by a reset.
	/// </summary>
	public bool GetIfAttackerIsWinner()
	{
		return ganaAtaque;
	}
	
	public bool getIfGanaAtaque()
	{
		getResultado();
		return ganaAtaque;
	}
	
	
	
	public void setResetUltimaGanadora()
	{
		ultimaFuerzaGanadora = 0;
		ultimaGanadora       = string.Empty;
	}
	
	
	
	/// <summary>
	/// Unlike ResetHand, this also clears the teams, ganaAtaque, amague and idJugada. Neither one
	/// touches the ids or the last winner, which setResetUltimaGanadora clears.
	/// </summary>
	public void setResetJugadas()
	{
		equipoAtaque = string.Empty;
		equipoDefensa= string.Empty;
		
		ganaAtaque   = true;
		amague = false;

		fuerzaAtaque = 0;
		fuerzaAtaqueEspecial = 0;
		fuerzaAtaqueEspecial2 = 0;

		normalAtaque     = string.Empty;
		especialAtaque   = string.Empty;
		tipoCAtaque      = string.Empty;
		
		idJugada     = PASE_O_GAMBETA;
		
		fuerzaDefensa = 0;
		fuerzaDefensaEspecial = 0;
		normalDefensa   = string.Empty;
		especialDefensa = string.Empty;
		tipoCDefensa    = string.Empty;

		
		// The winning card stays readable through getGanadoraForGlow after ganadora is cleared,
		// until ResetGanadoraForGlow runs.
		ganadoraForGlow = ganadora;
		ganadora = string.Empty;
	}



	public void ResetHand()
	{
        fuerzaAtaque = 0;
		fuerzaAtaqueEspecial = 0;
		fuerzaAtaqueEspecial2 = 0;
	    normalAtaque     = string.Empty;
		especialAtaque   = string.Empty;
		tipoCAtaque      = string.Empty;
		fuerzaDefensa = 0;
		fuerzaDefensaEspecial = 0;
		normalDefensa   = string.Empty;
		especialDefensa = string.Empty;
		tipoCDefensa    = string.Empty;
		ganadoraForGlow = ganadora;
		ganadora = string.Empty;
    }

}
