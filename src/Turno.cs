using UnityEngine;

// Marca de la barra que dice de que equipo es el turno.
public class Turno : MonoBehaviour {

	public EquipoAoB equipo;
	public tk2dSprite sprite;

	public void setTurno(string eq){
		sprite.GetComponent<Renderer>().enabled = eq == equipo.ToString();
	}
}
