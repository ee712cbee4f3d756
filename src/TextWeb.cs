/*
 * Exposes one assignable Texture field; Awake does nothing.
 */
using UnityEngine;

public class TextWeb : MonoBehaviour {
	public Texture t;
	void Awake () 
	{
	}
}
