/*
 * Shows a banner for a called play. A play key picks a sprite frame and a localised text. The text
 * slides in from the left, shakes, then slides out to the right, while Update grows the object's
 * scale from zero. The most recent Awake stores itself in the static instance. Calls to
 * setResultadoGlow are gated by a 5-second cooldown.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.UI;

public class ResultadoGlow : MonoBehaviour
{
	public static ResultadoGlow instance;
	public ParticulasManager pm;
	bool shakeIt=false;
	bool creciendo=false;
	float timer;
	public tk2dSprite sprite;
	public Transform pivote;
	Vector2 gol;
	Vector2 foul;
	Vector2 penal;
	Vector2 offside;
	Vector2 siga;
	Vector2 mano;
	Vector2 fairplay;
	Vector2 uh;
	Vector2 offst;
	Vector3 scaleGde;
	Vector3 posOrig;
	Vector3 posRandom;
	MeshDeformerTallera textMesh;
	public GameObject TextDeformerPrefab;
	public Text resultText;

	public AnimationCurve NewAnimationCurve;

	private string jugada=string.Empty;
	/// <summary>
	/// The countdown starts at 5, so calls in the first 5 seconds are ignored, and each accepted
	/// call blocks the next ones for another 5 seconds.
	/// </summary>
	float doubleCalledHackTime=5f;
	float DoubleCalledHackTimeTotal=5f;
	void Awake()
	{
		if(instance!=null)
		{
			Debug.LogError("ResultadoGlow already have an instance");
		}
		instance = this;
		posOrig=transform.localPosition;
		scaleGde=transform.localScale;
		// Offsets are multiples of a third, giving cells on a 3×3 grid.
		offst=new Vector2(0.333f,0.333f);
		posRandom=new Vector3(0,0,0);
		gol=new Vector2(0,0);
		foul=new Vector3(0,offst.y);
		penal=new Vector2(offst.x*2,offst.y);
		offside=new Vector2(offst.x*2,offst.y*2);
		siga=new Vector2(0,offst.y*2);
		mano=new Vector2(offst.x,offst.y*2);
		fairplay=new Vector2(offst.x,offst.y);
		uh=new Vector2(offst.x,0);
		textMesh=GetComponentInChildren<MeshDeformerTallera>();
	}

	public void Hide(bool isHidden)
	{		
		gameObject.SetActive(!isHidden);
	}

	void Update()
	{
		doubleCalledHackTime-=Time.deltaTime;
		if(GetComponent<Renderer>().enabled)
		{
			if(creciendo)
			{
				if(transform.localScale!=scaleGde)
				{
					// The factor 4 reaches full size 0.25 s after setVisible. Lerp clamps t at 1,
					// so the scale ends exactly at scaleGde and the else branch then clears
					// creciendo.
					transform.localScale=Vector3.Lerp(Vector3.zero,scaleGde,(Time.time-timer)*4);
				}
				else
				{
					creciendo=false;
				}
			}
		}
	}

	public void setResultadoGlow(string st)
	{
		if(doubleCalledHackTime>0)
		{
			return;
		}
		doubleCalledHackTime=DoubleCalledHackTimeTotal;
		shakeIt=false;
		jugada=st;
		switch(jugada)
		{
		case "Tiro":
			shakeIt=true;
			sprite.SetSprite("gol");
			break;
		case "Atajada":
			sprite.SetSprite("uh");
			break;
		case "Foul":
			sprite.SetSprite("foul");
			break;
		case "Penal":
			sprite.SetSprite("penal");
			break;
		case "Siga":
			sprite.SetSprite("sigasiga");
			break;
		case "Offside":
			sprite.SetSprite("offside");
			break;
		case "Mano":
			sprite.SetSprite("mano");
			break;
		case "FairPlay":
			sprite.SetSprite("fairplay");
			break;
		// An unknown key clears jugada. The lookup key is then just "ResultadoGlow_", the glow is
		// hidden and no animation starts.
		default:
			jugada=string.Empty;
			break;
		}

		resultText.text=WidowLang.GetText("ResultadoGlow_"+jugada);

		setVisible(jugada!=string.Empty);

		if(jugada!=string.Empty)
		{
			StartCoroutine("DifferentAnim");
		}
	}

	/// <summary>
	/// Each phase advances prog by deltaTime×4, about 0.25 s: a curved slide from two widths left
	/// of the screen to the centre, 2 s of ±2-pixel jitter, then a slide off to the right. shakeIt
	/// is forced true, so every play jitters.
	/// </summary>
	IEnumerator DifferentAnim()
	{
		shakeIt=true;
		float prog=0.0f;
		while(prog<1.0f)
		{
			resultText.transform.position=new Vector3(Mathf.Lerp(-resultText.rectTransform.rect.width*2,Screen.width/2,NewAnimationCurve.Evaluate(prog)),Screen.height/2);
			prog+=Time.deltaTime*4.0f;
			yield return null;
		}

		float timer=0.0f;
		while(timer<2.0f)
		{
			if(shakeIt)
			{
				Vector3 randPos=new Vector3(UnityEngine.Random.Range(-2.0f,+2.0f)+Screen.width/2,UnityEngine.Random.Range(-2.0f,+2.0f)+Screen.height/2);
				resultText.transform.position=randPos;
			}
			timer+=Time.deltaTime;
			yield return null;
		}

		prog=0.0f;
		while(prog<1.0f)
		{
			resultText.transform.position=new Vector3(Mathf.Lerp(Screen.width/2,Screen.width+resultText.rectTransform.rect.width*2,prog),Screen.height/2);
			prog+=Time.deltaTime*4.0f;
			yield return null;
		}
		yield return null;
	}

	/// <summary>
	/// Swings the pivot from 95° down to 0° with ease-out cubic over about 0.5 s, jitters the local
	/// position ±0.1 for 2 s, then swings on to -95°.
	/// </summary>
	IEnumerator CompassAnim()
	{
		float prog=0.0f;
		while(prog<1.0f)
		{
			float rot=95.0f-(95.0f*MMath.Easing.easeOutCubic(0,1.0f,prog));
			pivote.transform.rotation=Quaternion.AngleAxis(rot,Vector3.forward);
			prog+=Time.deltaTime*2.0f;
			yield return null;
		}

		float timer=0.0f;
		while(timer<2.0f)
		{
			if(shakeIt)
			{
				posRandom.x=posOrig.x+UnityEngine.Random.Range(-0.1f,0.1f);
				posRandom.y=posOrig.y+UnityEngine.Random.Range(-0.1f,0.1f);
				posRandom.z=posOrig.z;
				transform.localPosition=posRandom;
			}
			timer+=Time.deltaTime;
			yield return null;
		}

		prog=0.0f;
		while(prog<1.0f)
		{
			float rot=0.0f-(95.0f*MMath.Easing.easeOutCubic(0,1.0f,prog));
			pivote.transform.rotation=Quaternion.AngleAxis(rot,Vector3.forward);
			prog+=Time.deltaTime*2.0f;
			yield return null;
		}
		yield return null;
	}

	public string getJugadaGlow()
	{
		return jugada;
	}
	public void setColorParticula(string eq)
	{
		pm.setColorParticula(eq);
	}

	public bool getIfVisible()
	{
		return GetComponent<Renderer>().enabled;
	}

	/// <summary>
	/// The renderer is switched off in both cases. Showing it restarts the grow from scale zero and
	/// stamps the start time used by Update.
	/// </summary>
	public void setVisible(bool b)
	{
		creciendo=b;
		GetComponent<Renderer>().enabled=false;
		if(b)
		{
			transform.localScale=Vector3.zero;
			timer=Time.time;
		}
		pm.setDisparaParticulas(b);
	}
}
