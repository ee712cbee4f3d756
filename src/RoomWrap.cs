using UnityEngine;
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.IO;
using System.Net.Sockets;
using System.Text;
using System.Threading;

// Enlace con el servidor de salas del juego online: entra a una sala con el id del jugador, manda y recibe los mensajes
// del partido en orden y lleva el estado de la conexion a RoomMenu (estadoSincro, users, message).
// Protocolo de lineas: JOIN id, MSG texto, LEAVE; el servidor contesta USERS ids, MSG texto, PAUSE id, BACK id, LEFT id.
public static class RoomWrap
{
	public static string servidor = "127.0.0.1:27015";
	public const int SEGUNDOS_RECONECTANDO = 60;

	private static TcpClient cliente;
	private static StreamWriter escritor;
	private static readonly ConcurrentQueue<string> recibidos = new ConcurrentQueue<string>();
	private static string miId = string.Empty;
	private static bool enSala;
	private static bool reconectando;
	private static bool rivalSeFue;
	private static float inicioReconexion;
	private static float proximoIntento;

	public static List<string> users
	{
		get { return RoomMenu.users; }
	}

	public static void startGame(string idPlayer)
	{
		miId = idPlayer;
		rivalSeFue = false;
		reconectando = false;
		if (entrarASala())
		{
			RoomMenu.connected = true;
			RoomMenu.setEstadoSincro("conectado");
		}
		else
		{
			RoomMenu.setEstadoSincro("desconectado");
		}
	}

	private static bool entrarASala()
	{
		try
		{
			string[] partes = servidor.Split(':');
			cliente = new TcpClient();
			if (!cliente.ConnectAsync(partes[0], int.Parse(partes[1])).Wait(2000))
			{
				throw new IOException("timeout");
			}
			NetworkStream stream = cliente.GetStream();
			escritor = new StreamWriter(stream, new UTF8Encoding(false)) { AutoFlush = true, NewLine = "\n" };
			StreamReader lector = new StreamReader(stream, Encoding.UTF8);
			escritor.WriteLine("JOIN " + miId);
			stream.ReadTimeout = 2000;
			aplicar(lector.ReadLine());
			stream.ReadTimeout = Timeout.Infinite;
			TcpClient propio = cliente;
			new Thread(() => leer(lector, propio)) { IsBackground = true }.Start();
			enSala = true;
			return true;
		}
		catch (Exception e)
		{
			Debug.Log("RoomWrap: sin servidor de salas en " + servidor + " (" + e.Message + ")");
			cerrar();
			return false;
		}
	}

	private static void leer(StreamReader lector, TcpClient propio)
	{
		try
		{
			string linea;
			while ((linea = lector.ReadLine()) != null)
			{
				recibidos.Enqueue(linea);
			}
		}
		catch (Exception)
		{
		}
		if (propio == cliente)
		{
			recibidos.Enqueue("CAIDA");
		}
	}

	private static void aplicar(string linea)
	{
		if (linea == null)
		{
			return;
		}
		int espacio = linea.IndexOf(' ');
		string tipo = espacio < 0 ? linea : linea.Substring(0, espacio);
		string resto = espacio < 0 ? string.Empty : linea.Substring(espacio + 1);
		switch (tipo)
		{
			case "USERS":
				RoomMenu.users.Clear();
				RoomMenu.users.AddRange(resto.Split(new[] { ',' }, StringSplitOptions.RemoveEmptyEntries));
				break;
			case "MSG":
				Debug.Log("RoomWrap recibe: " + resto);
				RoomMenu.message.Add(resto);
				break;
			case "PAUSE":
				RoomMenu.setEstadoSincro("pausado");
				break;
			case "BACK":
				RoomMenu.setEstadoSincro("conectado");
				break;
			case "LEFT":
				rivalSeFue = true;
				RoomMenu.setEstadoSincro("desconectado");
				break;
			case "CAIDA":
				cerrar();
				reconectando = true;
				inicioReconexion = Time.time;
				proximoIntento = Time.time + 1f;
				RoomMenu.setEstadoSincro("reconectando");
				break;
		}
	}

	//Cada frame: aplica lo recibido y, si se corto el enlace, intenta volver a la sala
	public static void UpdateConection()
	{
		string linea;
		while (recibidos.TryDequeue(out linea))
		{
			aplicar(linea);
		}
		if (reconectando && Time.time >= proximoIntento)
		{
			proximoIntento = Time.time + 1f;
			if (entrarASala())
			{
				reconectando = false;
				RoomMenu.setEstadoSincro("conectado");
			}
			else if (Time.time - inicioReconexion > SEGUNDOS_RECONECTANDO)
			{
				reconectando = false;
				RoomMenu.setEstadoSincro("desconectado");
			}
		}
	}

	public static void sendMesage(string msg)
	{
		if (!enSala)
		{
			return;
		}
		try
		{
			Debug.Log("RoomWrap envia: " + msg);
			escritor.WriteLine("MSG " + msg);
		}
		catch (Exception)
		{
			recibidos.Enqueue("CAIDA");
		}
	}

	public static void endGame()
	{
		if (enSala)
		{
			try
			{
				escritor.WriteLine("LEAVE");
			}
			catch (Exception)
			{
			}
		}
		cerrar();
		reconectando = false;
		RoomMenu.users.Clear();
	}

	private static void cerrar()
	{
		enSala = false;
		if (cliente != null)
		{
			cliente.Close();
		}
		cliente = null;
	}

	//0 sin enlace, 1 en sala con rival, 2 en sala esperando rival, 3 el rival se fue, 4 recuperando el enlace
	public static int chequeoConeccion()
	{
		if (reconectando)
		{
			return 4;
		}
		if (rivalSeFue)
		{
			return 3;
		}
		if (!enSala)
		{
			return 0;
		}
		return users.Count >= 2 ? 1 : 2;
	}

	//Segundos que se espera a que vuelva el enlace antes de dar el partido por cortado
	public static int getRecoveryAllowance()
	{
		return SEGUNDOS_RECONECTANDO;
	}
}
