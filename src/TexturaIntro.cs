/*
 * Holds one texture field, t2, set in the inspector; Awake does nothing.
 */
using UnityEngine;

public class TexturaIntro : MonoBehaviour {

    public Texture t2;

	void Awake () {
	}
}
