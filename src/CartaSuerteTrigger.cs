/*
 * Flies a team-coloured card sprite in from one of eight off-screen points to its resting place,
 * and out again. Start records the resting position and scale and builds the points.
 * setCartaEnabled(true) runs the fly-in; false schedules the fly-out after animationDelay, which a
 * click sets to 0.5 s and the fly-out resets to 0. The collider is turned on only when the fly-in
 * ends and off when the fly-out begins.
 */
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
		float x = transform.position.x;
		float y = transform.position.y;
		// Points lie 10 units past |y| and 20 units past |x|, on each side and at the four
		// corners. For example, a resting point of (3, -2) gives (3, 12), (23, -2) and (-23, -12).
		animInitialPosition.Add(new Vector3(x, Mathf.Abs(y) + 10f, transform.position.z));
		animInitialPosition.Add(new Vector3(x, -Mathf.Abs(y) - 10f, transform.position.z));
		animInitialPosition.Add(new Vector3(Mathf.Abs(x) + 20f, y, transform.position.z));
		animInitialPosition.Add(new Vector3(-Mathf.Abs(x) - 20f, y, transform.position.z));
		animInitialPosition.Add(new Vector3(Mathf.Abs(x) + 20f, Mathf.Abs(y) + 10f, transform.position.z));
		animInitialPosition.Add(new Vector3(Mathf.Abs(x) + 20f, -Mathf.Abs(y) - 10f, transform.position.z));
		animInitialPosition.Add(new Vector3(-Mathf.Abs(x) - 20f, Mathf.Abs(y) + 10f, transform.position.z));
		animInitialPosition.Add(new Vector3(-Mathf.Abs(x) - 20f, -Mathf.Abs(y) - 10f, transform.position.z));
		initialScale = transform.localScale;
		initialPosition = transform.position;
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
		// Start has not filled the list yet, so the card is just hidden and made unclickable.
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
			transform.GetComponent<Renderer>().enabled = false;
			transform.GetComponent<Collider>().enabled = false;
		}
	}

	private void OnMouseDown()
	{
		animationDelay = 0.5f;
	}

	/// <summary>
	/// Starts at double scale at a random point and moves back in 0.05 steps, about 21 frames. It
	/// then snaps to rest, enables clicks and spawns smoke 2 units below.
	/// </summary>
	private IEnumerator MoveInCartaSuerte()
	{
		float prog = 0f;
		transform.localScale = initialScale * 2f;
		Vector3 animSelectedPosition = animInitialPosition[Random.Range(0, animInitialPosition.Count)];
		transform.position = animSelectedPosition;
		Vector3 direction = animSelectedPosition - initialPosition;
		Vector3 scaleDirection = transform.localScale - initialScale;
		transform.GetComponent<Renderer>().enabled = true;
		while (prog <= 1f)
		{
			transform.position = initialPosition + direction * (1f - prog);
			transform.localScale = initialScale + scaleDirection * (1f - prog);
			prog += 0.05f;
			yield return null;
		}
		transform.position = initialPosition;
		transform.localScale = initialScale;
		transform.GetComponent<Collider>().enabled = true;
		Vector3 smokePosition = new Vector3(transform.position.x, transform.position.y - 2f, transform.position.z);
		Instantiate(cartaSuerteSmoke, smokePosition, Quaternion.identity);
	}

	private void DelayedAnimation()
	{
		StartCoroutine("MoveOutCartaSuerte");
	}

	/// <summary>
	/// The reverse of the fly-in, in 0.04 steps, about 26 frames. It ends at the target, restores
	/// the scale and hides the renderer.
	/// </summary>
	private IEnumerator MoveOutCartaSuerte()
	{
		animationDelay = 0f;
		float prog = 0f;
		Vector3 target = animInitialPosition[Random.Range(0, animInitialPosition.Count)];
		Vector3 targetScale = initialScale * 2f;
		transform.localScale = initialScale;
		Vector3 direction = initialPosition - target;
		Vector3 scaleDirection = initialScale - targetScale;
		transform.GetComponent<Collider>().enabled = false;
		while (prog <= 1f)
		{
			transform.position = target + direction * (1f - prog);
			transform.localScale = targetScale + scaleDirection * (1f - prog);
			prog += 0.04f;
			yield return null;
		}
		transform.position = target;
		transform.localScale = initialScale;
		transform.GetComponent<Renderer>().enabled = false;
	}
}
