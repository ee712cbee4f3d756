/*
 * Shows one cell of an avatar texture sheet by shifting its UV offset, with four columns 0.25 wide
 * and rows picked by vert0a1 and team tag.
 */
using UnityEngine;

public class Avatar : MonoBehaviour
{
    public void setImagenAvatar(int hor0a3, int vert0a1)
    {
        // Team A adds 0.25 to v, so vert0a1=1 gives v 0.75 for team A and 0.5 otherwise.
        if(tag==EquipoAoB.EquipoA.ToString())
            GetComponent<Renderer>().material.SetTextureOffset("_MainTex", new Vector2(hor0a3 * 0.25f, vert0a1 * 0.5f + 0.25f));
        else
            GetComponent<Renderer>().material.SetTextureOffset("_MainTex", new Vector2(hor0a3 * 0.25f, vert0a1 * 0.5f));
        
        setVisible(true);
    }
    public void setVisible(bool b)
    {
        GetComponent<Renderer>().enabled = b;
    }
}
