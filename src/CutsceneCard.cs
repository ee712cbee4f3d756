/*
 * Drives one card shown over a cutscene. Start builds the sprite-suffix table, scales the card to
 * the screen and hides it; a handler then fills it with SetSprite and SetNumber and plays it
 * through LaunchCard. LaunchCard sets Animator triggers, and a "Back" trigger also schedules
 * DisableCard half a second later. SetNumber sets the shown number, the name label and the
 * plus/minus pentagon badge together.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.UI;

public class CutsceneCard : MonoBehaviour
{
	private const float PreferedWidth = 1024, PreferedHeight = 640;
	public float T;
	public enum CardState{ None, Launched, Number};
    public Image Imagen;
    public Animator Anim;
    public Image CardNumberImage;
    public Transform Number;
    public Transform CardName;
    public ParticleSystem Stars;
    public ParticleSystem Smoke;
    public tk2dSprite ImagenTK2D;

    public bool smokeLaunched;
    public bool launched;

    public GameObject Pentagono;
    tk2dTextMesh PentagonoText;
    tk2dSprite PentagonoSprite;
    
    public CardState state;

    /// <summary>
    /// Card sprite names listed here map to an empty suffix, so SetSprite looks them up without a
    /// team suffix, while any other name gets "_eqA" or "_eqB". Keys are case-sensitive, so "foul"
    /// and "Foul" are separate entries.
    /// </summary>
    Dictionary<string, string> spriteSuffix = new Dictionary<string, string>();

	public void Start()
	{
        spriteSuffix.Add("amarilla", string.Empty);
        spriteSuffix.Add("cambio", string.Empty);
        spriteSuffix.Add("fairplay", string.Empty);
        spriteSuffix.Add("foul", string.Empty);
        spriteSuffix.Add("Foul", string.Empty);
        spriteSuffix.Add("mano", string.Empty);
        spriteSuffix.Add("roja", string.Empty);
        spriteSuffix.Add("sigasiga", string.Empty);
        spriteSuffix.Add("offside", string.Empty);

        Imagen = GetComponent<Image>();
        Anim = GetComponent<Animator>();
		
		//Hago el resize
		float w = Screen.width, h = Screen.height;
		//que estire para los lados
		float hXtremeScale = Mathf.Max (w, h); 
		// Scales uniformly by the larger screen side over the 1024 reference width, e.g. 1920x1080
		// gives 1920 / 1024 = 1.875.
		float scale = hXtremeScale/PreferedWidth;
		transform.localScale = new Vector3(scale, scale, scale);

        //La prime vez busco el componenete rapido para andar comodo
        PentagonoText = Pentagono.GetComponentInChildren<tk2dTextMesh>();
        PentagonoSprite = Pentagono.GetComponentInChildren<tk2dSprite>();

        smokeLaunched = false;
        launched = false;

        // The card starts hidden, and the handler activates it when a cutscene uses it.
        gameObject.SetActive(false);
	}

	public void UpdateCard(){
		switch(state){
			case CardState.None:
				break;
			case CardState.Launched:
				break;
			case CardState.Number:
				break;
		}
	}

    public void LaunchStars()
    {
        Stars.Play();
    }

    public void LaunchSmoke()
    {
        Smoke.Play();
        smokeLaunched = true;
    }

	public void LaunchCard(string name){
        // Any trigger other than "Back" first clears a queued "Back" trigger, so it cannot fire
        // after the new one.
        if (name != "Back")
            Anim.ResetTrigger("Back");
        else
        {
            DisableCardIn(0.5f);
        }
		Anim.SetTrigger(name);
        // launched is false only after "Back".
        launched = (name != "Back");
    }

	/// <summary>
	/// Only the two Image components are toggled, and the particles and text labels keep their
	/// state.
	/// </summary>
	public void Show(bool b){
        Imagen.enabled = b;
        CardNumberImage.enabled = b;
    }

	public void LaunchNumber(){
        state = CardState.Number;
		T = 0;
	}

	public void SetNumber(int n, int modifier, string cardName)
    {
        // A strength of zero or less hides the number. Otherwise n minus the modifier is shown,
        // e.g. n 5 and modifier 2 show 3 beside a plus pentagon reading 2.
        if (n>0)
        {
            Number.gameObject.SetActive(true);
            Number.GetComponent<Text>().text = (n - modifier).ToString();
        }
		else
        {
            Number.gameObject.SetActive(false);
        }

        CardName.GetComponent<Text>().text = cardName;

        Pentagono.gameObject.SetActive(modifier != 0);
        if (modifier != 0)
        {
            if(modifier > 0)
                PentagonoSprite.SetSprite("pentagono_plus");
            else
                PentagonoSprite.SetSprite("pentagono_minus");

            PentagonoText.text = modifier.ToString();
            PentagonoText.transform.localPosition = new Vector3(PentagonoText.transform.localPosition.x, 0, PentagonoText.transform.localPosition.z);
        }
    }

    public void SetSprite(string cardName, EquipoAoB equipo)
    {
            // cardName must be a key of CutscenesHandler.instance.CardsNames, which maps card IDs
            // to sprite base names, e.g. "Tiro" to "patada".
            string cardNameCutscene = (string)CutscenesHandler.instance.CardsNames[cardName];

        string equipoSuffix = (equipo == EquipoAoB.EquipoA ? "A" : "B");

        string sufixToUse = spriteSuffix.ContainsKey(cardNameCutscene) ? spriteSuffix[cardNameCutscene] : "_eq" + equipoSuffix;

        // E.g. "Pase" for team B tries "pase_eqB". If that sprite is missing, SetSprite returns
        // false and the plain base name "pase" is used.
        bool success = ImagenTK2D.SetSprite(cardNameCutscene + sufixToUse);
        if(!success)
        {
            Debug.Log("Not found, use simple: " + cardName);
            ImagenTK2D.SetSprite(cardNameCutscene);
        }
	}

    public void DisableCardIn(float t)
    {
        // Invoke finds DisableCard by its name string, so renaming that method stops the delayed
        // hide without a compile error.
        Invoke("DisableCard", t);
    }

    public void DisableCard()
    {
        gameObject.SetActive(false);
    }
}
