/*
 * Switches a tk2d sliced panel between named shield sprites and resizes it to the chosen sprite's
 * bounds. An optional child renderer is shown only for the "Opciones" style.
 */
using UnityEngine;

public class Escudo : MonoBehaviour
{
    Vector2 final;
    Vector2 opciones;
    Vector2 jugarXfa;

    Vector2 seguirOnOff;

    bool esOpciones;

    public Transform opc;

    public tk2dSlicedSprite sprite;

    void Awake()
    {
        final = new Vector2(0, 0.5f);
        opciones = new Vector2(0, 0);
        jugarXfa = new Vector2(0, 0.5f);
        seguirOnOff = new Vector2(0f, 0.5f);
    }
    public void setEscudo(string esc)
    {
        esOpciones = false;
        Vector2 margExtra = Vector2.zero;
        if (esc == "Opciones")
        {
            sprite.SetSprite("escudoOpciones");
            esOpciones = true;
        }
        else if (esc == "Final")
        {
            sprite.SetSprite("escudoFinal");
        } else if (esc == "jugarXfa")
        {
            sprite.SetSprite("escudoFinal");
        } else if (esc == "seguirOnOff")
        {
            margExtra = new Vector2(150, 70);
            sprite.SetSprite("escudoOpciones");
        }
        // Bounds times 32 give the sliced dimensions, and "seguirOnOff" adds 150 by 70. An
        // unrecognised name keeps the current sprite but still resizes and shows it.
        sprite.dimensions = (Vector2)sprite.CurrentSprite.GetBounds().size * 32f +  margExtra;
        seVisible(true);
    }
    public void seVisible(bool b)
    {
        GetComponent<Renderer>().enabled = b;

        // The child stays hidden unless the last setEscudo call was "Opciones", even when b is
        // true.
        if (opc != null)
            opc.GetComponent<Renderer>().enabled = esOpciones && b;
    }

}
