/*
 * Sets up goal effects. It moves every particle emitter to one point and tints an emissive
 * material by team name. It then fires confetti through papelitosManager together with a fresh
 * burst from each emitter.
 */
using UnityEngine;

public class ParticulasManager : MonoBehaviour {

	public ParticleEmitter[] particula;
	public papelitosManager papelitosGol;
	public Transform partColor;
	// Use this for initialization
	void Start () {	 
		
	}
	
	// Update is called once per frame
	void Update () {	
		
	}
	
	public void setPosicionar(Vector3 pos){
		foreach(ParticleEmitter p in particula){
			p.transform.position = pos;
		}
	}
	
	public void setPapelitosCancha(string eq, int cantidad){
		
	}

	public void setColorParticula(string eq){	
		papelitosGol.setColorPapelitos(eq);
		// "EquipoA" gives blue and "EquipoB" gives red. Any other name, null included, falls
		// through to yellow.
		if(eq == "EquipoA"){
			partColor.GetComponent<Renderer>().material.SetColor("_EmisColor",Color.blue);
		}else if(eq=="EquipoB"){
			partColor.GetComponent<Renderer>().material.SetColor("_EmisColor",Color.red);
		}else{
			partColor.GetComponent<Renderer>().material.SetColor("_EmisColor",Color.yellow);
		}
	}
	
	public void setDisparaParticulas(bool b){
		if(b){
			setTiraPapelitosGol();
			foreach(ParticleEmitter p in particula){
				// The clear runs before Emit so leftover particles from the last burst don't mix
				// with the new one.
				p.ClearParticles();
				p.Emit();
			}
		}
	}
	
	public void setTiraPapelitosGol(){
		if(papelitosGol!=null){
			papelitosGol.setTirarPapelitos();
		}
	}

}
