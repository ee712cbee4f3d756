/*
 * Drives the match-result panel: two names, two scores and two avatars over a background sprite
 * that Awake scales to cover the screen. The same panel doubles as an options menu and as a
 * disconnect prompt, and the isDisconectMenu setter switches the title and body text between those
 * two layouts. Awake must run first, because it records the original positions of the title and
 * body text that the setter and setOpcionesOn later restore. All localised text is fitted to its
 * box by GetAdjustedScale, after the text's scale has been reset to one.
 */
using UnityEngine;

public class Resultado : MonoBehaviour
{
	public tk2dTextMesh scrA;
	public tk2dTextMesh scrB;
	public tk2dSprite av1;
	public tk2dSprite av2;
	public tk2dSprite sprite;
	public MeshRenderer faceA,faceB;
	public uiButtonSliced volver;
	public uiButton cerrar;
	public uiButtonSliced buscar;
	public uiButtonSliced seguir;
	public uiButtonSliced salir;
	public uiButtonSliced soundOn;
	public uiButtonSliced soundOff;
	public uiToggleButton optionsButton;

	public MenuOnOffline jugarOn;
	public MenuOnOffline jugarOff;
	public MenuOnOffline jugarXfa;

	public tk2dTextMesh nameA,nameB;
	public Escudo escudo;
	public tk2dTextMesh optionsText;
	public tk2dTextMesh optionsTitle;
	public Reubicar posVolver;
	private Vector3 optionsTitleOrigPos;
	private Vector2 offset;
	public bool _isDisconectMenu=false;
	/// <summary>
	/// Setting this re-lays out the title, body text and options toggle for the disconnect prompt
	/// (true) or the plain options menu (false).
	/// </summary>
	public bool isDisconectMenu
	{
		set
		{
			_isDisconectMenu=value;
			if(_isDisconectMenu)
			{
				// Half the gap between the shield's dimensions divided by 32 and its current
				// sprite bounds; only y is used. Example: dimensions (320,320) and bounds (8,6)
				// give (10-8)/2 and (10-6)/2, so offset (1,2), and the title moves up by 2.
				offset=(escudo.sprite.dimensions/32-(Vector2)escudo.sprite.CurrentSprite.GetBounds().size)/2;
				optionsTitle.transform.localPosition=optionsTitleOrigPos+new Vector3(0,offset.y,0);
				optionsText.transform.localPosition=new Vector3(optionsText.transform.localPosition.x,2.85f,0);
				optionsText.wordWrapWidth=480;
				optionsButton.gameObject.SetActive(false);
				optionsTitle.text=WidowLang.GetText("OptionsText_DiscTitle");
				optionsTitle.maxChars=optionsTitle.text.Length;
				// Scale goes back to one before fitting, so GetAdjustedScale measures from full
				// size and does not shrink an already shrunk text further.
				optionsTitle.scale=Vector3.one;
				GetAdjustedScale(ref optionsTitle,new Vector2(sprite.GetBounds().size.x*0.75f,100));
				optionsText.text=WidowLang.GetText("OptionsText_DiscDesc");
				optionsText.maxChars=optionsText.text.Length;
				optionsText.scale=Vector3.one;
				GetAdjustedScale(ref optionsText,new Vector2(1000,5.85f));
			}
			else
			{
				optionsTitle.transform.localPosition=optionsTitleOrigPos;
				optionsText.transform.localPosition=new Vector3(0,0.7f,0);
				optionsText.wordWrapWidth=335;
				optionsButton.gameObject.SetActive(true);
				optionsTitle.text=WidowLang.GetText("OptionsText_OptTitleText");
				optionsTitle.maxChars=optionsTitle.text.Length;
				optionsTitle.scale=Vector3.one;
				GetAdjustedScale(ref optionsTitle,new Vector2(sprite.GetBounds().size.x*0.65f,100));
				optionsText.text=WidowLang.GetText("OptionsText_OptDesc");
				optionsText.maxChars=optionsText.text.Length;
				optionsText.scale=Vector3.one;
				// This replaces the position set a few lines above with the one Awake captured, so
				// the options layout ends at the Awake position.
				optionsText.transform.localPosition=optionsTextOrigPos;
				GetAdjustedScale(ref optionsText,new Vector2(1000,4));
			}
		}
		get
		{
			return _isDisconectMenu;
		}
	}
	/// <summary>
	/// Captured in Awake after the "WannaLeave" text has been fitted; it stays at zero when
	/// optionsText is null.
	/// </summary>
	private Vector3 optionsTextOrigPos;
	private void Awake()
	{
		if(optionsText!=null)
		{
			optionsText.text=WidowLang.GetText("WannaLeave");
			optionsText.maxChars=optionsText.text.Length;
			optionsText.GetComponent<Renderer>().enabled=false;
			optionsText.scale=Vector3.one;
			GetAdjustedScale(ref optionsText,new Vector2(1000,4));
			optionsTextOrigPos=optionsText.transform.localPosition;
		}
		if(buscar!=null)
		{
			buscar.gameObject.SetActive(false);
			buscar.SetTextForButton(WidowLang.GetText("OptionsText_Buscar"),0.9f);
		}
		if(seguir!=null)
		{
			seguir.gameObject.SetActive(false);
			seguir.SetTextForButton(WidowLang.GetText("OptionsText_Seguir"),0.9f);
		}
		if(salir!=null)
		{
			salir.gameObject.SetActive(false);
			salir.SetTextForButton(WidowLang.GetText("OptionsText_Salir"),0.9f);
		}
		if(optionsTitle!=null)
		{
			optionsTitle.GetComponent<Renderer>().enabled=false;
			optionsTitleOrigPos=optionsTitle.transform.localPosition;
		}
		volver.gameObject.SetActive(false);
		// The camera's screen corners give the visible area in world units. The larger of the two
		// ratios is used so the sprite covers both axes, cropping the other. Example: a 20×10 view
		// and a 10×10 sprite give ratios 2 and 1, so the scale is 2.
		Vector3 min = Camera.main.ScreenToWorldPoint (Vector3.zero);
		Vector3 max = Camera.main.ScreenToWorldPoint (new Vector3 (Screen.width, Screen.height, 0));
		Rect screenBoundsInWorldSpace = new Rect (min.x, min.y, max.x - min.x, max.y - min.y);
		Vector2 size = sprite.CurrentSprite.GetBounds ().size;
		float scale1 = screenBoundsInWorldSpace.width / size.x;
		float scale2 = screenBoundsInWorldSpace.height / size.y;
		if (scale1 > scale2)
			sprite.scale = Vector3.one * scale1;
		else
			sprite.scale = Vector3.one * scale2;
	}

