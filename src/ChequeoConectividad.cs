/*
 * Keeps one shared instance that times a repeating check: setRecibiMensaje marks the link as
 * connected and restarts the timer, then Update waits tEspera seconds and sends
 * setChequearConeccion once to the components on the same GameObject. Separately,
 * checkInternetConnection tests reachability by opening a read stream to direccionChequeo and
 * returns false on any exception.
 */
using UnityEngine;
using System.Net;
using System.IO;

public class ChequeoConectividad : MonoBehaviour
{
	public static ChequeoConectividad	instance;
	
	private bool 						conectado;
	
	private float 						timer;
	
	private bool 						enviado = true;
	
	private int 						tEspera = 30;

	public static string				direccionChequeo = "http://www.google.com";

	private void Awake()
	{
		//Check if instance already exists
		if (instance != null)
		{
			Debug.LogError("ChequeoConectividad already have an instance");
		}
		
		//Set instance to this
		instance = this;
	}
	
	
	private void Update() 
	{
		// enviado limits this to one message per setRecibiMensaje call; for example, a call at 10
		// s with tEspera 30 sends the message on the first frame after 40 s.
		if(conectado && !enviado && Time.time > tEspera + timer)
		{
			enviado = true;
			SendMessage("setChequearConeccion");
		}
	}
	
	
	public void setRecibiMensaje()
	{
		timer 		  = Time.time;
		enviado 	  = false;
		conectado     = true;
	}
	
	
	public void setConectado(bool b)
	{
		conectado = b;
	}
	
	
	public void setTEspera(int t)
	{
		tEspera = t;
	}
	
	
	public static bool checkInternetConnection()
	{
		WebClient client    = null;
		Stream stream       = null;
		
		try 
		{
			client = new System.Net.WebClient();
			stream = client.OpenRead(direccionChequeo);
			
			return true;
		}
		catch(System.Exception) 
		{
			return false;
		}
		finally 
		{
			if (client != null) { client.Dispose(); }
			if (stream != null) { stream.Dispose(); }
		}
	}
}
