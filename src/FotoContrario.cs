/*
 * Downloads opponent pictures one at a time. setearFoto queues a team with an address, and Update
 * starts a coroutine when the queue is not empty and no download is running. The coroutine loads
 * the image into a texture and hands it, with its team, to BarraManager.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class FotoContrario : MonoBehaviour {

	private Texture2D				foto; 
	
	private List<string>			idOponente = new List<string> ();
	
	private List<string>			equipo = new List<string> ();
	
	private bool					tengoFoto = true;

	private string url1 = string.Empty;
	
	private string url2 = string.Empty;

	void Update ()
	{
		if(equipo.Count > 0 && tengoFoto)
		{UnityEngine.Debug.Log("SETEO FOTO EQUIPO..."+ equipo);
			
			tengoFoto = false;
			// The first argument is the team and the second the address, matching setFotoConID(eq,
			// _url), so the idF given to setearFoto is what gets fetched.
			StartCoroutine(setFotoConID(equipo[0],idOponente[0]));
		}
	}
	
	
	public void setearFoto(string idF, string eq)
	{
		equipo.Add(eq);
		idOponente.Add(idF);

	    if (string.IsNullOrEmpty(url1)) {
	        url1 = idF + "  " + eq;
	    }
	    else
	    {
	        url2 = idF + "  " + eq;
	    }
			
	}
	
	
	void OnGUI() {
    }
	
	
	private IEnumerator setFotoConID(string eq, string _url)
	{
		equipo.RemoveAt(0);
		idOponente.RemoveAt(0);
		
		WWW url = new WWW(_url);
		
		foto = new Texture2D(128, 128, TextureFormat.DXT1, false);
		
		
		yield return url;
		
		Debug.Log(url);
		
		url.LoadImageIntoTexture(foto);
		url.Dispose();
		
		BarraManager.instance.setFoto(foto, eq);
		
		// The flag is set again only after setFoto, so the next queued picture can start no
		// earlier than the following frame.
		tengoFoto = true;
	}
}
