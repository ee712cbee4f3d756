/*
 * Holds synchronisation data: a message counter that starts at zero and can be incremented or
 * overwritten, and an ordered list of message strings that callers append, read by index and
 * clear.
 */
using UnityEngine;

using System.Collections.Generic;

public class SincronizarDatos 
{
	
	private int                  mensajeNumero;        //-------------------------->trato de emparejar los mensajes MENSAJE Y TIPO
	
	private List<string>         sincroMensajes = new List<string>();
	
	
	
	public SincronizarDatos()
	{
		
	}



	public void setMensajeNumero()
	{
		mensajeNumero++;
	}
	
	public void setIgualarMensajeNumero(int i)
	{
		mensajeNumero = i;
	}
	
	public void setSincroMensajes(string st)
	{
		sincroMensajes.Add(st);
	}
	
	public void setClearSincroM()
	{
		sincroMensajes.Clear();
	}
	
	
	
	/// <summary>
	/// The index must be below getSincroMensajesCount(), or List indexing throws.
	/// </summary>
	public string getSincroMensajes(int i)
	{ 
		return sincroMensajes[i];
	}
	
	public int getSincroMensajesCount()
	{
		return sincroMensajes.Count;
	}
	
	public int getMensajeNumero()
	{
		return mensajeNumero;
	}
}
