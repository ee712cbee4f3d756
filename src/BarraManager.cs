/*
 * Drives the two-team match HUD through one static instance, comparing team strings against
 * EquipoAoB names; most setters treat any string other than EquipoA as team B. It forwards turns,
 * phases, clock, scores, played cards and labels to its child components. It fits each player name
 * into its bar by truncating it and resizing the small bar behind it. It also tracks whether the
 * result or options panel is up, exposing that through getEscudoVisible and ConfirmExit, and
 * chooses between a loaded photo and a sprite avatar for each team.
 */
using UnityEngine;

public class BarraManager : MonoBehaviour
{
    public static BarraManager instance;

    public Turno turnoA;
    public Turno turnoB;
    public Fases fasesA;
    public Fases fasesB;

    public tk2dSprite tarjetasA;
    public tk2dSprite tarjetasB;
    public tk2dTextMesh scoreA;
    public tk2dTextMesh scoreB;
    public tk2dTextMesh cRestantesA;
    public tk2dTextMesh cRestantesB;

    public tk2dSprite avatarA;
    public tk2dSprite avatarB;
    public tk2dSlicedSprite barraAzul;
    public tk2dSlicedSprite barraAzulChica;
    public tk2dSlicedSprite barraRoja;
    public tk2dSlicedSprite barraRojaChica;
    public MeshRenderer faceA;
    public MeshRenderer faceB;
    public Pentagono pentaA;
    public Pentagono pentaB;

    public Carta cartaA;
    public Carta cartaB;



    public Reloj rlj;

    public Etiqueta etiquetaA;
    public Etiqueta etiquetaB;

    public CartelExplicaCarta cec;
    public Resultado rFinal;


    public tk2dTextMesh nameA;
    public tk2dTextMesh nameB;
    public tk2dTextMesh nameA_resultado;
    public tk2dTextMesh nameB_resultado;

    string unAffectedNameA;
    string unAffectedNameB;
    bool cartelMenu;

    bool confirmExit;

    public bool isRFinalActive;

    public bool ConfirmExit { get { return confirmExit; } }

    void Awake()
    {
        if (instance != null)
            Debug.LogError("BarraManager already have an instance");
        instance = this;

        // Resets texture tiling on both photo materials so an assigned picture covers the quad
        // exactly once.
        faceA.transform.GetComponent<Renderer>().material.mainTextureScale = Vector2.one;
        faceB.transform.GetComponent<Renderer>().material.mainTextureScale = Vector2.one;
        isRFinalActive = false;
    }

    public void setNombresHUD(string e, string n)
    {
        if(e==EquipoAoB.EquipoA.ToString())
        {
            unAffectedNameA = n;
            nameA.text = n;


            // Horizontal gap between the bar and the name, multiplied by 32 to match the scale
            // SetName uses for text widths. maxLen is the part of the big bar left over for text.
            // The small bar starts at the big bar's width before SetName shrinks it.
            float len = (barraAzul.transform.position.x - nameA.transform.position.x) * 32;

            barraAzulChica.dimensions = new Vector2(barraAzul.dimensions.x, barraAzulChica.dimensions.y);
            float maxLen = barraAzul.dimensions.x - len;
            SetName(ref nameA, ref barraAzulChica, maxLen, len);
          

        }
        else
        {
            unAffectedNameB = n;
            nameB.text = n;
         

            // Same as team A, with the order of the subtraction mirrored.
            float len = (nameB.transform.position.x - barraRoja.transform.position.x) * 32;

            barraRojaChica.dimensions = new Vector2(barraRoja.dimensions.x, barraRojaChica.dimensions.y);
            float maxLen = barraRoja.dimensions.x - len;
            SetName(ref nameB, ref barraRojaChica, maxLen, len);
         

        }
    }

