using UnityEngine;

// Cartel de espera ("WaitingText") mientras se busca rival o se carga el partido.
public class PopUpHint : MonoBehaviour {

	public void Show(){
		gameObject.SetActive(true);
	}

	public void Hide(){
		gameObject.SetActive(false);
	}
}
