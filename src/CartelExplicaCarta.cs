/*
 * Card explanation label that shows a localized text for a card type through the ResultadoScreen
 * and sizes its shape through FormaCarta.
 */
using UnityEngine;

public class CartelExplicaCarta : MonoBehaviour {

	public ResultadoScreen rs;
	public FormaCarta fc;

	public int v;

	void Awake(){
		rs.setPosGUIText();
	}
	public void setPosGUIText(){
		rs.setPosGUIText();
	}
	public void mostrarIndicacion(string st){
		rs.setFraseResultado(st);
		fc.setForma(st, new Vector2(100,1.7f), 1f);
		fc.textScript.LineSpacing = -0.5f;
		if (!string.IsNullOrEmpty(st))
		{
			// The text key is built as CardExplication_ plus the shown string; empty input clears
			// the text.
			rs.setGUIText(WidowLang.GetText("CardExplication_" + st));
		}
		else
		{
			rs.setGUIText(string.Empty);
		}
	}

	public void sacarIndicacion(){
		rs.setFraseResultado(string.Empty);
	}
}
