using UnityEngine;

// Cuantas fases avanzo el equipo que ataca (1 a 4).
public class Fases : MonoBehaviour {

	public EquipoAoB equipo;
	public tk2dTextMesh texto;

	public void setFase(string eq, int f){
		if(eq == equipo.ToString()){
			texto.text = WidowLang.GetText("Fase") + " " + f;
		}else{
			texto.text = string.Empty;
		}
	}
}
