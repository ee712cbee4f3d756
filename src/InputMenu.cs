/*
 * Main menu input handler that sends button clicks to story, online, tutorial and store modes. It
 * writes PlayerPrefs flags and the static OnlineOffline data before the next scene is preloaded
 * through setIrANivel. Online entry needs the tutorial flag and an internet connection. Without a
 * logged-in user it opens the registration popup, and WaitForLogIn holds the next step until the
 * popups close and no login is in progress. The step then goes ahead only if a user exists. After
 * a registration, the next time the app regains focus it runs one subscription check.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;
using System;

public class InputMenu:MonoBehaviour {

    public uiButtonSliced[] uiButtons;
    private int fingerCount;
    private Touch touch;
    private string elegido = string.Empty;

    RaycastHit hit;
    Ray ray;
    public HabilitarBotonesPlayer habilitar = new HabilitarBotonesPlayer();

    public LoginBar loginBar;

    public PopUpRegistro popUpReg;
    public bool checkSusOnFocus;

    [SerializeField]
    private tk2dCamera cam;
	
	void Awake()
	{
        if(habilitar.getChequearPrefExiste("nivelTerminado"))
        {
            // The stored preference string is parsed with int.Parse, which throws if it is not a
            // whole number.
            int nivel = int.Parse (habilitar.getStringPreferencias());
            OnlineOffline.setNivelH(nivel);
        }
        else
        {
            OnlineOffline.setNivelH(0);
        }
        
        // Every login attempt raised by the login bar opens the registration popup.
        loginBar.OnTryLogIn += () => {
            popUpReg.gameObject.SetActive(true);
        };

        loginBar.CheckLogInStatus();
        
        // We set the delegates for the buttons here for less code
        SetButtonDelegates();
	}
    
    void Start()
    {

        popUpReg.OnRegister += () => {
            checkSusOnFocus = true;
        };

        // A non-empty value marks a return from the tutorial; it is cleared before SetOnlineMode
        // runs, so it takes effect once.
        if (!string.IsNullOrEmpty(PlayerPrefs.GetString("BackFromTutoToOnlineMode")))
        {
            PlayerPrefs.SetString("BackFromTutoToOnlineMode", string.Empty);
            SetOnlineMode();
        }

    }

    /// <summary>
    /// Polls once per frame and runs del a single time, only after both popups are inactive and
    /// LoginManager.tryingLogin is false; if that never happens, del never runs.
    /// </summary>
    IEnumerator WaitForLogIn(System.Action del) {

        while (true) {
            if (popUpReg.gameObject.activeSelf == false && popUpReg.popUpGen.gameObject.activeSelf == false && LoginManager.tryingLogin == false) {
                break;
            }
            yield return null;
        }

        del();
    }

    void OnApplicationFocus(bool focusStatus) {
        // checkSusOnFocus is set by the popup's OnRegister and cleared here, so one registration
        // leads to at most one subscription check.
        if (focusStatus && checkSusOnFocus) {
            checkSusOnFocus = false;
            // PlayerPrefs.GetInt returns 0 for a missing key, so a player who has never been
            // marked as subscribed is checked too.
            if (PlayerPrefs.GetInt("Suscribed") == 0 && LoginManager.user != null) {
                System.Action<bool> checkSuccess = (suscribed) => {
                    if (suscribed) {
                        PlayerPrefs.SetInt("Suscribed", 1);
                        PlayerPrefs.Save();
                        
                        // re init login
                        loginBar.CheckLogInStatus();
                    }   
                };
                // The result arrives through the callback; only a true result saves the flag and
                // refreshes the login bar.
                LoginManager.jds.isSuscribed(LoginManager.user.email, checkSuccess);
            }
        }
    }

    /// <summary>
    /// Runs the same online entry as Onx2Button_OnClick without writing OfflineNextScene; if the
    /// tutorial flag or the connection check fails, nothing happens.
    /// </summary>
    void SetOnlineMode()
    {
        if (habilitar.getChequearPrefExiste("TutoRealizado") && ChequeoConectividad.checkInternetConnection())
        {
            if (LoginManager.user != null)
            {
                OnlineOffline.setDataMenu(true, 2, false, 0);
                setIrANivel("Vestuario");
            }
            else {
                
                // Opens the registration popup, then waits for the popups and login to finish, and
                // enters online mode only if a user is logged in by then.
                System.Action manualLogDel = () => { 
                    popUpReg.gameObject.SetActive(true);
                    
                    System.Action logGoOn = () => {
                        if (LoginManager.user != null) {
                            OnlineOffline.setDataMenu(true, 2, false, 0);
                            setIrANivel("Vestuario");
                        }
                    };

                    StartCoroutine("WaitForLogIn", logGoOn);
                };

                // Used while a login is already running: once it ends, it enters online mode or
                // falls back to the manual registration path.
                System.Action del = () => {
                    if (LoginManager.user != null)
                    {
                        OnlineOffline.setDataMenu(true, 2, false, 0);
                        setIrANivel("Vestuario");
                    }
                    else {
                        manualLogDel();
                    }
                };
                
                if (LoginManager.tryingLogin) {
                    StartCoroutine("WaitForLogIn",del);
                } else {

                    manualLogDel();
                }
            }
        }
    }

    public void Mhx2Button_OnClick()
    {
        
        if (habilitar.getChequearPrefExiste("TutoRealizado"))
        {
            PlayerPrefs.SetString("OfflineNextScene", "ModoHistoria");
            // Offline, count 2, not tutorial, with the current story level, which also sets the
            // level to play to the same value.
            OnlineOffline.setDataMenu(false, 2, false, OnlineOffline.getNivelH());
            setIrANivel("ModoHistoria");
        }
        else
        {
            // Without the tutorial flag, story mode goes through the tutorial first: TutoNextScene
            // records where to go afterwards and TutoRealizado is written empty.
            PlayerPrefs.SetString("TutoNextScene", "ModoHistoria");
            PlayerPrefs.SetString("TutoRealizado", string.Empty);
            OnlineOffline.setDataMenu(false, 2, true, OnlineOffline.getNivelH());
            setIrANivel(MenuOnOffline.MainGameSceneName);
        }
    }

    public void Onx2Button_OnClick()
    {
        if (habilitar.getChequearPrefExiste("TutoRealizado"))
        {
            // OfflineNextScene is written before the connectivity check, so it is stored even when
            // no connection is found and nothing else happens.
            PlayerPrefs.SetString("OfflineNextScene", "OnlineMode");
            if (ChequeoConectividad.checkInternetConnection())
            {
                if (LoginManager.user != null)
                {
                    OnlineOffline.setDataMenu(true, 2, false, 0);
                    setIrANivel("Vestuario");
                }
                else {
                    
                    System.Action manualLogDel = () => { 
                        popUpReg.gameObject.SetActive(true);
                        
                        System.Action logGoOn = () => {
                            if (LoginManager.user != null) {
                                OnlineOffline.setDataMenu(true, 2, false, 0);
                                setIrANivel("Vestuario");
                            }
                        };
            
                        StartCoroutine("WaitForLogIn", logGoOn);
                    };
            
                    System.Action del = () => {
                        if (LoginManager.user != null)
                        {
                            OnlineOffline.setDataMenu(true, 2, false, 0);
                            setIrANivel("Vestuario");
                        }
                        else {
                            manualLogDel();
                        }
                    };
                    
                    if (LoginManager.tryingLogin) {
                        StartCoroutine("WaitForLogIn",del);
                    } else {
                        
                        manualLogDel();
                    }
                }
            }
        }
        else
        {
            PlayerPrefs.SetString("TutoNextScene", "OnlineMode");
            PlayerPrefs.SetString("TutoRealizado", string.Empty);
            OnlineOffline.setDataMenu(false, 2, true, OnlineOffline.getNivelH());
            setIrANivel(MenuOnOffline.MainGameSceneName);
        }
    }

    public void TutoButton_OnClick()
    {
        // Same steps as SetModoTutorial: the tutorial returns to MenuInicio and the main game
        // scene loads with the tutorial flag on.
        PlayerPrefs.SetString("TutoNextScene", "MenuInicio");
        PlayerPrefs.SetString("TutoRealizado", string.Empty);
        OnlineOffline.setDataMenu(false, 2, true, OnlineOffline.getNivelH());
        setIrANivel(MenuOnOffline.MainGameSceneName);
    }

    public void StoreButton_OnClick()
    {
        PlayerPrefs.SetString("CardSelectedForStore", string.Empty);
        // Store entry records the current scene name and clears any preselected card before the
        // Store scene loads.
        PlayerPrefs.SetString("SceneBeforeStore", Application.loadedLevelName);
        Application.LoadLevel("Store");
    }

    public GameObject buttonSoundOn;
    public GameObject buttonSoundOff;

    public void SoundButtonON_OnClick() {
        buttonSoundOn.SetActive(false);
        buttonSoundOff.SetActive(true);

        // 1 marks sound and music as muted; the two button objects swap so only the matching one
        // is visible.
        PlayerPrefs.SetInt("SoundAndMusicIsMuted", 1);
    }

    public void SoundButtonOFF_OnClick() {
        buttonSoundOn.SetActive(true);
        buttonSoundOff.SetActive(false);

        PlayerPrefs.SetInt("SoundAndMusicIsMuted", 0);
    }

    public void SetModoTutorial() {
        PlayerPrefs.SetString("TutoNextScene", "MenuInicio");
        PlayerPrefs.SetString("TutoRealizado", string.Empty);
        OnlineOffline.setDataMenu(false, 2, true, OnlineOffline.getNivelH());
        setIrANivel(MenuOnOffline.MainGameSceneName);
    }

    /// <summary>
    /// Same steps as StoreButton_OnClick.
    /// </summary>
    public void SetModoStore() {
        PlayerPrefs.SetString("CardSelectedForStore", string.Empty);
        PlayerPrefs.SetString("SceneBeforeStore", Application.loadedLevelName);
        Application.LoadLevel("Store");
    }

    private void SetButtonDelegates()
    {
        // Turns on the text of every button in uiButtons; an empty array does nothing.
        for( int i = 0; i < uiButtons.Length; ++i)
        {
            // Default: Set Text between buttons to true
            uiButtons[i].SetButtonText(true);
           
        }

    }

    private void setIrANivel(string nextLevel)
    {
        // Sets the time scale back to 1, so the next scene runs at normal speed whatever value was
        // set before.
        Time.timeScale = 1f;
        // name is this GameObject's name: on an object named "Salir", every call quits the
        // application whatever nextLevel is.
        if (name == "Salir")
        {
            Application.Quit();
        }
        else
        {
            SceneManager.PreLoadScene(nextLevel, false);
        }
    }
}