    /// <summary>
    /// Grows a prefix of the current text one character at a time until its estimated width times
    /// 32 would pass MAX_SIZE minus an 80 margin. If the name is cut, the last three kept
    /// characters become dots, so the length stays at the fitting prefix's length. For example,
    /// with MAX_SIZE 300 the limit is 220, and if only "Alexan" fits the result is "Ale...". A
    /// fitting prefix under three characters turns entirely into dots, and an empty name stays
    /// empty.
    /// </summary>
    void SetName(ref tk2dTextMesh nameText, ref tk2dSlicedSprite barraChica, float MAX_SIZE, float minSize)
    {
        // Raised before the text is rebuilt, then trimmed to the final length afterwards.
        nameText.maxChars = 100;

        float margin = 80;
        string name = nameText.text;
        string rendered = string.Empty;
        float width = 100;

        bool isFullName = true;
        for (int i = 0; i < name.Length; i++)
        {
            string tmp = rendered + name[i];

            width = nameText.GetEstimatedMeshBoundsForString(tmp).size.x * 32;
            if (width > MAX_SIZE - margin)
            {
                isFullName = false;
                break;
            }
            rendered = tmp;
        }

        if (!isFullName)
        {
            string old = rendered;
            rendered = string.Empty;
            for (int i = 0; i < old.Length; i++)
            {
                if (i < old.Length - 3)
                    rendered += old[i];
                else
                    rendered += ".";
            }
        }


        nameText.text = rendered;
        nameText.maxChars = nameText.text.Length;
        nameText.GetComponent<Renderer>().enabled = true;
        // The small bar's width becomes the rendered text width plus margin plus the gap minSize,
        // divided by the bar's x scale. For example, text 150, margin 80 and gap 40 at scale 2
        // give 135.
        float size = nameText.GetEstimatedMeshBoundsForString(nameText.text).size.x * 32 + margin;

        barraChica.dimensions = new Vector2((size + minSize) * (1f / barraChica.scale.x), barraChica.dimensions.y);

    }

    /// <summary>
    /// Showing the result panel also arms exit confirmation; hiding it leaves confirmExit
    /// unchanged. cartelMenu follows the panel's visibility.
    /// </summary>
    public void setRFinalVisible(bool b, bool isTuto)
    {
        isRFinalActive = b;
	

        if (b)
        {
            confirmExit = true;
        }
        rFinal.setActivo(b);
        cartelMenu = b;

    }

    public void setCartelSeguir(string st)
    {
        rFinal.setCartelSeguir(st);
    }

    /// <summary>
    /// The options button's collider is off while the options menu is open, so it cannot be pressed
    /// again, and back on once the menu closes. cartelMenu is shared with setRFinalVisible, so
    /// getEscudoVisible reports whichever of the two was called last.
    /// </summary>
    public void setMenuOpciones(bool b)
    {
        rFinal.setOpcionesOn(b);
        if (rFinal.optionsText != null)
            rFinal.optionsText.enabled = false;
        cartelMenu = b;
        rFinal.optionsButton.GetComponent<Collider>().enabled = !b;


    }

    public void setConfirmExit(bool active)
    {
        confirmExit = active;
        rFinal.ShowConfirmExitInfo(active);
    }

   

    public bool getEscudoVisible()
    {
        return cartelMenu;
    }

