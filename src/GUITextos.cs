/*
 * Sizes a GUIText at screen height divided by fuenteSize and pins it to the screen position of a
 * world transform, shrinking text that spans several lines.
 */
using UnityEngine;

public class GUITextos : MonoBehaviour {
	
	public GUIText textG;
	public Transform posGUIText;
	private int fuenteSize = 10;


	void Start () {
		textG.fontSize = Screen.height/fuenteSize;
		
		setPosGUIText();
	}
	
	public void setPosGUIText(){
		textG.pixelOffset = Camera.main.WorldToScreenPoint(posGUIText.position);
	}
	
	public void setTexto(string s){
		textG.fontSize = Screen.height/fuenteSize;
		textG.text = s;	
	}
	public void setTextoAutoAjustable(string s){

		textG.fontSize = Screen.height/fuenteSize;
		textG.text = s;	

		// Counts lines, not newlines. Up to 2 lines keep full size, 3 lines scale by 0.85, 4 by
		// 0.65 and 5 or more by 0.55; at 1080 pixels high and fuenteSize 10, 3 lines give 91.
		int cant_enter = 1;
		for(int i = 0; i < s.Length; i++){
			if(s[i] == '\n'){
				cant_enter++;
			}
		}

		if(cant_enter > 2 && cant_enter <= 3){
			textG.fontSize =(int) (textG.fontSize* 0.85f) ;
		}else if(cant_enter > 3 && cant_enter <= 4){
			textG.fontSize =(int) (textG.fontSize* 0.65f) ;
		}else if(cant_enter > 4){
			textG.fontSize =(int) (textG.fontSize* 0.55f) ;
		}

	}

	public void setSize(int i){
		fuenteSize = i;
		textG.fontSize = Screen.height/fuenteSize;
	}
}
