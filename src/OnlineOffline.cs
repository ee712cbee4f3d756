/*
 * Static store of menu and match settings shared across scenes. It holds the online flag, scores,
 * the player name and IDs, the story levels, the championship number, the cards-per-level text,
 * the player count, the tutorial flag and the HUD team name, all read and written through static
 * accessors. The component persists through DontDestroyOnLoad, caps the frame rate at 30 and
 * starts login. It also reports each loaded scene to Google Analytics, with a suffix for tutorial
 * or online play.
 */
using UnityEngine;

public class OnlineOffline : MonoBehaviour {

    public static bool IsOnlineNow = false;
    static int scoreA = 0;
    static int scoreB = 0;
    public static string defaultName
    {
        get
        {
            return WidowLang.GetText("Player");
        }
    }
	static string miNombre = string.Empty;
	static string miID = "xxxx";
    static string facebID = "xxxx";
    static int nivelH = 0;
    static int jugarH = 0;
    static int campeonatoN;
    static string cartasXNivel = string.Empty;
    static int cantidad = 2;
    static bool isTuto = false;
    static string equipoHUD = "Tutorial";
    public static GoogleAnalyticsV3 googleAnalytics;
	
	void Awake(){
        Application.targetFrameRate = 30;
        // Only the first Awake stores the analytics component; later instances keep the first
        // reference.
        if (googleAnalytics == null)
            googleAnalytics = gameObject.GetComponent<GoogleAnalyticsV3>();
	}

    /// <summary>
    /// Names logged, for example: the main game scene online gives "Partido (Online)", any scene in
    /// tutorial mode gives the scene name plus "TUTO"; MenuInicio is skipped here and logged once
    /// in Start.
    /// </summary>
    void OnLevelWasLoaded ( int level  ){
        if (Application.loadedLevelName != "MenuInicio")
        {
            if (isTuto)
            {
                googleAnalytics.LogScreen(Application.loadedLevelName + "TUTO");
            }
            else
            {
                string levelAux = Application.loadedLevelName;
                if (Application.loadedLevelName == MenuOnOffline.MainGameSceneName)
                    levelAux = "Partido";
                if (IsOnlineNow)
                    levelAux += " (Online)";
                googleAnalytics.LogScreen(levelAux);
            }
        }
    }
    
    public static GameObject GO;
	// Use this for initialization
	void Start () {
		DontDestroyOnLoad (transform.gameObject);
        // The ID defaults to the current UTC tick count as text, which differs between launches
        // until setID replaces it.
        miID = System.DateTime.UtcNow.Ticks.ToString();
        GO = gameObject;
		miNombre = defaultName;

        // Login is initialised only once, and a login attempt is made only when no user is set.
        if (!LoginManager.initDone) {
            LoginManager.Init();
        }

        if (LoginManager.user == null) {
            LoginManager.TryLogIn();
        }

        googleAnalytics.LogScreen("MenuInicio");
        GameAnalyticsSDK.GameAnalytics.NewDesignEvent("MenuInicio", 0);
	}
	
	public static void setNombre(string name)
	{
		miNombre = name;
		// Null or empty names fall back to the localized default.
		if(string.IsNullOrEmpty(miNombre))
			miNombre = defaultName;
	}

	public static void setScore(int a, int b)
	{
		scoreA = a;
		scoreB = b;
	}

    public static void setCampeonatoN(int i)
    {
        campeonatoN = i;
    }

    public static int getCampeonatoN()
    {
        return campeonatoN;
    }
    
    public static void setNombreEquipoHUD(string st)
    {
        equipoHUD = st;
    }
    
    public static string getNombreEquipoHUD()
    {
        return equipoHUD;
    }
    
	public static int getScoreA()
	{
		return scoreA;
	}
	public static int getScoreB()
	{
		return scoreB;
	}
    
    /// <summary>
    /// Sets nivelH and jugarH to the same value; setJugarNivelHist can later change only the level
    /// to play.
    /// </summary>
    public static void setDataMenu(bool onOff, int cant, bool tuto, int historia)
    {
        IsOnlineNow = onOff;
        cantidad = cant;
        isTuto = tuto;
        nivelH = historia;
        jugarH = historia;
    }

    public static void setCartasXNivel(string st)
    {
        cartasXNivel = st;
    }

    public static string getCartasXNivel()
    {
        return cartasXNivel;
    }

    public static void setJugarNivelHist(int i)
    {
        jugarH = i;
    }

    public static void setNivelH(int i)
    {
        nivelH = i;
    }

    public static int getJugarNivelH()
    {
        return jugarH;
    }

    public static int getNivelH()
    {
        return nivelH;
    }

    //FACEBOOK
    public static void setMiFacebookInfo(string n, string fid)
    {
        // Unlike setNombre, this has no fallback, so an empty name is stored as given.
        miNombre = n;
        facebID = fid;
    }

    public static string getMiFaceID()
    {
        return facebID;
    }

	public static void setBoolOnOff(bool b)
	{
		IsOnlineNow = b;
	}
	
	public static void setID(string id)
	{
		Debug.Log("ID SETEADO: " + id);
		miID = id;
	}
	
	public static string getID()
	{		
		return miID;
	}
	
	public static string getMiNombre()
	{
        // defaultName is looked up again on each call, so a name stored under another language no
        // longer matches and is returned as stored.
        if (miNombre == defaultName && LoginManager.user != null)
            return LoginManager.user.GetProfile().firstName;
		return miNombre;
	}
	
	public static bool isOnline()
	{
		return IsOnlineNow;
	}
    
    public static int getCantidad()
    {
        return cantidad;
    }
    
    public static bool getIsTuto()
    {
        return isTuto;
    }
}
