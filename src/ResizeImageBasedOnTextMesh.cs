/*
 * Widens a tk2d sliced sprite to fit a string's estimated text size; Start caches the sprite and
 * the child text mesh, so RefreshSize works only after Start.
 */
using UnityEngine;
 
public class ResizeImageBasedOnTextMesh : MonoBehaviour {
 
    //***********************************************
    //Initialization
 
    private tk2dTextMesh textMesh;
    private tk2dSlicedSprite sprite;
 
 
    //Calculated variables
 
    public string textToShow;
 
    void Start () {
        sprite = GetComponent<tk2dSlicedSprite>();
        textMesh = GetComponentInChildren<tk2dTextMesh>();
    }
 
    public void RefreshSize(){
        Bounds b = textMesh.GetEstimatedMeshBoundsForString (textToShow);
        // Extents is half the bounds, hence the doubling: extents.x of 1.5 gives 1.5*32*2+80 =
        // 176, and the height is kept.
        sprite.dimensions = new Vector2 (b.extents.x * 32 * 2 + 80, sprite.dimensions.y);
    }
 
}
