/*
 * Scene-wide sound switch reached through the static instance: setSonidosOn stores the flag,
 * passes it to every SonidoOnOff in son and plays or stops the ambient AudioSource.
 */
using UnityEngine;



public class SonidoManager : MonoBehaviour
{
	public static  SonidoManager          instance;
	
	public SonidoOnOff[]      son;
	
	public AudioSource        audioAmbiente;
	
	

	public bool soundsActive   = true;
	
	
	public SonidoManager()
	{
		
	}


	private void Awake()
	{
		//Check if instance already exists
		if (instance != null)
		{
			Debug.LogError("SonidoManager already have an instance");
		}
		
		//Set instance to this
		instance = this;
	}
	
	

	public void setSonidosOn(bool b)
	{
		soundsActive = b;

		foreach(var a in son)
		{
			a.setSonidoOn(b);
		}
		
		if(b)
		{
			audioAmbiente.Play();
		}
		else
		{
			audioAmbiente.Stop();
		}
	}
}
