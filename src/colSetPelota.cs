using UnityEngine;

public class colSetPelota : MonoBehaviour {
	public colliderGuantesArq llamaPelotas;
	public Transform[] Colliders;

	public bool okAM2;
	

	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	public void OnTriggerEnter(Collider ColJugador) {
	}

	
}
