/*
 * Pulses a tk2d sprite between scale 1 and 1.25 while enabled, alternating grow and shrink phases
 * timed from escTime.
 */
using UnityEngine;

public class AnimacionesBase : MonoBehaviour {
    private bool crecer;
    private float escTime;
    private Vector3 scaleOriginal;
    public tk2dSprite sprite;
    private Vector3 escalado;
    void Awake()
    {
        scaleOriginal = new Vector3(1, 1, 1);
        escalado = new Vector3(1, 1, 1)*1.25f;

    }
    /// <summary>
    /// Turning on restarts with a grow phase timed from now; turning off hides the renderer, stops
    /// Update and restores scale 1.
    /// </summary>
    public void setActivarLoop(bool b)
    {
        GetComponent<Renderer>().enabled = b;
        crecer = b;
        enabled = b;
        escTime = Time.time;
        if (!b)
            sprite.scale = scaleOriginal;
    }
    void Update()
    {
        if (crecer)
        {
            // Lerp clamps at t=1, so at rate 0.7 per second a phase reaches its target about 1.43
            // seconds after escTime, then flips direction.
            if(sprite.scale.x<escalado.x)
                sprite.scale = Vector3.Lerp(scaleOriginal, escalado, (Time.time - escTime) * 0.7F);
            else
            {
                escTime = Time.time;
                crecer = false;
               
            }
        }

        else
        {
            if (sprite.scale.x > scaleOriginal.x)
                sprite.scale = Vector3.Lerp(escalado,scaleOriginal , (Time.time - escTime) * 0.7F);
            else
            {
                escTime = Time.time;
                crecer = true;
   
            }
        }

    }
}