	/// <summary>
	/// Names are cut to 40% of the shield width, and the continue label is fitted to 4 units wide.
	/// </summary>
	public void setResultadoFinal(int scoreA,int scoreB,string nomb1,string nomb2)
	{
		nameA.scale=Vector3.one*0.75f;
		nameB.scale=Vector3.one*0.75f;
		nameA.text=nomb1;
		SetName(ref nameA,escudo.sprite.GetBounds().size.x*0.4f);
		nameB.text=nomb2;
		SetName(ref nameB,escudo.sprite.GetBounds().size.x*0.4f);
		scrA.text=scoreA.ToString();
		scrB.text=scoreB.ToString();
		volver.ForceInit();
		volver.text.text=WidowLang.GetText("ButtonTitle_Continuar");
		volver.text.maxChars=volver.text.text.Length;
		volver.text.scale=Vector3.one;
		GetAdjustedScale(ref volver.text,new Vector2(4,100));
	}
	/// <summary>
	/// Adds characters one by one while the estimated width stays within MAX_SIZE. If a character
	/// would overflow, the fitting prefix keeps all but its last three characters and those three
	/// become dots. Example: a fitting prefix "ABCDEFGHIJ" becomes "ABCDEFG...". A prefix of three
	/// characters or fewer becomes all dots, and an empty name stays empty.
	/// </summary>
	private void SetName(ref tk2dTextMesh nameText,float MAX_SIZE)
	{
		// maxChars is raised to 100 for measuring, then set to the final length at the end.
		nameText.maxChars=100;
		string txt=nameText.text;
		string finaltxt=string.Empty;
		float newsize=100;
		bool good=true;
		for(int i=0;i<txt.Length;i++)
		{
			string aux=finaltxt+txt[i];
			newsize=nameText.GetEstimatedMeshBoundsForString(aux).size.x;
			if(newsize>MAX_SIZE)
			{
				good=false;
				break;
			}
			else
			{
				finaltxt=aux;
			}
		}
		if(!good)
		{
			txt=finaltxt;
			finaltxt=string.Empty;
			for(int i=0;i<txt.Length;i++)
			{
				if(i<txt.Length-3)
				{
					finaltxt+=txt[i];
				}
				else
				{
					finaltxt+=".";
				}
			}
		}
		nameText.text=finaltxt;
		nameText.maxChars=nameText.text.Length;
		nameText.GetComponent<Renderer>().enabled=true;
	}

