/*
 * Shows a team's flag on this object by picking a cell of a four-by-two texture grid from the team
 * name and the object's name, then shows or hides the renderer. setBanderaRival passes the
 * opposite team on to setBandera.
 */
using UnityEngine;

public class RibbonManager : MonoBehaviour
{
	public EscalarBandera escB;

	void Start()
	{
		// Only BanderaCtral fetches escB here; for BanderaCtralDT, setBandera depends on escB
		// being set in the inspector.
		if (gameObject.name == "BanderaCtral") {
			escB = gameObject.GetComponent<EscalarBandera>();		
		}
	}

	public void setBanderaRival(string eq, bool b){
		// Any string other than EquipoA's name counts as team B, so the flag shown is team A's.
		if (eq == EquipoAoB.EquipoA.ToString ()) {
			setBandera (EquipoAoB.EquipoB.ToString (), b);
		} else {
			setBandera (EquipoAoB.EquipoA.ToString (), b);
		}
	}

	public void setBandera(string eq, bool b){
		Vector2 offset = new Vector2();
		// Each cell is a quarter wide and half high; team A uses the row at y 0 and any other team
		// string the row at y 0.5.
		Vector2 medida = new Vector2 (0.25f, 0.5f);
		if (eq == EquipoAoB.EquipoA.ToString ()) {
			offset.y = 0;
		} else {
			offset.y = 0.5f;
		}
		if (gameObject.name == "BanderaIzq" || gameObject.name == "BanderaIzqDT") {
			offset.x = 0.75f;
			gameObject.GetComponent<Renderer>().material.SetTextureScale ("_MainTex", medida);
			gameObject.GetComponent<Renderer>().material.SetTextureOffset ("_MainTex", offset);
		}else if(gameObject.name == "BanderaDer" || gameObject.name == "BanderaDerDT"){
			offset.x = 0;
			gameObject.GetComponent<Renderer>().material.SetTextureScale ("_MainTex", medida);
			gameObject.GetComponent<Renderer>().material.SetTextureOffset ("_MainTex", offset);
		}else if(gameObject.name == "BanderaCtral" || gameObject.name == "BanderaCtralDT"){
			// The central flag keeps its current texture scale and has EscalarBandera resize it
			// instead.
			offset.x = 0.25f;
			gameObject.GetComponent<Renderer>().material.SetTextureOffset ("_MainTex", offset);
			escB.escalarBandera();
		}
		// Visibility is applied for every object name, even one that matches no branch.
		setVisible (b);
	}
	public void setVisible(bool b){
		gameObject.GetComponent<Renderer>().enabled = b;
	}

	// Update is called once per frame
	void Update ()
	{	
	}
}
