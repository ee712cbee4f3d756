/*
 * Coordinates cutscene playback for a card clash. Launch stores the chosen data, phase and
 * situation plus a copy of the card results, then sets delayedLaunch. Update retries DelayedLaunch
 * every frame until the attacking Player01 and defending Player02 stop walking to a waypoint, and
 * only then activates the matching Cutscene and the two cards. While running is true, Update calls
 * CurrentCutScene.Run; CutsceneEnded, Pause and Resume toggle that flag, and the other public
 * methods forward events to the current cutscene. CardsNames, filled in Awake, maps card IDs to
 * the sprite names that CutsceneCard.SetSprite looks up.
 */
using UnityEngine;
using System.Collections;
using System;
using Widow;


public class CutscenesHandler : MonoBehaviour
{
	public static CutscenesHandler instance;
	public Cutscene[] Cutscenes;

	public Cutscene CurrentCutScene;

#region Cards
	public CutsceneCard CutsceneCard01;
	public CutsceneCard CutsceneCard02;
    public CutsceneCard CutsceneCard01OtherSide;
    public CutsceneCard CutsceneCard02OtherSide;

	/// <summary>
	/// The pair in use for this launch, either the normal cards or the OtherSide cards.
	/// </summary>
	public CutsceneCard CardsUsing01;
	public CutsceneCard CardsUsing02;

    public string CardAnimationSuffix;
#endregion
	public bool running;

	public bool isPaused;

	public GameObject Scenery;

	[SerializeField]
	public Hashtable CardsNames;


	void Awake()
	{
		isPaused = false;
		instance = this;

		LoadUpCardsNames();
	}

	/// <summary>
	/// Launch arguments held until DelayedLaunch can run.
	/// </summary>
	CutscenesAnimData.CutscenesData p_CutsceneData;
	Placement.Phases p_phase;
	Cutscene.CutsceneType p_cutsceneType;
    ResultadoCartas p_resultado;


    /// <summary>
    /// Copies read from the result at Launch time, or empty and zero when no result was given.
    /// DelayedLaunch fills the cards from these copies.
    /// </summary>
    string resultado_getNormalAtaque;
    string resultado_getEspecialAtaque;
    string resultado_getNormalDefensa;
    string resultado_getEspecialDefensa;
    int resultado_getFuerzaAtaque;
    int resultado_getFuerzaEspecialAtaque;
    int resultado_getFuerzaDefensa;
    int resultado_getFuerzaEspecialDefensa;

    Cutscene.SpecialSituations p_specialSituation;
	bool p_invertedSide = false;

	bool delayedLaunch = false;

	float[] PauseAnimatorSpeeds = new float[4];


    public void Launch(GameStateExtension gameStateInstance, CutscenesAnimData.CutscenesData _CutsceneData, Placement.Phases phase, Cutscene.CutsceneType cutsceneType, ResultadoCartas resultado, Cutscene.SpecialSituations specialSituation, bool invertedSide = false)
	{
        // With no game state instance, the call logs an error and leaves the previous launch state
        // as it was.
        if (!gameStateInstance)
        {
            Debug.LogError("NO gamestateextension instance");
            return;
        }

		p_CutsceneData = _CutsceneData;
		p_phase = phase;
		p_cutsceneType = cutsceneType;
        p_resultado = resultado;

        if (resultado == null)
        {
            resultado_getNormalAtaque = string.Empty;
            resultado_getEspecialAtaque = string.Empty;
            resultado_getNormalDefensa = string.Empty;
            resultado_getEspecialDefensa = string.Empty;
            resultado_getFuerzaAtaque = 0;
            resultado_getFuerzaEspecialAtaque = 0;
            resultado_getFuerzaDefensa = 0;
            resultado_getFuerzaEspecialDefensa = 0;
        }
        else
        {
            resultado_getNormalAtaque = resultado.getNormalAtaque();
            resultado_getEspecialAtaque = resultado.getEspecialAtaque();
            resultado_getNormalDefensa = resultado.getNormalDefensa();
            resultado_getEspecialDefensa = resultado.getEspecialDefensa();
            resultado_getFuerzaAtaque = resultado.getFuerzaAtaque();
            resultado_getFuerzaEspecialAtaque = resultado.getFuerzaEspecialAtaque2();
            resultado_getFuerzaDefensa = resultado.getFuerzaDefensa();
            resultado_getFuerzaEspecialDefensa = resultado.getFuerzaEspecialDefensa();
        }

        p_specialSituation = specialSituation;
		p_invertedSide = invertedSide;
		// The cutscene itself starts from Update, not here.
		delayedLaunch = true;
	}