    /// <summary>
    /// Stops the clock, then passes on the untruncated names kept by setNombresHUD. Each avatar is
    /// sent as the photo texture when that face renderer is on, and otherwise as the sprite
    /// avatar's current sprite name.
    /// </summary>
    public void setRFinalInfo(int sc1, int sc2)
    {
        rlj.setPrendeReloj(false);
        rFinal.setResultadoFinal(sc1, sc2, unAffectedNameA, unAffectedNameB);
      
        if (faceA.GetComponent<Renderer>().enabled == true)
            rFinal.setAvatarA(faceA.GetComponent<Renderer>().material.mainTexture, null);
        else
            rFinal.setAvatarA(null, avatarA.CurrentSprite.name);

        if (faceB.GetComponent<Renderer>().enabled == true)
            rFinal.setAvatarB(faceB.GetComponent<Renderer>().material.mainTexture, null);
        else
            rFinal.setAvatarB(null, avatarB.CurrentSprite.name);
    }
    public void setExplicacionCartas(string forma, string tipoC)
    {
        // A wildcard card is explained as "Comodin" whatever its shape, unless no shape was given.
        if (tipoC == "isComodin" && forma != string.Empty)
            forma = "Comodin";


        cec.mostrarIndicacion(forma);
    }
    public void setCartasRestantes(string eqs, int restan)
    {
        if (eqs == EquipoAoB.EquipoA.ToString())
            cRestantesA.text = restan + "";
        else
            cRestantesB.text = restan + "";
    }
    public void setActualizaReloj(int tercio, int tiempo, int restoC)
    {
        rlj.setReloj(tercio, tiempo, restoC);
    }
    public void setActualizarScore(int a, int b)
    {
        scoreA.text = a + "";
        scoreB.text = b + "";
    }

    public void setActualizarFase(string eq, int f)
    {
        // Phases above 4 are clamped to 4, and both Fases receive the same team and phase.
        if (f > 4)
            f = 4;

        fasesA.setFase(eq, f);
        fasesB.setFase(eq, f);
    }
    public void setTurnoEquipo(string eq)
    {
        turnoA.setTurno(eq);
        turnoB.setTurno(eq);
    }
    public void setTarjetas(string eq, string trj)
    {
        if(eq==EquipoAoB.EquipoA.ToString())
        {
            // Red and yellow map to their card sprites; any other value shows the card back.
            if (trj == FormasJugadas.Roja.ToString())
                tarjetasA.SetSprite("tarjeta_roja");
            else if (trj == FormasJugadas.Amarilla.ToString())
                tarjetasA.SetSprite("tarjeta_amarilla");
            else
                tarjetasA.SetSprite("tarjetas_back");
        } else
        {
            if (trj == FormasJugadas.Roja.ToString())
                tarjetasB.SetSprite("tarjeta_roja");
            else if (trj == FormasJugadas.Amarilla.ToString())
                tarjetasB.SetSprite("tarjeta_amarilla");
            else
                tarjetasB.SetSprite("tarjetas_back");
        }
    }
    /// <summary>
    /// Shows the logged-in user's icon for one team and hides that team's sprite avatar. The face
    /// scale is reset to one to read the quad's native width, then set so the photo is 95% as wide
    /// as the turn sprite; a native width of 2 and a turn sprite of 1.6 give scale 0.76. Team B
    /// reuses team A's scale, and each face takes its avatar's sorting order so both draw in the
    /// same layer.
    /// </summary>
    public void setFotoFacebook(string eq)
    {
        if (eq==EquipoAoB.EquipoA.ToString())
        {
            faceA.transform.GetComponent<Renderer>().material.mainTexture = LoginManager.userIcon;
            faceA.GetComponent<Renderer>().enabled = true;
            avatarA.GetComponent<Renderer>().enabled = false;
        }
        else
        {
            faceB.transform.GetComponent<Renderer>().material.mainTexture = LoginManager.userIcon;
            faceB.GetComponent<Renderer>().enabled = true;
            avatarB.GetComponent<Renderer>().enabled = false;
        }

        faceA.transform.localScale = Vector3.one;
        Vector3 s = faceA.bounds.size;
    
        faceA.transform.localScale = (Vector3.one * (turnoA.sprite.CurrentSprite.GetBounds().size.x / s.x)) * 0.95f;
        faceB.transform.localScale = faceA.transform.localScale;

        faceA.GetComponent<Renderer>().sortingOrder = avatarA.SortingOrder;
        faceB.GetComponent<Renderer>().sortingOrder = avatarB.SortingOrder;
    }
    public void setFoto(Texture t, string eq)
    {
        if (eq == EquipoAoB.EquipoA.ToString())
        {
            // Scale is reset before bounds are read, so an earlier resize does not skew the
            // measurement; the fit then matches setFotoFacebook.
            faceA.transform.localScale = Vector3.one;
            Vector3 s = faceA.bounds.size;
            faceA.transform.GetComponent<Renderer>().material.mainTexture = t;
            faceA.GetComponent<Renderer>().enabled = true;
            avatarA.GetComponent<Renderer>().enabled = false;

			faceA.transform.localScale = (Vector3.one * (turnoA.sprite.CurrentSprite.GetBounds().size.x / s.x))*0.95f;

			faceA.GetComponent<Renderer>().sortingOrder = avatarA.SortingOrder;

        }
        else
        {
            faceB.transform.localScale = Vector3.one;
            Vector3 s = faceB.bounds.size;

            faceB.transform.GetComponent<Renderer>().material.mainTexture = t;


			faceB.transform.localScale = (Vector3.one * (turnoA.sprite.CurrentSprite.GetBounds().size.x / s.x))*0.95f;

			faceB.GetComponent<Renderer>().sortingOrder = avatarB.SortingOrder;

            faceB.GetComponent<Renderer>().enabled = true;
            avatarB.GetComponent<Renderer>().enabled = false;
        }
    }