	/// <summary>
	/// With a texture, the scale is reset to one so the face's native bounds can be measured. It is
	/// then scaled so its width is 95% of the "circle_blue" sprite's width. Example: a circle 2
	/// wide and a face 4 wide give 0.5×0.95 = 0.475. Without a texture, the named sprite is shown
	/// instead.
	/// </summary>
	public void setAvatarA(Texture text,string spriteName=null)
	{
		if(text!=null)
		{
			faceA.transform.localScale=Vector3.one;
			Vector3 s=faceA.bounds.size;
			faceA.transform.localScale=Vector3.one*((av1.Collection.GetSpriteDefinition("circle_blue").GetBounds().size.x/s.x)*0.95f);
			faceA.GetComponent<Renderer>().material.mainTexture = text;
			faceA.GetComponent<Renderer>().enabled=true;
			av1.GetComponent<Renderer>().enabled=false;
			// The face takes the avatar sprite's sorting order so it draws in the avatar's place.
			faceA.GetComponent<Renderer>().sortingOrder=av1.SortingOrder;
		}
		else
		{
			faceA.GetComponent<Renderer>().enabled=false;
			av1.GetComponent<Renderer>().enabled=true;
			av1.SetSprite(spriteName);
		}

	}
	/// <summary>
	/// Same as setAvatarA for side B, sized against the same "circle_blue" sprite taken from av1's
	/// collection.
	/// </summary>
	public void setAvatarB(Texture text,string spriteName=null)
	{
		if(text!=null)
		{
			faceB.transform.localScale=Vector3.one;
			Vector3 s=faceB.bounds.size;
			faceB.transform.localScale=Vector3.one*((av1.Collection.GetSpriteDefinition("circle_blue").GetBounds().size.x/s.x)*0.95f);
			faceB.GetComponent<Renderer>().material.mainTexture = text;
			faceB.GetComponent<Renderer>().enabled=true;
			av2.GetComponent<Renderer>().enabled=false;
			faceB.GetComponent<Renderer>().sortingOrder=av2.SortingOrder;
		}
		else
		{
			faceB.GetComponent<Renderer>().enabled=false;
			av2.GetComponent<Renderer>().enabled=true;
			av2.SetSprite(spriteName);
		}

	}
	/// <summary>
	/// With formatting on, the scale shrinks in steps of 5% of the starting scale, re-measuring
	/// after each step until both axes fit. Otherwise one uniform scale by the smaller ratio is
	/// applied. Example: size (8,2) against limit (4,100) gives 0.5.
	/// </summary>
	private void GetAdjustedScale(ref tk2dTextMesh textScript,Vector2 limit) 
	{
		Vector2 s=textScript.GetEstimatedMeshBoundsForString(textScript.text).size;
		Vector2 initialScale=textScript.scale;
		float changeScale=1.0f;
		while(s.y>limit.y||s.x>limit.x)
		{
			if( textScript.formatting ) {
				changeScale -= 0.05f;
				textScript.scale = initialScale*changeScale;
				s=textScript.GetEstimatedMeshBoundsForString(textScript.text).size;
			}
			else
			{
				float scale1=((limit.x)/s.x);
				float scale2=((limit.y)/s.y);
				float scaleToUse= (scale1 > scale2) ? scale2 : scale1;
				textScript.scale=new Vector2(textScript.scale.x*scaleToUse, textScript.scale.y*scaleToUse);
				break;
			}
		}
	}
	/// <summary>
	/// On activation, hides whichever sound button matches the stored mute setting, which is the
	/// one setOpcionesOn shows.
	/// </summary>
	public void ShowConfirmExitInfo(bool isActive)
	{
		if(isActive)
		{
			if(PlayerPrefs.GetInt("SoundAndMusicIsMuted")==1)
			{
				soundOff.gameObject.SetActive(false);
			}
			else
			{
				soundOn.gameObject.SetActive(false);
			}
		}
		if(optionsText!=null)
		{
			optionsText.GetComponent<Renderer>().enabled=isActive;
		}
	}
	/// <summary>
	/// Closing the panel also hides the three disconnect buttons and sets isDisconectMenu to false,
	/// which puts back the options layout.
	/// </summary>
	public void setOpcionesOn(bool b)
	{
		Debug.Log("setOpcionesOn "+b);
		if(optionsText!=null)
		{
			optionsText.transform.localPosition=optionsTextOrigPos;
		}
		
		if(PlayerPrefs.GetInt("SoundAndMusicIsMuted")==1)
		{
			soundOff.gameObject.SetActive(b);
		}
		else
		{
			soundOn.gameObject.SetActive(b);
		}
		volver.gameObject.SetActive(b);
		cerrar.gameObject.SetActive(b);
		GetComponent<Collider>().enabled=b;
		if(b)
		{
			posVolver.aNuevaPos(b);
			escudo.setEscudo("Opciones");
		}
		else
		{
			seguir.gameObject.SetActive(false);
			buscar.gameObject.SetActive(false);
			salir.gameObject.SetActive(false);
			isDisconectMenu=false;
		}
		
		escudo.seVisible(b);
		optionsTitle.GetComponent<Renderer>().enabled=b;
		
	}
	/// <summary>
	/// An empty string does nothing. Any other string selects the shield and switches to the
	/// disconnect layout with its three buttons.
	/// </summary>
	public void setCartelSeguir(string st)
	{
		if(st!=string.Empty)
		{
			escudo.setEscudo(st);
			isDisconectMenu=true;
			seguir.gameObject.SetActive(true);
			buscar.gameObject.SetActive(true);
			salir.gameObject.SetActive(true);
			
			// The argument is always true inside this branch.
			escudo.seVisible(st!=string.Empty);
			optionsTitle.GetComponent<Renderer>().enabled=true;
			optionsText.GetComponent<Renderer>().enabled=true;
		}
	}
	/// <summary>
	/// The three disconnect buttons and both option texts are hidden whatever b is. Only showing
	/// the panel changes the music and resets the shield to "Final".
	/// </summary>
	public void setActivo(bool b)
	{
		if(b)
		{
			AudioManager.instance.StopSfx("AmbienteHinchada");
			AudioManager.instance.PlayBgm("Inmaculate");
		}
		Debug.Log("Resultado setActivo "+b);
		scrA.GetComponent<Renderer>().enabled=b;
		scrB.GetComponent<Renderer>().enabled=b;
		av1.gameObject.SetActive(b);
		av2.gameObject.SetActive(b);
		faceA.gameObject.SetActive(b);
		faceB.gameObject.SetActive(b);
		seguir.gameObject.SetActive(false);
		buscar.gameObject.SetActive(false);
		salir.gameObject.SetActive(false);
		optionsTitle.GetComponent<Renderer>().enabled=false;
		optionsText.GetComponent<Renderer>().enabled=false;
		volver.gameObject.SetActive(b);
		GetComponent<Renderer>().enabled=b;
		GetComponent<Collider>().enabled=b;
		if(b)
		{
			posVolver.aNuevaPos(false);
			escudo.setEscudo("Final");
		}
		escudo.seVisible(b);
	}
}
