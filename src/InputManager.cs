/*
 * Turns pointer input into card-game actions and wires the in-game menu buttons. Each frame,
 * Update raycasts from the main camera and branches on the tag of the object hit: it picks a hand
 * card, shows or hides its explanation after a short still press, tracks the arrow option under
 * the pointer, and on release plays the card or triggers a luck action. The picked card is held in
 * currentCartaAgarrada and currentCartaElegida, and its trigger in ctElegida; setCartaAgarrada
 * rebuilds that trigger's four arrows from GameState queries. Init runs once, after the Carrousel
 * reports initDone. Other scripts call botonTocado and botonLevantado for MenuOnOffline buttons,
 * ForzarJugarCarta to play a card by id, and the getters to read the last recorded play.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class InputManager : MonoBehaviour
{
    private int fingerCount = 0;
    private Touch touch;

    private RaycastHit hit;
    private Ray ray;

    /// <summary>
    /// Starts false. Each switchCamaras call flips it, and the AR camera and marker are active only
    /// while it is true.
    /// </summary>
    private bool modoAR = false;
    /// <summary>
    /// Returned by getSiJugoCarta and cleared by setResetJugada.
    /// </summary>
    private bool siJugoCarta = false;

    public MenuOnOffline[] botones;
    public uiButton cerrarBtn;
    public uiButtonSliced[] uiButtonsSliced;
    public uiToggleButton[] toggleButtons;

    public GameObject cam3D;
    public GameObject camAR;
    public GameObject marker;
    public GameState estado;

    /// <summary>
    /// Card currently held under the pointer. Clearing it with setCartaAgarrada(null) leaves
    /// currentCartaElegida untouched.
    /// </summary>
    private Carta currentCartaAgarrada;
    /// <summary>
    /// Card that a play will use; setJugoCarta and ForzarJugarCarta read its cartaID. During the
    /// tutorial it only changes to the card the tutorial expects, so it can lag behind
    /// currentCartaAgarrada.
    /// </summary>
    private Carta currentCartaElegida;
    /// <summary>
    /// Every entry must be assigned, because Update reads c.name for each element while a card is
    /// dragged.
    /// </summary>
    public CartaTrigger[] cartas = new CartaTrigger[8];

    public Carrousel car;

    public GameObject buttonSoundOn;
    public GameObject buttonSoundOff;

    /// <summary>
    /// Trigger of the most recently picked hand card. It keeps this value after the pointer leaves
    /// the card, so later release handling and setJugoCarta act on it.
    /// </summary>
    CartaTrigger ctElegida = new CartaTrigger();
    /// <summary>
    /// Passed to setPosFlechasComodin whenever a new card is picked; set from outside through
    /// setAtacando.
    /// </summary>
    private bool atacando = true;

    public string tagAgarrado = string.Empty;
    /// <summary>
    /// Name of the arrow pressed on mouse down. A release plays the card only over an arrow with
    /// this same name, and every release clears it.
    /// </summary>
    string preSeleccionada = string.Empty;

    /// <summary>
    /// Arrow name currently under the drag; empty means no option is chosen.
    /// </summary>
    public string opcionElegida = string.Empty;

    string cartaJugada = string.Empty;
    string opcionJugada = string.Empty;

    /// <summary>
    /// Screen y of the press and the time a card was picked. Together they decide whether the
    /// explanation appears (still press) or is cancelled (vertical movement beyond 11 pixels).
    /// </summary>
    float posDedoY;
    float timer;

    /// <summary>
    /// Bit 11 alone (2048). Init inverts it once to ~2048, so raycasts then hit every layer except
    /// 11. Before Init runs, raycasts hit only layer 11.
    /// </summary>
    int layerMask = (1 << 11);
    private bool _mostrarExplicacion;
    /// <summary>
    /// True while an explanation is on screen. A release then skips Selected, so a long press that
    /// showed the explanation does not also select the card.
    /// </summary>
    private bool explicacionMostrada = false;
    bool initDone = false;

    bool mostrarExplicacion
    {
        get { return _mostrarExplicacion; }
        set
        {
            _mostrarExplicacion = value;
        }
    }

    /// <summary>
    /// Must run only once: a second run would invert layerMask back and add every click delegate a
    /// second time. The initDone flag guards against both.
    /// </summary>
    void Init()
    {
        layerMask = ~layerMask;
        SetButtonDelegates();
        initDone = true;
    }

    private void OnGUI()
    {
    }

    void Update()
    {
        // Init waits for the Carrousel to report initDone. Until then, input is still processed,
        // but with the uninverted mask.
        if (car.initDone && !initDone)
        {
            Init();
        }

        // A timeScale of 1 is read as "menu closed", so Escape opens the options menu; any other
        // value closes it. Escape is ignored while the disconnect menu flag is set.
        if (Input.GetKeyDown(KeyCode.Escape) && BarraManager.instance.rFinal.isDisconectMenu == false)
        {
            if (Time.timeScale == 1)
            {
                estado.setMenuOpcionesOn(true);
            }
            else
            {
                estado.setMenuOpcionesOn(false);
            }
        }


        // Example: a card picked at Time.time 10.0 shows its explanation once Time.time passes
        // 10.35 if the flag is still set. Before 10.3, vertical movement of more than 11 pixels
        // cancels it. Between 10.3 and 10.35, neither branch runs.
        if (Time.time > timer + .35f && mostrarExplicacion)
        {
            setMuestraExplicacion();
            mostrarExplicacion = false;
        }
        else if(Time.time < timer + .3f && mostrarExplicacion)
        {
            if((Input.mousePosition.y < posDedoY - 11f || Input.mousePosition.y > posDedoY + 11f))
            {
                mostrarExplicacion = false;
                setSacaExplicacion();
            }
        }

        if (Input.GetMouseButtonDown(0))
        {

            // Every new press clears the message sign, whatever ends up being hit.
            estado.setCartelMensaje(string.Empty);
            // Raycasts reach 100 units and use the current layerMask.
            ray = Camera.main.ScreenPointToRay(Input.mousePosition);

            if (Physics.Raycast(ray, out hit, 100f, layerMask))
            {
                if(hit.transform.tag == "Boton")
                {
                }
                else if(hit.transform.tag == "BotonOpciones")
                {
                }
                else if (hit.transform.tag == "Flecha" && estado.getEstado() == EstadoJuego.jugarCartas.ToString())
                {
                    // Remembered so the release handler can require the press and release to land
                    // on the same arrow.
                    preSeleccionada = hit.transform.name;
                }
            }
        }
        else if (Input.GetMouseButton(0))
        {
            // While the button is held, the ray is cast again each frame, and the tag hit decides
            // between picking a card, choosing an arrow, inspecting a played card, or dropping
            // everything.
            ray = Camera.main.ScreenPointToRay(Input.mousePosition);

            if (Physics.Raycast(ray, out hit, 100f, layerMask))
            {
                if (hit.transform.tag == "Carta" && estado.getEstado() == EstadoJuego.jugarCartas.ToString())
                {
                    // Compared against posDedoY from the last pick, so dragging off vertically
                    // hides an explanation that is already showing.
                    if (Input.mousePosition.y < posDedoY - 11f || Input.mousePosition.y > posDedoY + 11f)
                    {
                        mostrarExplicacion = false;
                        setSacaExplicacion();
                    }

                    // Hovering a card means no arrow is chosen.
                    setOpcionElegida(string.Empty);

                    foreach(CartaTrigger c in cartas)
                    {
                        if (c.name == hit.transform.name)
                        {
                            // A card is re-picked only when it differs from the held one. The
                            // comparison uses the card id as a string, so it matches only if card
                            // objects are named by their cartaID. Timer, arrows and grab state
                            // therefore reset once per new card, not every frame.
                            if (currentCartaAgarrada == null || hit.transform.name != currentCartaAgarrada.cartaID.ToString())
                            {
                                posDedoY = Input.mousePosition.y;
                                timer = Time.time;
                                    
                                mostrarExplicacion = true;
                                ctElegida = c;
                                setCartaAgarrada(hit.transform);
                                ctElegida.setAgarrada(true);
                                ctElegida.setPosFlechasComodin(atacando);
                            }
                        }
                        else
                        {
                            // Cards already played are left as they are; every other unmatched
                            // card is deselected and released.
                            if(c.getIfJugada() == false)
                            {
                                c.setElegidaFalse();
                                c.setAgarrada(false);
                                c.Unselected();
                            }
                        }
                    }

                    // Clears any arrow animation while the pointer is over the card itself.
                    ctElegida.setAnimaFlecha(string.Empty);
                }
                else if (hit.transform.tag == "Flecha" && estado.getEstado() == EstadoJuego.jugarCartas.ToString())
                {
                    mostrarExplicacion = false;
                    setSacaExplicacion();
                    // Only a change of arrow updates the option, so the animation is not restarted
                    // every frame.
                    if (hit.transform.name != opcionElegida)
                    {
                        setOpcionElegida(hit.transform.name);
                        ctElegida.setAnimaFlecha(hit.transform.name);   
                    }
                }
                else if (hit.transform.tag == "CartaJugada")
                {
                    // A card already on the table is picked only for its explanation and only when
                    // nothing is held. ctElegida is left unchanged.
                    if (currentCartaAgarrada == null)
                    {
                        posDedoY = Input.mousePosition.y;
                        timer = Time.time;
                        Debug.Log("SETEANDO TIMER");
                        mostrarExplicacion = true;
                        setCartaAgarrada(hit.transform);
                    }
                }
                else
                {
                    // Hitting anything else drops the held card, the option, the explanation and
                    // the grab on the last picked trigger.
                    mostrarExplicacion = false;
                    setSacaExplicacion();
                    setOpcionElegida(string.Empty);
                    setCartaAgarrada(null);
                    if (ctElegida != null)
                    {
                        ctElegida.setAnimaFlecha(string.Empty);
                        ctElegida.setAgarrada(false);
                    }
                }
            }
            else
            {
                mostrarExplicacion = false;
                setSacaExplicacion();
                setOpcionElegida(string.Empty);
                setCartaAgarrada(null);

                if (ctElegida != null)
                {
                    ctElegida.setAnimaFlecha(string.Empty);
                    ctElegida.setAgarrada(false);
                }
            }
        }
        else if (Input.GetMouseButtonUp(0))
        {
            // Release: the outcome depends on what lies under the pointer at that moment.
            ray = Camera.main.ScreenPointToRay(Input.mousePosition);

            if (Physics.Raycast(ray, out hit, 100f, layerMask))
            {
                if (hit.transform.tag == "Boton")
                {
                }
                else if (hit.transform.tag == "BotonOpciones")
                {
                }
                else if (hit.transform.tag == "Flecha" && hit.transform.name == preSeleccionada && estado.getEstado() == EstadoJuego.jugarCartas.ToString())
                {
                    // Example: pressing on arrow "A" and releasing on "A" plays the card with
                    // option "A". Dragging to "B" and releasing there fails the preSeleccionada
                    // check and falls to the drop branch.
                    setOpcionElegida(hit.transform.name);
                    setJugoCarta();
                }
                else
                {
                    setCartaAgarrada(null);
                    setOpcionElegida(string.Empty);
                    // A release on a luck object disables the luck cards in the Carrousel and
                    // releases the picked trigger, if any. The random luck action runs even when
                    // no card was picked.
                    if (hit.transform.tag == "Suerte")
                    {
                        if (ctElegida != null)
                        {
                            car.setCartasSuerteUnable();
                            ctElegida.setAgarrada(false);
                            ctElegida.Unselected();
                        }
                        setJugoSuerte();
                    }
                }

                if (ctElegida != null)
                {
                    // After any hit, the picked card is shown as selected only in the jugarCartas
                    // state and only if no explanation was displayed. It is always ungrabbed.
                    if(estado.getEstado() == EstadoJuego.jugarCartas.ToString() && explicacionMostrada == false)
                    {
                        ctElegida.Selected();
                    }

                    ctElegida.setAgarrada(false);
                }
                estado.setCartelMensaje(string.Empty);

                setSacaExplicacion();
                mostrarExplicacion = false;
            }
            else
            {
                // A release over nothing clears the option and the held card, but does not hide an
                // explanation or clear the message sign.
                setOpcionElegida(string.Empty);
                setCartaAgarrada(null);

                if (ctElegida != null)
                {
                    ctElegida.setAgarrada(false);
                }
            }

            preSeleccionada = string.Empty;
        }
    }

    public void setActivarBotonesTuto(bool b)
    {
        foreach (MenuOnOffline script in botones)
        {
        }
    }

    private void setMuestraExplicacion()
    {
        // GameState.setMostrarExplicacion gets the held card to show and an empty string to hide;
        // explicacionMostrada mirrors which of the two was sent last.
        estado.setMostrarExplicacion(currentCartaAgarrada);
        explicacionMostrada = true;
    }

    private void setSacaExplicacion()
    {
        estado.setMostrarExplicacion(string.Empty);
        explicacionMostrada = false;
    }

    /// <summary>
    /// Applies the same release to every card not yet played as the drag loop in Update, for use
    /// from outside.
    /// </summary>
    public void setSueltaTodasCartas()
    {
        foreach (CartaTrigger c in cartas)
        {
            if (c.getIfJugada() == false)
            {
                c.setElegidaFalse();
                c.setAgarrada(false);
                c.Unselected();
            }
        }
    }

    public void setAtacando(bool b) { atacando = b; }

    /// <summary>
    /// Plays the button sound first. A BotonOpciones button whose name matches toggles its state
    /// and may act on it: OkTuto marks it touched, Mute passes the new state to setSonidosOn, AR
    /// swaps cameras. Every other button is marked touched only if its name matches, so at most
    /// those named nm stay touched.
    /// </summary>
    public void botonTocado(string nm)
    {
        estado.setSonidoBoton();
        foreach (MenuOnOffline script in botones)
        {
                if(script.tag == "BotonOpciones" && script.name == nm)
                {
                    script.setBotonBool();
            			
                    if(nm == "OkTuto" && nm == script.name)
			        {
				        script.setTouched(true);
			        }
                    else if(nm == "Mute" && nm == script.name)
                    {
			            estado.setSonidosOn(script.getEstadoBotonBool());
                    }
                    else if(nm == "AR" && nm == script.name)
                    {
                        switchCamaras();
                    }
                }
                else
                {
                    script.setTouched(script.name == nm);
                }
        }
    }

    void switchCamaras()
    {
        // The 3D camera is active exactly when AR is off. The marker follows the AR state.
        modoAR = !modoAR;
        Debug.Log("modoAR " + modoAR);
        cam3D.SetActive(!modoAR);
            camAR.SetActive(modoAR);

        marker.SetActive(modoAR);
    }

    /// <summary>
    /// Chooses a click action for each sliced button by its name, then wires the close button and
    /// the Opciones toggle. Names not listed in a switch get a null delegate.
    /// </summary>
    void SetButtonDelegates()
    {
        Action buttonDelegate = null;
        for (int i = 0; i < uiButtonsSliced.Length; i++)
        {
            buttonDelegate = null;
            switch (uiButtonsSliced[i].name)
            {
                case "Buscar":
                {
                        buttonDelegate = delegate
                        {
                            estado.setSeguirOffLine(false);
                            estado.setMenuOpcionesOn(false);
                        };
                        break;
                }
              

                case "Seguir":
                {
                        buttonDelegate = delegate
                        {
                            estado.setSeguirOffLine(true);
                            estado.setMenuOpcionesOn(false);

                        };
                        break;
                }
                
                case "Salir":
                {
                        buttonDelegate = delegate
                        {
                            // Restores normal time before preloading the start-menu scene.
                            Time.timeScale = 1f;
                            SceneManager.PreLoadScene("MenuInicio", true);
                        };
                        break;
                }
               

                case "OkTuto":
                {
                        buttonDelegate = delegate
                        {
                            // The cutscene resumes only when it is paused, not running, and the
                            // tutorial is at explanation step 6. The tutorial sign closes in every
                            // case.
                            if (!CutscenesHandler.instance.running && CutscenesHandler.instance.isPaused &&
                                GameState.instance.cTut.getExplTutorial() == 6)
                            {
                                CutscenesHandler.instance.Resume();
                            }
                            estado.cerrarCartelExplicaTuto();
                        };
                    break;
                }
                    

                case "Volver":
                {
                        buttonDelegate = delegate
                        {
                            // Volver works in steps. With the final result bar active, it exits at
                            // once with "MH". Otherwise, the first press only sets ConfirmExit,
                            // and a press while it is set exits with "Volver".
                            if (BarraManager.instance.isRFinalActive)
                            {
                                estado.salirDelJuego("MH");
                            }
                            else if (BarraManager.instance.ConfirmExit)
                            {
                            estado.salirDelJuego("Volver");
                            }
                            else
                            {
                                BarraManager.instance.setConfirmExit(true);
                            }
                        };
                        break;
                }

                case "SoundButtonOn":
                {
                        buttonDelegate = delegate
                        {
                            // Swaps which sound button is visible and saves the mute state in
                            // PlayerPrefs as 1 for muted and 0 for unmuted.
                            buttonSoundOn.SetActive(false);
                            buttonSoundOff.SetActive(true);
                            AudioManager.instance.muted = true;
                            PlayerPrefs.SetInt("SoundAndMusicIsMuted",1);
                    };
                        break;
                }
                case "SoundButtonOff":
                {
                    buttonDelegate = delegate
                    {
                        buttonSoundOn.SetActive(true);
                        buttonSoundOff.SetActive(false);
                        AudioManager.instance.muted = false;
                        PlayerPrefs.SetInt("SoundAndMusicIsMuted", 0);
                    };
                    break;
                }
        }
            uiButtonsSliced[i].buttonScript.uiItem.OnClick += buttonDelegate;
        }
        // Closing the menu also turns off the first toggle named Opciones, so its pressed look
        // matches the closed menu.
        buttonDelegate = delegate
        {
            estado.setMenuOpcionesOn(false);
            for (int i = 0; i < toggleButtons.Length; i++)
            {
                if (toggleButtons[i].name == "Opciones")
                {
                    toggleButtons[i].buttonScript.IsOn = false;
                    break;
                }
            }
        };
        cerrarBtn.buttonScript.uiItem.OnClick += buttonDelegate;

        for (int i = 0; i < toggleButtons.Length; i++)
        {
            buttonDelegate = null;
            switch (toggleButtons[i].name)
            {
                case "Opciones":
                    {
                        toggleButtons[i].buttonScript.IsOn = false;
                        toggleButtons[i].SetSprites("btn_options", "btn_options_pressed");
                        // Maps the screen corners to world space to get the visible area. Example:
                        // a visible world y range of -5 to 5 gives a centre of 0. The toggle keeps
                        // its x and sits at that vertical centre with z 0.
                        Vector3 vLB = Camera.main.ScreenToWorldPoint(Vector3.zero);
                        Vector3 vRT = Camera.main.ScreenToWorldPoint(new Vector3(Screen.width, Screen.height, 0));
                        Rect rectangleCoordinates = new Rect(vLB.x, vLB.y,
                            vRT.x - vLB.x, vRT.y - vLB.y);
                        toggleButtons[i].transform.position = new Vector3(toggleButtons[i].transform.position.x,
                            (rectangleCoordinates.yMax + rectangleCoordinates.yMin) / 2f, 0);
                        buttonDelegate = delegate
                        {
                            // Opening is ignored while the disconnect menu flag is set. The Volver
                            // text is refreshed before the menu shows.
                            if (BarraManager.instance.rFinal.isDisconectMenu == false)
                            {
                                SetOptionsButtonText();
                                estado.setMenuOpcionesOn(true);
                            } 
                        };
                        SetOptionsButtonText();
                        break;
                    }
            }
            toggleButtons[i].buttonScript.uiItem.OnClick += buttonDelegate;
        }
    }

    /// <summary>
    /// Same action as the Opciones toggle delegate, callable from other scripts.
    /// </summary>
    public void configButtonPressed()
    {
        if (BarraManager.instance.rFinal.isDisconectMenu == false)
        {
            SetOptionsButtonText();
            estado.setMenuOpcionesOn(true);
        }
    }

    /// <summary>
    /// Sets the first Volver button's localized title. maxChars is set to the text's own length so
    /// it is not cut off, and the scale is reset to 1 before GetAdjustedScale shrinks it to fit 4
    /// by 100.
    /// </summary>
    void SetOptionsButtonText()
    {
        for (int i = 0; i < uiButtonsSliced.Length; i++)
        {
            if (uiButtonsSliced[i].name == "Volver")
            {
				uiButtonsSliced [i].ForceInit ();
                uiButtonsSliced[i].text.text = WidowLang.GetText("ButtonTitle_Volver");
                uiButtonsSliced[i].text.maxChars = uiButtonsSliced[i].text.text.Length;
                uiButtonsSliced[i].text.scale = Vector3.one;
                GetAdjustedScale(ref uiButtonsSliced[i].text, new Vector2(4, 100));
                break;
            }
        }
	}

    /// <summary>
    /// Leaves the scale unchanged if the text already fits. With formatting on, it shrinks by 5% of
    /// the original scale per pass (factor 1, 0.95, 0.90, ...) and re-measures after each step.
    /// Without formatting, it scales once by the smaller ratio. Example: a size of (8, 50) with
    /// limit (4, 100) gives ratios 0.5 and 2, so the scale is multiplied by 0.5.
    /// </summary>
    void GetAdjustedScale(ref tk2dTextMesh textScript, Vector2 limit)
    {
        //Scale down for titles
        Vector2 textSize = textScript.GetEstimatedMeshBoundsForString(textScript.text).size;
        Vector2 originalScale = textScript.scale;
        float factor = 1;
        while (textSize.y > limit.y || textSize.x > limit.x)
        {
            if (textScript.formatting == true)
            {
                factor -= 0.05f;
                textScript.scale = originalScale * factor;
                textSize = textScript.GetEstimatedMeshBoundsForString(textScript.text).size;
            }
            else
            {
                float scaleX = limit.x / textSize.x;
                float scaleY = limit.y / textSize.y;
                float finalScale = scaleX > scaleY ? scaleY : scaleX;
                textScript.scale = new Vector2(textScript.scale.x * finalScale, textScript.scale.y * finalScale);
                break;
            }
        }
    }

    /// <summary>
    /// Each button is checked against nm. A matching button runs its action and is untouched. An
    /// empty nm calls setUntouched on every button. Any other button is set untouched.
    /// </summary>
    public void botonLevantado(string nm)
    {
        foreach (MenuOnOffline script in botones)
        {
            if (nm == "xFa" && nm == script.name)
            {
                estado.setJugarXfaDone();
                script.setTouched(false);
            }
            else if((nm == "TryOff" || nm == "TryOn") && nm == script.name)
            {
                // TryOff continues offline (true); TryOn passes false.
                estado.setSeguirOffLine(nm == "TryOff");
                script.setTouched(false);
            }
            else if (nm == "OkTuto" && nm == script.name)
            {
                estado.cerrarCartelExplicaTuto();
                script.setTouched(false);
            }
            else if (nm == string.Empty)
            {
                script.setUntouched();
            }
            else if (nm == "Opciones" && script.name == nm)
            {
                estado.setMenuOpcionesOn(true);
                script.setTouched(false);
            }
            else if (nm == "Cerrar" && script.name == nm)
            {
                // Closing flips the texture of the Opciones button before hiding the menu.
                foreach (MenuOnOffline script2 in botones)
                {
                    if(script2.name == "Opciones")
                    {
                        script2.setTextureBool();
                    }
                }
                estado.setMenuOpcionesOn(false);
                script.setTouched(false);
            }
            else
            {
                script.setTouched(false);
            }
        }
    }

    void setJugoSuerte()
    {
        estado.setRandomSuerte();
    }

    /// <summary>
    /// A play is recorded only while GameState reports cards are being played. The card is marked
    /// played, removed from the carousel slot named by its parent, and sent to GameState. The hold
    /// and the option are cleared either way. currentCartaElegida must already be set.
    /// </summary>
    void setJugoCarta()
    {
        if (estado.getIfJugandoCartas() == true)
        {
            cartaJugada = currentCartaElegida.cartaID.ToString();
            opcionJugada = opcionElegida;
            ctElegida.setJugada();
            estado.setQuitarDeCarrousel(ctElegida.transform.parent.name, cartaJugada, opcionJugada);
            estado.reciboMiCarta(cartaJugada, opcionJugada);
        }

        setCartaAgarrada(null);
        setOpcionElegida(string.Empty);
    }

    /// <summary>
    /// Finds the hand card with this id among the carousel children; if several match, the last one
    /// wins. If none matches, it logs an error and returns. Otherwise it plays the card like
    /// setJugoCarta but without the jugando check. In the tutorial, setCartaElegida may reject the
    /// card, and the play then uses the previous currentCartaElegida.
    /// </summary>
    public void ForzarJugarCarta(int cartaID, string OpcionElegida) {

        var cs = Carrousel.instance.playerCardsT.GetComponentsInChildren<Carta>();
        Carta c = null;
        foreach (var item in cs)
        {
            if (item.cartaID == cartaID) {
                c = item;
            }
        }

        if(c == null) { Debug.LogError("NO HAY ESA CARTA!!!! "+ cartaID +" opcion: "+ OpcionElegida);return; }

        ctElegida = c.GetComponent<CartaTrigger>();
        setCartaAgarrada(c.gameObject.transform);

         cartaJugada = currentCartaElegida.cartaID.ToString();
            opcionJugada = OpcionElegida;
        ctElegida.setJugada();
        estado.setQuitarDeCarrousel(ctElegida.transform.parent.name, cartaJugada, opcionJugada);
        estado.reciboMiCarta(cartaJugada, opcionJugada);

        setCartaAgarrada(null);
        setOpcionElegida(string.Empty);
    }

    void setCartaAgarrada(Transform t)
    {
        // Null clears only the held card. A transform without a Carta changes nothing.
        if(t == null) { currentCartaAgarrada = null; return; }

        Carta c = t.GetComponent<Carta>();
        if(c != null)
        {
            currentCartaAgarrada = c;
            setCartaElegida(currentCartaAgarrada);
            if(ctElegida != null)
            {
                    ctElegida.resetFlechasActivas();
                    ctElegida.calculateAvailableSpace();

                // Each of the four arrow slots gets its shape and playable flag from GameState for
                // this card. The arrows are positioned only after all four are set.
                for (int i = 0; i < 4; i++)
                {
                    ctElegida.setFormaFlecha(estado.getFormaFlecha(c.cartaID, i), i);
                    ctElegida.setFlechasActivas(estado.getIfFlechaJugable(c.cartaID, i), i, estado.getIfColliderFlechaJugable());
                }
                ctElegida.setFlechasPositions();
            }
        }
    }

    void setCartaElegida(Carta c)
    {
        // Choosing the same card again does nothing. In the tutorial, only the card the tutorial
        // expects is accepted, only on the player's turn, and accepting it shows the tutorial
        // sign.
        if (currentCartaElegida != c)
        {
            if (estado.getIfTuto() == true)
            {
                if (estado.tutoCartaPlayerAjugar() == c.cartaID && estado.chequearIfMiTurno() == true)
                {
                    estado.setCartelTuto();
                    currentCartaElegida = c;
                }
            }
            else
            {
                currentCartaElegida = c;
            }
        }
    }

    void setOpcionElegida(string s)
    {
        opcionElegida = s;
    }

    /// <summary>
    /// Clears the play flag, the hold, the option and the recorded play, so getCartaJugada cannot
    /// be parsed until a new play is recorded.
    /// </summary>
    public void setResetJugada()
    {
        siJugoCarta = false;
        setCartaAgarrada(null);
        setOpcionElegida(string.Empty);
        cartaJugada = string.Empty;
        opcionJugada = string.Empty;
    }

    /// <summary>
    /// Requires a held card.
    /// </summary>
    public string getCartaAgarrada() { return currentCartaAgarrada.cartaID.ToString(); }

    public bool getSiJugoCarta() { return siJugoCarta; }

    /// <summary>
    /// Parses the recorded card id; it needs a play recorded since the last reset, because an empty
    /// string cannot be parsed.
    /// </summary>
    public int getCartaJugada() { return int.Parse(cartaJugada); }
    public string getOpcionJugada() { return opcionJugada; }
}
