/*
 * Slides a shape label in horizontally from just outside its resting spot whenever a non-empty
 * shape is set. An empty shape hides the label and stops its Update.
 */
using UnityEngine;

public class Etiqueta : MonoBehaviour
{
    public FormaCarta formaEt;
    float timerScale;
    bool visible;
    Vector3 scaleOriginal;
    public tk2dSlicedSprite sprite;
    Vector3 targetPos;
    Vector3 initPos;
    bool animDone;

    int valorI = 100;
    void Awake()
    {
        scaleOriginal = transform.localScale;
    }
        

    public void setEtiqueta(string forma)
    {
        animDone = false;
        // A zero initPos means the positions are not yet captured. The start lies one sprite width
        // (dimensions divided by 32) further out, on whichever side of x=0 the label sits.
        if(initPos == Vector3.zero)
        {
            targetPos = transform.position;
            if (transform.position.x < 0)
                initPos = new Vector3(targetPos.x - sprite.dimensions.x / 32f, targetPos.y, targetPos.z);
            else
                initPos = new Vector3(targetPos.x + sprite.dimensions.x / 32f, targetPos.y, targetPos.z);
        }

        formaEt.setForma(forma, new Vector2(4.5f, valorI), 0.7f);

        if (forma != "")
            visible = true;
        else
            visible = false;

        transform.position = initPos;
        GetComponent<Renderer>().enabled = visible;
        enabled = visible;
        timerScale = 0;

    }
    void Update()
    {
        if (GetComponent<Renderer>().enabled == true)
        {
            if(!animDone && timerScale < 1)
            {
                transform.position = initPos + (targetPos - initPos) * timerScale;
                // Progress grows three per second, so the slide lasts about a third of a second
                // before snapping to targetPos.
                timerScale += Time.deltaTime * 3;
                
            } else if (!animDone)
            {
                transform.position = targetPos;
                animDone = true;
            }
        }

    }
}
