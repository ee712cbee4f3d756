/*
 * On Awake, sets the camera's orthographic size from the screen's aspect ratio, whatever the
 * orientation.
 */
using UnityEngine;

public class TamanioCamara : MonoBehaviour {

	void Awake() {
        int ladoMayor = Screen.width;
        int ladoMenor = Screen.height;

        // Sorting the sides lets portrait and landscape pick the same size.
        if (Screen.width > Screen.height){
            ladoMayor = Screen.width;
            ladoMenor = Screen.height;
        }
        else {
            ladoMenor = Screen.width;
            ladoMayor = Screen.height;
        }

        //R L = 640/360 = 2
        //R SAM TAB7 = 1280/800 = 1.60
        //R SAM TAB7 PLUS = 1920 / 1200 = 1.6 (1.8)
        //R G PAD 8.3 = 2560 / 1600 = 1.6 (1.7) (1.75)
        //R G PHO 4 = 1280/ 768 = 1.6/7
        //R XPER S = 960 / 540 = 1.7
        //R HTCONEX = 1920 / 1080 = 1.7

        if (ladoMayor > ladoMenor + (ladoMayor/2.5f))
        { 
            // Taken when the long side exceeds 1.667 times the short one, such as 640x360 (1.78).
            // A ratio from 1.4 to 1.667, such as 1280x800 (1.6), gets 1.1, and anything squarer
            // gets 1.26.
            Debug.Log("camera.orthographicSize 0.97f");
            GetComponent<Camera>().orthographicSize = 0.97f;
        }
        else if (ladoMayor > ladoMenor + (ladoMayor/3.5f))
        {
            GetComponent<Camera>().orthographicSize = 1.1f;
            Debug.Log("camera.orthographicSize 1.1f");
        }
        else{

            GetComponent<Camera>().orthographicSize = 1.26f;
            Debug.Log("camera.orthographicSize 1.2f");
        }
    }

}