	void DelayedLaunch(){

		// While either player is still moving this returns early, and Update calls it again next
		// frame.
		if (GameStateExtension.instance.AttackerTeam.Player01.state == JugadorReferences.PlayerStates.GoingToWaypoint
			|| GameStateExtension.instance.DefenderTeam.Player02.state == JugadorReferences.PlayerStates.GoingToWaypoint)
			return;

		

		delayedLaunch = false;

		// A data entry's CutsceneType overrides the type passed to Launch.
		if (p_CutsceneData != null)
			p_cutsceneType = p_CutsceneData.CutsceneType;
		
		
		// Cutscenes must hold a cutscene of this type; otherwise r is null and the next line
		// throws.
		CurrentCutScene = GetCutsceneByType(p_cutsceneType);

		CurrentCutScene.gameObject.SetActive(true);

        CurrentCutScene.Launch(this, p_CutsceneData, p_phase, p_specialSituation);

		running = true;

		// All four cards are hidden first, so the unused pair stays off when the side changes
		// between launches.
		CutsceneCard01OtherSide.gameObject.SetActive(false);
        CutsceneCard02OtherSide.gameObject.SetActive(false);
		CutsceneCard01.gameObject.SetActive(false);
		CutsceneCard02.gameObject.SetActive(false);

		if (p_invertedSide) 
		{
			CardAnimationSuffix = "OtherSide";
			CardsUsing01 = CutsceneCard01OtherSide;
			CardsUsing02 = CutsceneCard02OtherSide;
		} 
		else 
		{
			CardAnimationSuffix = "";
			CardsUsing01 = CutsceneCard01;
			CardsUsing02 = CutsceneCard02;
		}


		CardsUsing01.gameObject.SetActive(true);
		CardsUsing02.gameObject.SetActive(true);

        if (p_resultado != null) 
		{

            // Each card shows the normal card if one was played, else the special. Only a special
            // gets a localized title, so a normal card leaves the name label blank.
            string cardString01 = resultado_getNormalAtaque;
            string winnerCardName = string.Empty;
            if (cardString01 == string.Empty)
            {
                cardString01 = resultado_getEspecialAtaque;
                winnerCardName = WidowLang.GetText("CardTitle_" + resultado_getEspecialAtaque);
            }


            string cardString02 = resultado_getNormalDefensa;

            string loserCardName = string.Empty;
            if (cardString02 == string.Empty)
            {
                cardString02 = resultado_getEspecialDefensa;
                loserCardName = WidowLang.GetText("CardTitle_" + resultado_getEspecialDefensa);
            }

            CardsUsing01.SetSprite(cardString01, GameStateExtension.instance.AttackerTeam.equipo);
            CardsUsing02.SetSprite(cardString02, GameStateExtension.instance.DefenderTeam.equipo);

            // The number is the larger of the normal and special strengths, with the special as
            // modifier. E.g. normal 5 and special 2 give n 5, a label of 3 and a plus badge
            // reading 2.
            CardsUsing01.SetNumber(Mathf.Max(resultado_getFuerzaAtaque, resultado_getFuerzaEspecialAtaque), resultado_getFuerzaEspecialAtaque, winnerCardName);
            CardsUsing02.SetNumber(Mathf.Max(resultado_getFuerzaEspecialDefensa, resultado_getFuerzaDefensa), resultado_getFuerzaEspecialDefensa, loserCardName);
        }
	}

	// Update is called once per frame
	void Update () 
	{
		// This runs before Run, so a launch that goes through this frame also gets its first Run
		// call this frame.
		if(delayedLaunch)DelayedLaunch();

        if (running && CurrentCutScene)
            CurrentCutScene.Run();
	}


	public void CutsceneEnded()
	{
		running = false;
		GameStateExtension.instance.CutsceneEnded();
	}

	Cutscene GetCutsceneByType(Cutscene.CutsceneType type){

		Cutscene r = null;

		foreach(Cutscene c in Cutscenes){
			
			// If several cutscenes share a type, the last one wins. Every other cutscene is
			// deactivated, and the previous one first gets FakeCutsceneEnded if it was still
			// running. A previous cutscene of the same type is kept and not ended.
			if(c.Type == type){
				r = c;
			}
			else
			{
				if(CurrentCutScene == c)
				{
					if(running)
					{
						c.FakeCutsceneEnded();
					}
				}
				c.gameObject.SetActive(false);
			}
		}

		return r;
	}

