using UnityEngine;

public class LocalizationForTextMesh : MonoBehaviour {
	public string TextToChange;
	private tk2dTextMesh textMesh;

	// Use this for initialization
	void Start () {
		// Needs a tk2dTextMesh on this GameObject, or the next line throws; the text is set only
		// once here.
		textMesh = GetComponent<tk2dTextMesh> ();
		textMesh.text = WidowLang.GetText (TextToChange);
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
