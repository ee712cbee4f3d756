/*
 * Shows a card image with a text caption. It slides the card up into place, then hands the card
 * off to one of two CardMover objects. Start sizes the card from the screen and gives the same
 * scale to both movers. SetCartaName should be called before SetSelected, because SetSelected
 * sends on the stored sprite name and text.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.UI;

public class CutsceneRetrucaCard : MonoBehaviour
{
	private const float PreferedWidth = 1024, PreferedHeight = 640;
	public float T;
    public Image Imagen;
	public Animator Anim;
    public float TimeShowing = 5.0f;
    public bool showing;
    public tk2dSprite Tk2DSprite;
    public Text texto;

    string LastName;
    string LastText;

    public CardMover FirstRetrucaCard;
    public CardMover SecondRetrucaCard;

    void Start()
	{
		Imagen = GetComponent<Image>();
		Anim = GetComponent<Animator>();
		
		//Hago el resize
		float w = Screen.width, h = Screen.height;
		//que estire para los lados
		float hXtremeScale = Mathf.Max (w, h); 
		// The larger screen side is divided by the preferred width, so 1920x1080 gives 1920/1024 =
		// 1.875.
		float scale = hXtremeScale/PreferedWidth;
		transform.localScale = new Vector3(scale, scale, scale);

        FirstRetrucaCard.SetScale(transform.localScale);
        SecondRetrucaCard.SetScale(transform.localScale);
    }

    public void SetCartaName(string _cartaNameID, string textToShow)
    {
        Tk2DSprite.SetSprite(_cartaNameID);
        texto.text = textToShow;
        // These are stored so that SetSelected can pass them to the chosen mover later.
        LastName = _cartaNameID;
        LastText = textToShow;
    }

    public void Launch()
	{ 
        showing = true;
        gameObject.SetActive(true);
        StartCoroutine("ShowCard");
	}

	IEnumerator ShowCard()
	{
        float prog = 0;
        Vector3 target = transform.position;
        // The card starts 80 units below its resting spot and rises back to it.
        transform.position = new Vector3(transform.position.x, transform.position.y - 80, transform.position.z);
        Vector3 direction = transform.position - target;

        while (prog < 1)
        {
            transform.position = target + (direction * (1 - prog));
            // Progress grows by a fixed 0.02 each frame, so the slide takes about 50 frames
            // whatever the frame rate.
            prog += .02f;
            yield return null;
        }
        // This snaps to the exact target, since the summed steps may not land on it.
        transform.position = target;
	}

    public void End()
    {
        showing = false;
        gameObject.SetActive(false);
    }

    public void SetSelected(bool LeftSide)
    {
        gameObject.SetActive(false);
        showing = false;

        (LeftSide ? FirstRetrucaCard : SecondRetrucaCard).Launch(LastName, LastText, transform.position, LeftSide ? Vector3.left : Vector3.right);
    }
}
