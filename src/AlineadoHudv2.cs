/*
 * Once on wake, moves the two HUD anchors to fixed fractions of the main camera's screen width,
 * keeping their own y and z.
 */
using UnityEngine;

public class AlineadoHudv2 : MonoBehaviour {
    float margenIzq;
    float margenDer;
    public Transform mIzq;
    public Transform mDer;

    public float offsetMargen = 0.1f;
    void Awake()
    {

        // With offsetMargen 0.1 on a 1000-pixel-wide camera, the anchors go to the world x of
        // pixels 100 and 900.
        margenIzq = Camera.main.ScreenToWorldPoint(new Vector3(Camera.main.pixelWidth * offsetMargen, 0.0f,0)).x;
        margenDer = Camera.main.ScreenToWorldPoint(new Vector3(Camera.main.pixelWidth * (1-offsetMargen), 0.0f,0)).x;

        mIzq.position = new Vector3(margenIzq, mIzq.position.y, mIzq.position.z);
        mDer.position = new Vector3(margenDer, mDer.position.y, mDer.position.z);


    }
 }
