using UnityEngine;

// Boton de dos estados sobre el boton de 2D Toolkit.
public class uiToggleButton : MonoBehaviour {

	public tk2dUIToggleButton buttonScript;
	public tk2dSprite onSprite;
	public tk2dSprite offSprite;

	public void SetSprites(string spriteOff, string spriteOn){
		offSprite.SetSprite(spriteOff);
		onSprite.SetSprite(spriteOn);
	}
}
