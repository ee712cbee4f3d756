/*
 * Plays game sound effects through two AudioSources, gated by a sonidoOn flag that setSonidoOn
 * toggles. setSonidos maps event names to clips and skips a repeated name, while the setDispara
 * methods play fixed slots of the sonidos array.
 */
using UnityEngine;


public class SonidoOnOff : MonoBehaviour
{
	public AudioSource  audio;
	public AudioSource  audio2;
	
	public AudioClip[]  sonidos;
	public AudioClip    swipe;
	public AudioClip    stars;
	public AudioClip    separador;
	public AudioClip    silbato;
	public AudioClip    gol;
	public AudioClip    uhhh;
	public AudioClip    festejo;
	public AudioClip    gambeta;
	public AudioClip    enojo;
	public AudioClip    boton;

	/// <summary>
	/// Last name that passed the repeat check; it starts empty, so any non-empty first name plays.
	/// </summary>
	private string      sonido        = string.Empty;

	private bool        sonidoOn      = true;
	
	
	
	
	public void setSonidos(string st, bool miEq)
	{
		if(sonidoOn)
		{
			// A name equal to the previous one is skipped, except stars, swipe and boton; for
			// example Gol, Gol plays once, but Gol, Tiro, Gol plays three times.
			if(sonido != st || st == "stars" || st == "swipe" || st == "boton")
			{
				switch(st)
				{
					
				case "stars":
					// Only stars plays on audio2, which setSonidoOn does not stop.
					audio2.PlayOneShot(stars);
					break;
				case "boton":
					audio.PlayOneShot(boton);
					break;
					
				case "separador":
					audio.PlayOneShot(separador);
					break;
				case "swipe":
					audio.PlayOneShot(swipe);
					break;
					
				case "silbato":
					audio.PlayOneShot(silbato);
					break;
				case "Gol":
					audio.PlayOneShot(gol);
					break;
				case "Tiro":
					audio.PlayOneShot(gol);
					break;
				case "Foul":
					audio.PlayOneShot(enojo);
					break;
				case "Gambeta":
					audio.PlayOneShot(gambeta);
					break;
				case "Pase":
					audio.PlayOneShot(festejo);
					break;
					
				case "FairPlay":
					audio.PlayOneShot(festejo);
					break;
					
				case "Siga":
					audio.PlayOneShot(enojo);
					break;	
					
				case "Simula":
					audio.PlayOneShot(enojo);
					break;	

				case "Offside":
					audio.PlayOneShot(enojo);
					break;
				case "Mano":
					audio.PlayOneShot(enojo);
					break;
				
				case "Roja":
					audio.PlayOneShot(enojo);
					break;	
				case "Amarilla":
					audio.PlayOneShot(enojo);
					break;	
				
					
				case "Intercepta":
					audio.PlayOneShot(uhhh);
					break;
				case "Barrida":
					audio.PlayOneShot(uhhh);
					break;
				case "Atajada":
					audio.PlayOneShot(uhhh);
					break;
				}
				
				// Set even when no case matched, so an unknown name also resets the repeat check.
				sonido = st;
			}
		}
	}
	
	
	
	/// <summary>
	/// sonidos[1] and sonidos[2] play only when assigned, but the array still needs at least three
	/// slots or indexing throws.
	/// </summary>
	public void setDisparaSonidoSuma()
	{
		if(sonidoOn && sonidos[1] != null)
		{
			audio.PlayOneShot(sonidos[1]);
		}
	}
	
	
	public void setDisparaSonidoResta()
	{
		if(sonidoOn && sonidos[2] != null)
		{
			audio.PlayOneShot(sonidos[2]);
		}
	}
	
	
	public void setDisparaSonidoBoton()
	{
		if(sonidoOn)
		{
			audio.PlayOneShot(sonidos[0]);
		}
	}
	
	
	public void setSonidoOn(bool b)
	{
		sonidoOn = b;
		if(!sonidoOn)
		{
			audio.Stop();
		}
	}
}
