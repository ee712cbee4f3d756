using UnityEngine;
using System.Collections.Generic;

// Mazos que se mandan al empezar el partido (en el objeto "DontDestroy"): indices del Mazo separados por comas.
// Las especiales no se reponen y un partido reparte seis veces, dos especiales por vez: cada mazo lleva todas.
public class MazoCartasPlayer : MonoBehaviour {

	private Mazo mazo = new Mazo();

	private string getMazoCompleto(){
		List<string> cartas = new List<string>();
		for(int i = 0; i < mazo.getLargoDeLista(); i++){
			cartas.Add(mazo.getIdCarta(i) + string.Empty);
		}
		return string.Join(",", cartas.ToArray());
	}

	public string getCartasMazoPlyr(){
		return getMazoCompleto();
	}

	public string getCartasMazoTuto(){
		return getMazoCompleto();
	}

	public string getCartasMazoHistoria(){
		return getMazoCompleto();
	}
}
