using UnityEngine;

public class TutorialButtonPositioner : MonoBehaviour {

	// Use this for initialization
	void Start () {
	}
}
