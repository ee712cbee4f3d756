/*
 * Holds the table of cutscene animation entries and picks the entry for a card clash.
 * getDataBasedOnCartaStringID drops special IDs that do not apply. It then chooses a search key,
 * with the attacking special ahead of the defending special and that ahead of the plain card ID,
 * and takes the first entry whose CartaStringID matches. Next it rewrites that entry's Conditions
 * flags in place for shot strength and pitch phase, and records the key in Tipodetiro. Entries are
 * shared objects inside Cutscenes, so those flag changes carry into later calls until they are
 * overwritten.
 */
using UnityEngine;
using System.Collections.Generic;
using System;
using Widow;


public class CutscenesAnimData : MonoBehaviour
{
	public static CutscenesAnimData instance;

	[Flags]
	public enum AnimationFlags{
		/// <summary>
		/// Bits start at 1 &lt;&lt; 1, so the value 1 is not a named flag. Combinations are stored
		/// in CutscenesData.Conditions.
		/// </summary>
		ShortCutscene = 1 << 1,
		SlowMotion = 1 << 2,
		RapidMotion = 1 << 3,
		Smoke = 1 << 4,
		Japan = 1 << 5,
		Lightning = 1 << 6,
		Zoom = 1 << 7,
		DoesntHaveAnimation = 1 << 8,
		GoldenStars = 1 << 9,
		BasicIndicator = 1 << 10,
		LittlePappers = 1 << 11
	}

	[Serializable]
	public class CutscenesData{
		public string name;
		public string CartaStringID;
		public Cutscene.CutsceneType CutsceneType;
		public bool isSpecialCard;
		public FXBase FxToUse;

		[BitMask(typeof(AnimationFlags))]
		public AnimationFlags Conditions;

		public string AnimAttacker01;
		public string AnimDefender01;
		public string AnimAttacker02;
		public string AnimDefender02;

		public string SoundStringID;

        public bool ShowWinnerIfBothSpecials;

		public float BarridaVelocity = -1;

		public bool Has(AnimationFlags f){
			// True only when every bit of f is set, so a combined mask such as Zoom | SlowMotion
			// needs both.
			return (Conditions & f) == f;
		}
	}

	public List<CutscenesData> Cutscenes;

	public string Tipodetiro;

	void Start()
	{
		// instance is null until Start has run.
		instance = this;
	}

	public CutscenesData getDataBasedOnCartaStringID(string id, 
		string AtaqueSpecialID, string DefensaSpecialID, int CardStrength, Placement.Phases phase)
	{
        // A "Cambio" special on either side counts as no special.
        if (AtaqueSpecialID == "Cambio")
            AtaqueSpecialID = string.Empty;

        if (DefensaSpecialID == "Cambio")
            DefensaSpecialID = string.Empty;

        if (AtaqueSpecialID == "Bombazo" && phase != Placement.Phases.Phase03)
            AtaqueSpecialID = string.Empty;

        // Bombazo and the ArqAdelantado specials apply only to a "Tiro" card, and Bombazo also
        // only in Phase03. E.g. Bombazo with id "Tiro" in Phase02 is cleared, so the search falls
        // back to "Tiro".
        if ((AtaqueSpecialID == "Bombazo" || AtaqueSpecialID == "ArqAdelantadoP" || AtaqueSpecialID == "ArqAdelantadoA") && id != "Tiro") //Tiro
            AtaqueSpecialID = string.Empty;

       
        //Primero me fijo la especial de ataque por prioridad de buscarla en la base de datos
		string toSearch = (AtaqueSpecialID != string.Empty) ? AtaqueSpecialID : id;

        //Sino me fijo la especial de defensa, si el ataque no esta pero la defensa si
        toSearch = (DefensaSpecialID != string.Empty && AtaqueSpecialID == string.Empty) ? DefensaSpecialID : toSearch;

        //Si ambos estan ya seteado uso la de ataque
        toSearch = (AtaqueSpecialID != string.Empty) ? AtaqueSpecialID : toSearch;

        // Shot and save clashes never use the defending special. With no attacking special the
        // plain card ID is searched, and clearing DefensaSpecialID also skips the both-specials
        // switch below.
        if (id == "Tiro" || id == "Atajada")
        {
            if(AtaqueSpecialID == string.Empty)
                 toSearch = id;
            DefensaSpecialID = string.Empty; 
		}

        CutscenesData cData = null;

        foreach (CutscenesData c in Cutscenes)
        {
            if (c.CartaStringID == toSearch)
            {
                cData = c;
                break;
            }
        }
      
        if (cData == null)
        {
            Debug.LogError("Cutscene Doesn't have Anim data1: " + toSearch);
        }

        // When both sides played specials and the attacking entry has ShowWinnerIfBothSpecials
        // off, the defending special's entry replaces it. If no entry matches the defender, the
        // attacking entry is kept, although toSearch now names the defender.
        if(cData != null && AtaqueSpecialID != string.Empty && DefensaSpecialID != string.Empty && !cData.ShowWinnerIfBothSpecials)
        {
            toSearch = DefensaSpecialID;

            foreach (CutscenesData c in Cutscenes)
            {
                if (c.CartaStringID == toSearch)
                {
                    cData = c;
                    break;
                }
            }
        }

        if (cData != null)
        {
            if (id == "Tiro" || id == "Atajada")
            {
                // Strength 10 or more adds Japan and Lightning, and weaker clashes clear them, so
                // a previous strong shot's flags do not stay on the shared entry.
                if (CardStrength >= 10)
                {
                    cData.Conditions |= AnimationFlags.Japan;
                    cData.Conditions |= AnimationFlags.Lightning;
                }
                else
                {
                    cData.Conditions = cData.Conditions & ~(AnimationFlags.Japan);
                    cData.Conditions = cData.Conditions & ~(AnimationFlags.Lightning);
                }
            }
        }

        if (cData != null)
        {
            if (toSearch == "Pase" || toSearch == "Intercepta" ||
            toSearch == "Gambeta" || toSearch == "Barrida" || toSearch == "Tapada")
            {
                // Phase05 and Phase04 always zoom, and Phase03 zooms half the time. Random.Range
                // with ints excludes the upper bound, so it returns 0 or 1. Other phases never
                // zoom.
                bool zoom = phase == Placement.Phases.Phase05 || phase == Placement.Phases.Phase04 || (phase == Placement.Phases.Phase03 && UnityEngine.Random.Range(0,2) == 1);

                if (zoom)
                {
                    cData.Conditions |= AnimationFlags.SlowMotion;
                    cData.Conditions |= AnimationFlags.Zoom;
                }
                else
                {
                    cData.Conditions = cData.Conditions & ~(AnimationFlags.SlowMotion);
                    cData.Conditions = cData.Conditions & ~(AnimationFlags.Zoom);
                }
            }
        }

        Debug.Log("Using anim: " + toSearch);

        if (cData == null)
        {
            Debug.LogError("Cutscene Doesn't have Anim data2: " + toSearch);
        }

        // Tipodetiro keeps the final key even when no entry was found and null is returned.
        Tipodetiro = toSearch;

		return cData;
	}
}
