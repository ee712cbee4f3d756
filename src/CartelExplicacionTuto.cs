/*
 * Single-instance tutorial label that sends localized intro and step texts to a ResultadoScreen at
 * a fixed position. mostrarIndicacion turns a step code into an Explica_Tuto_ key.
 */
using UnityEngine;

public class CartelExplicacionTuto : MonoBehaviour {
	public static CartelExplicacionTuto instance;
	public ResultadoScreen rs;
	
	/// <summary>
	/// Sets the hidden state of the label.
	/// </summary>
	public void Hide(bool isHidden)
	{
		rs.Hide(isHidden);
	}
	
	void Awake(){
		// A second Awake logs an error but still replaces the stored instance.
		if(instance != null){
			Debug.LogError("CartelExplicacionTuto already have an instance");
		}
		instance = this;
		rs.setPosGUIText();
	}
	public void setPosGUIText(){
		rs.setPosGUIText();
	}
	public void mostrarIntroPractica(){
		rs.setFraseResultado(WidowLang.GetText("Intro_Practica"));
		rs.setGUIText (WidowLang.GetText ("Intro_Practica"), new Vector2(100,4.25f));
	}
	public void mostrarIntroOnline(){
		rs.setFraseResultado(WidowLang.GetText("Intro_Online"));
		rs.setGUIText (WidowLang.GetText ("Intro_Online"), new Vector2(100,4.25f));
	}
	public void mostrarIndicacion(string st){
		// st es el msg
		string txt = string.Empty;

		rs.setFraseResultado(st);
		// Codes and key numbers differ from 5 on (5 gives key 4, 15 gives key 11); codes with no
		// case leave txt empty, which clears the label.
		switch(st){
		case "0":
			txt = WidowLang.GetText ("Explica_Tuto_" + 0);
			break;
		case "1":
			txt = WidowLang.GetText ("Explica_Tuto_" + 1);
			break;
		case "2":			
			txt = WidowLang.GetText ("Explica_Tuto_" + 2);
			break;
		case "3":			
			txt = WidowLang.GetText ("Explica_Tuto_" + 3);
			break;
		case "5":			
			txt = WidowLang.GetText ("Explica_Tuto_" + 4);
			break;
		case "6":
            // Step 6 pauses a cutscene that is running and not already paused before its text is
            // shown.
            if (CutscenesHandler.instance.running && !CutscenesHandler.instance.isPaused)
            {
                CutscenesHandler.instance.Pause();
            }
			txt = WidowLang.GetText ("Explica_Tuto_" + 5);
			break;
		case "7":			
			txt = WidowLang.GetText ("Explica_Tuto_" + 6);
			break;
		case "9":
			txt = WidowLang.GetText ("Explica_Tuto_" + 7);
			break;
		case "11":
			txt = WidowLang.GetText ("Explica_Tuto_" + 8);
			break;
		case "13":
			txt = WidowLang.GetText ("Explica_Tuto_" + 9);
			break;
		case "14":
			txt = WidowLang.GetText ("Explica_Tuto_" + 10);
			break;
		case "15":
			txt = WidowLang.GetText ("Explica_Tuto_" + 11);
			break;
		}
		rs.setGUIText (txt, new Vector2(100,4.25f));
	}
	public bool getIfVisible(){
		// Visibility is read from this object's own Renderer, not from the ResultadoScreen.
		return GetComponent<Renderer> ().enabled;
	}
	public void sacarIndicacion(){
		rs.setFraseResultado(string.Empty);
	}
}
