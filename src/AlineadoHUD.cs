/*
 * Pins four HUD anchors to the main camera's visible edges once, in Awake. The left and right
 * anchors slide horizontally to the screen sides, inset by offsetMargen; the top anchor goes to
 * the upper-left corner and the bottom one to the lower-right. The world-space side edges are kept
 * for getDistanciaParaCartas.
 */
using UnityEngine;

public class AlineadoHUD : MonoBehaviour
{
    public static AlineadoHUD instance;

    float margenIzq;
    float margenDer;
    public Transform mIzq;
    public Transform mDer;
    public Transform mUp;
    public Transform mDown;
    

    public float offsetMargen = 0.25f;
    void Awake()
    {
        if (instance != null)
            Debug.LogError("Carrousel already have an instance");
        instance = this;

        margenIzq = Camera.main.ViewportToWorldPoint(new Vector3(0.0f, 0.0f, 0)).x;
        margenDer = Camera.main.ViewportToWorldPoint(new Vector3(1.0f, 0.0f, 0)).x;


        mIzq.position = new Vector3(margenIzq + offsetMargen, mIzq.position.y, mIzq.position.z);
        mDer.position = new Vector3(margenDer - offsetMargen, mDer.position.y, mDer.position.z);

        float topMargin = Camera.main.ViewportToWorldPoint(new Vector3(0.0f, 1f, 0)).y;
        float botMargin = Camera.main.ViewportToWorldPoint(new Vector3(0.0f, 0.0f, 0)).y;

        mUp.position = new Vector3(margenIzq+ offsetMargen, topMargin - offsetMargen, mUp.position.z);
        mDown.position = new Vector3(margenDer - offsetMargen, botMargin + offsetMargen, mDown.position.z);


    }

    public float getDistanciaParaCartas()
    {

        // Visible width minus 3: with edges at -5 and 5 this gives 7.
        return margenDer - margenIzq - 3;
    }
}
