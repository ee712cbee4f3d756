/*
 * Holds room session state in static fields shared by every caller, and forwards start, exit, send
 * and connection checks to RoomWrap. Update polls RoomWrap.UpdateConection every frame, but only
 * while users is non-empty. StartRoom sets estartear and empties users and message before
 * starting. salirDelRoom acts only while estartear is set, so it pairs with a prior StartRoom.
 */
using UnityEngine;
using System.Collections.Generic;

public class RoomMenu : MonoBehaviour {



	public static string lobbies = "loading...";
	public static bool connected = false;
	public static List<string> users = new List<string>();
	public static string msgToSend = "Write something";
	public static string _estadoSincro = "conectado";
	/// <summary>
	/// The setter logs each new state, so both setEstadoSincro and direct assignment produce a log
	/// line.
	/// </summary>
	public static string estadoSincro {
		get{return _estadoSincro;}
		set{_estadoSincro = value;Debug.Log("ESTADO: "+ value);}
	}
	public static string connectResult = string.Empty;
	public static bool estartear = false;
	public static List<string> message = new List<string>();
	
	
	void Awake () {
	}

	void Start () {
	}

	void Update () {
		
		if(users.Count>0){
		RoomWrap.UpdateConection();
		}
		
	}

	public void StartRoom(string idPlayer)
	{
		

		if (!connected)
		{
			estartear = true;
			if(users.Count>0)
			{users.Clear();}
			if(message.Count>0)
			{message.Clear();}
			RoomWrap.startGame(idPlayer);
		}
		
	}
	public static string getEstadoSincro()
	{

		return estadoSincro;
	}
	public static void setEstadoSincro(string state)
	{
		estadoSincro = state;
	}
	public static int getUserCount()
	{
		return users.Count;
	}
	
	public static int getSiEstoyConectado()
	{
		return RoomWrap.chequeoConeccion();	
	}

	
	public static void salirDelRoom()
	{
		if (estartear)
		{
			connected = false;
			estartear = false;
			RoomWrap.endGame();
		}
	}

	
	public static void sendMsj(string msj)
	{
		RoomWrap.sendMesage(msj);
	}
	/// <summary>
	/// Throws ArgumentOutOfRangeException when i is outside 0 to message.Count minus 1.
	/// </summary>
	public static string recibirMsj(int i)
	{
		return message[i];
		
	}
	public static void borrarPrimerMensaje(string st)
	{
		message.RemoveAt(0);
	}
}
