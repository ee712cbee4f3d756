/*
 * Animates a sprite's scale while its renderer is visible, started by setScales; at the target it
 * either hides and resets a second later via setTerminado or, when loopeable, swaps endpoints to
 * repeat.
 */
using UnityEngine;

public class ScaleObjs : MonoBehaviour
{
	private Vector3 scaleTo;
	private Vector3 scaleFrom;
	private Vector3 scaleStart;
	Vector3 scaleHolder;
	float timerScale;
	bool resuelto;
	float velocidad=2.5f;
	bool loopeable=false;
	public tk2dSprite sprite;
	public ParticulasManager pm;
	void Awake()
	{
	}
	void Update()
	{
		if(GetComponent<Renderer>().enabled)
		{
			if(sprite.scale != scaleTo && !resuelto)
			{
				// Lerp clamps its factor to 1, so with velocidad 2.5 the target is reached 0.4
				// seconds after timerScale.
				sprite.scale=Vector3.Lerp(scaleFrom,scaleTo,(Time.time-timerScale)*velocidad);
			}
			else if(!resuelto)
			{
				resuelto=true;
				if(!loopeable)
				{
					Invoke("setTerminado",1);
				}
				else
				{
					timerScale = Time.time;
					scaleHolder=scaleTo;
					scaleTo=scaleFrom;
					scaleFrom=scaleHolder;
					resuelto=false;
				}
			}
		}
	}

	public void setScales(Vector3 sclFrm,Vector3 sclT)
	{
		// Ignored while already visible, so a running animation is not restarted.
		if(!GetComponent<Renderer>().enabled)
		{
			enabled=true;
			scaleFrom=sclFrm;
			scaleTo=sclT;
			scaleStart=scaleTo;
			sprite.scale=scaleFrom;
			resuelto=false;
			GetComponent<Renderer>().enabled=true;
			timerScale=Time.time;
			if(pm!=null)
			{
				pm.setDisparaParticulas(true);
			}
		}
	}

	public void setTerminado()
	{
		GetComponent<Renderer>().enabled=false;
		sprite.scale=scaleStart;
		resuelto=true;
		enabled=false;
	}

	public void setVelocidad(float v)
	{
		velocidad=v;
	}
	public void setLoopeable(bool b)
	{
		loopeable=b;
		scaleStart=sprite.scale;
	}
}
