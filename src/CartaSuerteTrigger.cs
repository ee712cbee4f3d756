using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class CartaSuerteTrigger : MonoBehaviour
{
	public tk2dSprite sprite;

	public GameObject cartaSuerteSmoke;

	private Vector3 initialScale;

	private Vector3 initialPosition;

	private float animationDelay;

	private float offsetX = 0.25f;

	private float offsetY = 0.2f;

	private List<Vector3> animInitialPosition = new List<Vector3>();

	private void Awake()
	{
	}

	private void Start()
	{
		animationDelay = 0f;
		float x = base.transform.position.x;
		float y = base.transform.position.y;
		animInitialPosition.Add(new Vector3(x, ((!(y < 0f)) ? y : (y * -1f)) + 10f, base.transform.position.z));
		animInitialPosition.Add(new Vector3(x, ((!(y > 0f)) ? y : (y * -1f)) - 10f, base.transform.position.z));
		animInitialPosition.Add(new Vector3(((!(x < 0f)) ? x : (x * -1f)) + 20f, y, base.transform.position.z));
		animInitialPosition.Add(new Vector3(((!(x > 0f)) ? x : (x * -1f)) - 20f, y, base.transform.position.z));
		animInitialPosition.Add(new Vector3(((!(x < 0f)) ? x : (x * -1f)) + 20f, ((!(y < 0f)) ? y : (y * -1f)) + 10f, base.transform.position.z));
		animInitialPosition.Add(new Vector3(((!(x < 0f)) ? x : (x * -1f)) + 20f, ((!(y > 0f)) ? y : (y * -1f)) - 10f, base.transform.position.z));
		animInitialPosition.Add(new Vector3(((!(x > 0f)) ? x : (x * -1f)) - 20f, ((!(y < 0f)) ? y : (y * -1f)) + 10f, base.transform.position.z));
		animInitialPosition.Add(new Vector3(((!(x > 0f)) ? x : (x * -1f)) - 20f, ((!(y > 0f)) ? y : (y * -1f)) - 10f, base.transform.position.z));
		initialScale = base.transform.localScale;
		initialPosition = base.transform.position;
	}

	public void setEquipo(string eq)
	{
		if (eq == EquipoAoB.EquipoA.ToString())
		{
			sprite.SetSprite("suerte_eqA");
		}
		else
		{
			sprite.SetSprite("suerte_eqB");
		}
	}

	public void setCartaEnabled(bool b)
	{
		if (animInitialPosition.Count > 0)
		{
			if (b)
			{
				StartCoroutine("MoveInCartaSuerte");
			}
			else
			{
				Invoke("DelayedAnimation", animationDelay);
			}
		}
		else
		{
			base.transform.GetComponent<Renderer>().enabled = false;
			base.transform.GetComponent<Collider>().enabled = false;
		}
	}

	private void OnMouseDown()
	{
		animationDelay = 0.5f;
	}

	private IEnumerator MoveInCartaSuerte()
	{
		float prog = 0f;
		base.transform.localScale = initialScale * 2f;
		Vector3 animSelectedPosition = animInitialPosition[Random.Range(0, animInitialPosition.Count)];
		base.transform.position = animSelectedPosition;
		Vector3 direction = animSelectedPosition - initialPosition;
		Vector3 scaleDirection = base.transform.localScale - initialScale;
		base.transform.GetComponent<Renderer>().enabled = true;
		while (prog <= 1f)
		{
			base.transform.position = initialPosition + direction * (1f - prog);
			base.transform.localScale = initialScale + scaleDirection * (1f - prog);
			prog += 0.05f;
			yield return null;
		}
		base.transform.position = initialPosition;
		base.transform.localScale = initialScale;
		base.transform.GetComponent<Collider>().enabled = true;
		Vector3 smokePosition = new Vector3(base.transform.position.x, base.transform.position.y - 2f, base.transform.position.z);
		Object.Instantiate(cartaSuerteSmoke, smokePosition, Quaternion.identity);
	}

	private void DelayedAnimation()
	{
		StartCoroutine("MoveOutCartaSuerte");
	}

	private IEnumerator MoveOutCartaSuerte()
	{
		animationDelay = 0f;
		float prog = 0f;
		Vector3 target = animInitialPosition[Random.Range(0, animInitialPosition.Count)];
		Vector3 targetScale = initialScale * 2f;
		base.transform.localScale = initialScale;
		Vector3 direction = initialPosition - target;
		Vector3 scaleDirection = initialScale - targetScale;
		base.transform.GetComponent<Collider>().enabled = false;
		while (prog <= 1f)
		{
			base.transform.position = target + direction * (1f - prog);
			base.transform.localScale = targetScale + scaleDirection * (1f - prog);
			prog += 0.04f;
			yield return null;
		}
		base.transform.position = target;
		base.transform.localScale = initialScale;
		base.transform.GetComponent<Renderer>().enabled = false;
	}
}