	public void Pause(){
        Debug.LogError("Pause Anim handler");
		
		// Clearing running stops Update from calling Run while paused.
		running = false;
		isPaused = true;

		if(CurrentCutScene)
		{
			CurrentCutScene.Attacker01.r.PausePlayerAnim();
			CurrentCutScene.Attacker02.r.PausePlayerAnim();
			CurrentCutScene.Defender01.r.PausePlayerAnim();
			CurrentCutScene.Defender02.r.PausePlayerAnim();

			CurrentCutScene.Pause();
		}
	}

	public void Resume(){
        Debug.LogError("Resume Anim handler");

        // running is set even with no current cutscene, and Update still checks CurrentCutScene
        // before calling Run.
        running = true;
		isPaused = false;

		if(CurrentCutScene)
		{
			CurrentCutScene.Attacker01.r.ResumePlayerAnim();
			CurrentCutScene.Attacker02.r.ResumePlayerAnim();
			CurrentCutScene.Defender01.r.ResumePlayerAnim();
			CurrentCutScene.Defender02.r.ResumePlayerAnim();

			CurrentCutScene.Resume();
		}
	}


	public void SendParticularInfoToCutscene(string info){
		if(CurrentCutScene)
		{
			CurrentCutScene.ReceiveParticularInfo(info);
		}
	}



	public void PlayerHittedActionCollider(JugadorReferences player)
	{
		// Collider hits are ignored unless a cutscene is running, which also excludes the paused
		// state.
		if(running)
		{
			CurrentCutScene.PlayerHittedActionCollider(player);
		}
	}

	public virtual void ShootBall()
	{
		// Requires CurrentCutScene to be set.
		CurrentCutScene.ShootBall();
	}

	public void Retrucated()
	{
		if(CurrentCutScene)
		{
			CurrentCutScene.Retrucated();
		}
	}

	void LoadUpCardsNames(){
		// Built in Awake, so the table exists before any card's SetSprite runs. Hashtable.Add
		// throws on a repeated key. ArqAdelantado and ArqAdelantadoA share one sprite name.
		CardsNames = new Hashtable();

       
		CardsNames.Add("Pase", "pase");
		CardsNames.Add("Gambeta", "gambeta");
		CardsNames.Add("Tiro", "patada");
		CardsNames.Add("Intercepta", "intercepta");
		CardsNames.Add("Barrida", "barrida");
		CardsNames.Add("Atajada", "atajada");
		CardsNames.Add("Amague", "amague");
		CardsNames.Add("Amarilla", "amarilla");
		CardsNames.Add("Apilada", "apilada");
		CardsNames.Add("ArqAdelantado", "arqueroAdelantado");
		CardsNames.Add("ArqAdelantadoA", "arqueroAdelantado");
		CardsNames.Add("ArqAdelantadoP", "arqueroAdelantado_pro");
		CardsNames.Add("ArqTiempo", "arqTiempiesta");
		CardsNames.Add("AsPalos", "asBajoElArco");
		CardsNames.Add("AutoPase", "autoPase");
		CardsNames.Add("Bombazo", "bombazo");
		CardsNames.Add("Cabezazo", "cabezazo");
		CardsNames.Add("Cambio", "cambio");
		CardsNames.Add("Canio", "canio");
		CardsNames.Add("DefTiempista", "defensorTiempista");
		CardsNames.Add("DejaPasar", "dejaPasar");
		CardsNames.Add("DesdeLinea", "desdeLinea");
		CardsNames.Add("Estudioso", "dtEstudioso");
		CardsNames.Add("FairPlay", "fairplay");
        CardsNames.Add("Foul", "foul");
		CardsNames.Add("FoulRapido", "foulRapido");
		CardsNames.Add("JugadaPrep", "jugadaPreparada");
		CardsNames.Add("Mano", "mano");
		CardsNames.Add("Presion", "presion");
        CardsNames.Add("Offside", "offside");
		CardsNames.Add("PaseAlto", "paseAlto");
		CardsNames.Add("PaseProf", "paseProfundo");
		CardsNames.Add("Pisada", "pisada");
		CardsNames.Add("PresionP", "presion_pro");
		CardsNames.Add("Roja", "roja");
		CardsNames.Add("Siga", "sigasiga");
		CardsNames.Add("Simula", "simulador");
		CardsNames.Add("Sombrerito", "sombrerito");
		CardsNames.Add("SuperDef", "superdefensa");
		CardsNames.Add("Taquito", "taquito");
		CardsNames.Add("Tapada", "tapada");
    }
}