    /// <summary>
    /// Head sprites are looked up by name: index 3 selects "head_3".
    /// </summary>
    public void setAvatar(int cabezaA, int cabezaB)
    {

        avatarA.SetSprite("head_" + cabezaA);
        avatarB.SetSprite("head_" + cabezaB);
    }
    public void setOponenteOffline(string eq)
    {
        // Only EquipoB is checked, so any other value resets team A. The photo is hidden in favour
        // of the sprite avatar, and a fixed team name goes through the normal name fitting.
        if (eq == EquipoAoB.EquipoB.ToString())

        {
            faceB.GetComponent<Renderer>().enabled = false;
            avatarB.GetComponent<Renderer>().enabled = true;
            setNombresHUD(eq, "Red Team");
        }
        
        else
        {
            faceA.GetComponent<Renderer>().enabled = false;
            avatarA.GetComponent<Renderer>().enabled = true;
            setNombresHUD(eq, "Blue Team");
        }
    }


    public void setCartaJugada(string eq, bool ataca, string frmC1, string frmC2, string tC, string equipo, int frzC1, int frzC2, int nmrR, int sabanaEsp)
    {
        string frm;
        // The label shows the first shape when attacking and the second when defending, while the
        // card receives both.
        if (ataca == true)
            frm = frmC1;
        else
            frm = frmC2;

        if (eq == EquipoAoB.EquipoA.ToString())
        {
            cartaA.setCarta(frmC1, frmC2, tC, equipo, frzC1, frzC2, nmrR, sabanaEsp, ataca);
            etiquetaA.setEtiqueta(frm);
        }

        else
        {
            cartaB.setCarta(frmC1, frmC2, tC, equipo, frzC1, frzC2, nmrR, sabanaEsp, ataca);
            etiquetaB.setEtiqueta(frm);
        }
    }
    public void setFuerzaPentagono(string eq, int f)
    {

        if (eq == EquipoAoB.EquipoA.ToString())
            pentaA.setPentagono(f);
        else
            pentaB.setPentagono(f);
    }
    public void mostrarCJugada(string eq, bool b)
    {
        if (eq == EquipoAoB.EquipoA.ToString())
        {
            // Hiding passes an empty shape, which makes the label hide itself.
            if (!b)
                etiquetaA.setEtiqueta("");
            cartaA.setEntrarCarta(b);
        }
        else
        {
            if (!b)
                etiquetaB.setEtiqueta("");
            cartaB.setEntrarCarta(b);
        }
    }

    public void setMuestraGanadora(string eq)
    {
        // Each card learns whether it is the winner; a team string that matches neither leaves
        // both unmarked.
        cartaA.setMostrarGanadora(eq == EquipoAoB.EquipoA.ToString());
        cartaB.setMostrarGanadora(eq == EquipoAoB.EquipoB.ToString());
    }

}
