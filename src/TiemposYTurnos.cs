/*
 * Tracks match timing and turn order: player ids in a sorted list, a turn index into it that wraps
 * around, a fase counter, and tercio and tiempo counters. Ids must be added before the getters
 * index them, and sorting afterwards changes which id each turno points to.
 */
using UnityEngine;

using System.Collections.Generic;

[System.Serializable]
public class TiemposYTurnos 
{
	private List<string> ordenJugadores = new List<string>();
	
	private int turno;
	
	private int turnoInicial;
	
	private int tercio = 1;
	
	private int tiempo = 1;
	
	private int fase;

	
	public TiemposYTurnos()
	{
		
	}
	
	
	public void setAgregarJugadoresAOrden(string id)
	{
		ordenJugadores.Add(id);
	}
	
	
	public void setOrdenarJugadores()
	{
		// Sorts with the default string comparer, so turno indexes refer to this sorted order.
		ordenJugadores.Sort();
	}
	
	
	public void setSumaFase(int suma)
	{
		fase += suma;
	}
	
	public void setResetFaseAUno()
	{
		fase = 1;
	}
	
	public void setForzarAFase(int numeroFase)
	{
		fase = numeroFase;
	}



	public void setNuevoTercioyTiempo()
	{
		// tercio cycles from 1 to 3; wrapping from 3 back to 1 advances tiempo, so tercio 3,
		// tiempo 1 becomes tercio 1, tiempo 2.
		if(tercio < 3)
		{
			tercio ++;
		}
		else
		{
			tercio = 1;
			tiempo ++;
		}
	}
	
	
	public void setTurnoInicial(int i)
	{
		turno        = i;
		turnoInicial = i;
	}
	
	
	public void setProximoTurno()
	{
        Debug.Log("set proximo turno");
		// Wraps after the last index: with three ids, turno 2 goes back to 0.
		if(turno < (ordenJugadores.Count -1))
		{
			turno ++;
		}
		else
		{
			turno = 0;
		}
    }
	
	
	public string getIDdefiende()
	{
		// Returns index 1 unless turno is the last index, then index 0; with two ids the defender
		// is the other player.
		int a = 0;
		if(turno < (ordenJugadores.Count -1))
		{
			a++;
		}
		else
		{
			a = 0;
		}
		
		return ordenJugadores [a];
	}
	
	public int getTurnoInicial()
	{
		return turnoInicial;
	}
	
	public int getOrdenJugadoresCount()
	{
		return ordenJugadores.Count;
	}

	public string getIDTurnoAtaca()
	{
		if(ordenJugadores == null) {
            Debug.Log("Debug WARP: ORDEN JUGADORES ES NULL");
            return string.Empty;
        }
		if(ordenJugadores.Count <=turno)
        {
            Debug.Log(ordenJugadores.Count + "  "+ turno);
        }
		return ordenJugadores [turno];
	}

	public bool IsJugadorAttacking(JugadorBase jb){
		return getIDTurnoAtaca() == jb.getIdPlyr();
	}

	public bool IsJugadorDefending(JugadorBase jb){
		return getIDdefiende() == jb.getIdPlyr();
	}
	
	public string getIDOrdenado(int i)
	{
		return ordenJugadores[i];
	}
	
	public int getTercio()
	{
		return tercio;
	}
	
	public int getTiempo()
	{
		return tiempo;
	}
	
	public int getTurno()
	{
		return turno;
	}

	public int getFase()
	{
		return fase;
	}
}
