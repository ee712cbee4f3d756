/*
 * Single-instance match status label. mostrarIndicacion maps a status code to a localized text
 * shown at position (100,3) and stores some warning codes in stringIndicativo, read later through
 * getStringIndicativo. Last, it passes the possibly changed code to setFraseResultado, which
 * sacarIndicacion clears together with the text.
 */
using UnityEngine;
using System;

public class CartelIndicaciones : MonoBehaviour {
	public static CartelIndicaciones instance;
	public ResultadoScreen rs;
	private string stringIndicativo = string.Empty;
	private String texto = string.Empty;

	/// <summary>
	/// Sets the hidden state of the label.
	/// </summary>
	public void Hide(bool isHidden)
	{
		rs.Hide(isHidden);
	}
	
	void Awake(){
		if(instance != null){
			Debug.LogError(name + " already have an instance");
		}
		instance = this;
		rs.setPosGUIText();
	}
	public void setPosGUIText(){
		rs.setPosGUIText();
	}
	public void mostrarIndicacion(string st){

		// Code 11 is handled exactly like an empty code.
		if (st == "11") {
			st = string.Empty;
		}
		// st es el msg
		stringIndicativo = string.Empty;
		// stringIndicativo is reset first, so any code that does not set it reads as empty
		// afterwards.
		Vector2 posPant = new Vector2(100,3);
		// A code with no case leaves the shown text unchanged but is still passed to
		// setFraseResultado.
		switch(st){
		case "":
			rs.setGUIText(string.Empty,posPant);
			break;
		case "MustLogIn":
			rs.setGUIText (WidowLang.GetText ("Completar_" + 3), posPant);
			break;
		case "OffX2":	
			rs.setGUIText(WidowLang.GetText("Completar_" + 0), posPant);
			break;
		case "ConectOff":	
			rs.setGUIText(WidowLang.GetText("Completar_" + 2), posPant);
			break;
		case "OnX2":
			rs.setGUIText(WidowLang.GetText("Completar_" + 1), posPant);
			break;
		case "MhX2":
			// MhX2 shows the same Completar_0 text as OffX2.
			rs.setGUIText(WidowLang.GetText("Completar_" + 0), posPant);
			break;
		case "esperando":
			rs.setGUIText(WidowLang.GetText("IndicacionesPartida_" + 1), posPant);
			break;
		case "tuTurno":
			rs.setGUIText(WidowLang.GetText("IndicacionesPartida_" + 0), posPant);
			break;
		case "repartiendo":
			rs.setGUIText(WidowLang.GetText("IndicacionesPartida_" + 5), posPant);
			break;
		case "armando":
			rs.setGUIText (WidowLang.GetText("IndicacionesPartida_" + 2), posPant);
			break;
		case "primerT":
			rs.setGUIText (WidowLang.GetText ("IndicacionesPartida_" + 3), posPant);
			break;
		case "segundoT":
			rs.setGUIText (WidowLang.GetText ("IndicacionesPartida_" + 4), posPant);
			break;
		case "Buscando":
			rs.setGUIText (WidowLang.GetText ("IndicacionesPartida_" + 8), posPant);
			break;
		case "Reconectando":
			rs.setGUIText (WidowLang.GetText ("IndicacionesPartida_" + 9), posPant);
			break;
			// ADVERTENCIAS EN SPANISH PREVIO A LOS TIMERS
		case "0":
			// Key numbers differ from codes: 4 gives key 3, 6 key 4, 8 key 5, 10 key 7.
			rs.setGUIText (WidowLang.GetText ("Indicaciones_" + 0), posPant);
			stringIndicativo = "0";
			break;
		case "1":
			// NO PROBABLE
			rs.setGUIText (string.Empty, posPant);
			stringIndicativo = string.Empty;
			st = string.Empty;
			break;
		case "2":
			rs.setGUIText (WidowLang.GetText ("Indicaciones_" + 2), posPant);
			stringIndicativo = "2";
			break;
		case "3":
			// NO PROBABLE
			rs.setGUIText (string.Empty, posPant);
			stringIndicativo = string.Empty;
			st = string.Empty;
			break;
		case "4":
			rs.setGUIText (WidowLang.GetText ("Indicaciones_" + 3), posPant);
			stringIndicativo = "4";
			break;
		case "5":
			//NO PROBABLE
			rs.setGUIText (string.Empty, posPant);
			stringIndicativo = string.Empty;
			st = string.Empty;
			break;
		case "7":
			//NO PROBABLE
			rs.setGUIText (string.Empty, posPant);
			stringIndicativo = string.Empty;
			st = string.Empty;
			break;
		case "6":
			rs.setGUIText (WidowLang.GetText ("Indicaciones_" + 4), posPant);
			stringIndicativo = "6";
			break;
		case "8":
			rs.setGUIText (WidowLang.GetText ("Indicaciones_" + 5), posPant);
			stringIndicativo = "8";
			break;
		case "9":
			rs.setGUIText (string.Empty, posPant);
			stringIndicativo = string.Empty;
			st = string.Empty;
			break;
		case "10":
			rs.setGUIText (WidowLang.GetText ("Indicaciones_" + 7), posPant);
			stringIndicativo = "10";
			break;
		case "12":
			// Code 12 shows text but records no stringIndicativo, while st stays 12 for the result
			// phrase.
			rs.setGUIText (WidowLang.GetText ("Indicaciones_" + 8), posPant);
			stringIndicativo = string.Empty;
			break;
		}

		rs.setFraseResultado(st);
	}
	public void sacarIndicacion(){
		Debug.Log ("sacarIndicacion()");
		rs.setGUIText(string.Empty, new Vector2(100,3));
		rs.setFraseResultado(string.Empty);
	}
	public string getStringIndicativo(){
		return stringIndicativo;
	}
}
