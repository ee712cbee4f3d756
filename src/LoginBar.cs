/*
 * A Unity login banner pinned to the main camera's top-right corner. It shows the signed-in user's
 * first name, avatar and VIP badge, or an offline icon and a log-in label when no user exists.
 * Awake records the banner's original size and button position, subscribes CheckLogInStatus to
 * user changes, and wires the button to log out or raise OnTryLogIn. CheckLogInStatus calls
 * SetName to fit the name within MAX_SIZE, and GetUserImage to reuse the cached icon or fetch an
 * image URL, download it and pass it to SetUserImage.
 */
using System;
using UnityEngine;
using System.Collections;

public class LoginBar : MonoBehaviour {
	public tk2dSlicedSprite bandera;

	public tk2dSprite offlineSprite;

	public uiButtonSliced bot;

	public GameObject img;

	public tk2dTextMesh nameText;

	public tk2dSprite vipSprite;

	private Vector2 banderaOrigDim;
	private Vector3 botOrigPos;
	private const float MARGIN = 0.75f;
	/// <summary>
	/// Width budget in the same units as mesh widths times 32. Awake sets it to half the screen
	/// width, and SetMaxSize can replace it.
	/// </summary>
	private float MAX_SIZE;

	public Action OnTryLogIn;
	public void CheckLogInStatus(){
		if(LoginManager.user != null){
			if(!gameObject.activeSelf){
				gameObject.SetActive(true);
			}
			SetName();
			GetUserImage();
			bot.transform.localPosition = botOrigPos;
			bot.SetTextForButton(WidowLang.GetText("TextosLogIn_LogOut"), 0.8f);
			if (PlayerPrefs.GetInt("Suscribed") == 1) {
				vipSprite.gameObject.SetActive (true);
			} else {
				vipSprite.gameObject.SetActive (false);
			}
		}else{
			// With no user, the button moves to the banner's height and the banner shrinks to half
			// height. Clearing userIcon makes the next log-in fetch the image again.
			bot.transform.localPosition = new Vector3(bot.transform.localPosition.x, bandera.transform.localPosition.y, bot.transform.localPosition.z);
			bandera.dimensions = new Vector2(banderaOrigDim.x, banderaOrigDim.y / 2f);
			nameText.GetComponent<Renderer>().enabled = false;
			offlineSprite.GetComponent<Renderer>().enabled = true;
			img.GetComponent<Renderer>().enabled = false;
			bot.SetTextForButton(WidowLang.GetText("TextosLogIn_LogIn"), 0.8f);
			vipSprite.gameObject.SetActive (false);
			LoginManager.userIcon = null;
		}
	}

	public void SetMaxSize(float size) {
		MAX_SIZE = size;
		if (LoginManager.user != null)
			SetName ();
	}

	void SetName(){
		nameText.scale = Vector3.one * MARGIN;
		nameText.maxChars = 100;
		string texto = LoginManager.user.GetProfile().firstName;
		string final = string.Empty;

		float size = 100;
		bool fits = true;

		// Characters are added one at a time until 100 plus the estimated width would exceed
		// MAX_SIZE minus the offline icon width minus 24, so final holds the longest prefix that
		// fits.
		for (int i = 0; i < texto.Length; i++) {
			string temp = final + texto[i];
			size = 100 + nameText.GetEstimatedMeshBoundsForString(temp).size.x * 32;
			if(size > MAX_SIZE - offlineSprite.GetBounds().size.x * 32 - 24){
				fits = false;
				break;
			}else{
				final = temp;
			}
		}

		if (!fits) {
			string cut = final;
			final = string.Empty;
			// The last three kept characters become dots and the length stays the same, so a cut
			// of "Alexand" gives "Alex...". A cut of three or fewer characters becomes all dots.
			for (int i = 0; i < cut.Length; i++) {
				if (i < cut.Length - 3) {
					final += cut[i];
				} else {
					final += ".";
				}
			}
		}

		nameText.text = final;
		nameText.maxChars = nameText.text.Length;

		nameText.GetComponent<Renderer>().enabled = true;
		size = nameText.GetEstimatedMeshBoundsForString(nameText.text).size.x * 32 + 100;

		// The banner never gets narrower than 320, even for very short names.
		if(size < 320){
			size = 320;
		}
		bandera.dimensions = new Vector2(size, banderaOrigDim.y);
	}

	void Awake(){
		Vector3 bottomLeft = Camera.main.ScreenToWorldPoint(Vector3.zero);
		Vector3 topRight = Camera.main.ScreenToWorldPoint(new Vector3(Screen.width, Screen.height, 0f));
		Rect screenRect = new Rect(bottomLeft.x, bottomLeft.y, topRight.x - bottomLeft.x, topRight.y - bottomLeft.y);

		MAX_SIZE = screenRect.width * 0.5f * 32;

		transform.parent = Camera.main.transform;
		Vector2 dim = offlineSprite.GetBounds().size * 0.5f;
		transform.localPosition = new Vector3(screenRect.width * 0.5f - dim.x - MARGIN, screenRect.height * 0.5f - dim.y - MARGIN, transform.parent.transform.position.z * -1);

		banderaOrigDim = bandera.dimensions;
		botOrigPos = bot.transform.localPosition;

		// Setting the event to null first drops earlier handlers, so only this bar's handler
		// remains.
		LoginManager.OnUserChange = null;
		LoginManager.OnUserChange += () =>{
			CheckLogInStatus();
		};
		bot.buttonScript.uiItem.OnClick += () =>{
			if(LoginManager.user != null){
				LoginManager.user = null;
				if(FacebookManager.me != null) FacebookManager.me = null;
				if(FB.IsInitialized) FB.Logout();
			}else{
				if(OnTryLogIn != null)
					OnTryLogIn();
			}
		};
		// In the "MenuInicio" scene the bar starts hidden until a user exists, and
		// CheckLogInStatus reactivates it.
		if (Application.loadedLevelName == "MenuInicio" && LoginManager.user == null) {
			gameObject.SetActive (false);
		}
	}

	void GetUserImage(){
		if (LoginManager.user != null) {
			if (LoginManager.userIcon == null) {
				Action<string, Exception> a = (url, e) => {
					if(e == null){
						// The object is activated before StartCoroutine, because an inactive
						// object cannot start one. On error, nothing is shown.
						if(!gameObject.activeSelf){
							gameObject.SetActive(true);
						}
						StartCoroutine("DownloadUserImage", url);
					}
				};

				LoginManager.jds.getUrlImage(LoginManager.user.email, a);
			}else{
				SetUserImage(LoginManager.userIcon);
			}
		}
	}

	IEnumerator DownloadUserImage(string url){
		Debug.Log (url);
		WWW www = new WWW(url);
		LoginManager.userImgURL = url;
		yield return www;
		if(string.IsNullOrEmpty(www.error)){
			SetUserImage(www.texture);
		}
		www.Dispose();
	}

	void SetUserImage(Texture2D text){
		img.GetComponent<Renderer>().material.mainTexture = text;
		// The avatar takes the offline icon's sorting order and size so it fills the same spot.
		img.GetComponent<Renderer>().sortingOrder = offlineSprite.SortingOrder;
		img.transform.localScale = offlineSprite.GetBounds().size;
		img.GetComponent<Renderer>().enabled = true;
		offlineSprite.GetComponent<Renderer>().enabled = false;
		LoginManager.userIcon = text;
	}

}
