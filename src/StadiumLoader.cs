/*
 * Picks one stadium prefab on wake and places it under the scenery reference at local origin and
 * unit scale. It then moves its light object up one level and destroys the old stadium if one is
 * set.
 */
using UnityEngine;
using System.Collections.Generic;

public class StadiumLoader : MonoBehaviour
{
    public List<GameObject> stadiums;
    public GameObject SceneryRef;

    public GameObject OldStadiumToRemove;
    void Awake()
    {
        // The tutorial forces index 0 and online play picks at random; an offline index past the
        // list end is replaced by a random one.
        int stadiumID = OnlineOffline.getJugarNivelH();

        if (GameState.instance.isTutorial)
            stadiumID = 0;
        else
        {
            if (OnlineOffline.IsOnlineNow)
                stadiumID = Random.Range(0, stadiums.Count);

            if (stadiumID >= stadiums.Count)
            {
                Debug.LogError("Stadium out of range, finding new one");
                stadiumID = Random.Range(0, stadiums.Count);
            }
        }

        var stadium = Instantiate(stadiums[stadiumID]) as GameObject;
        stadium.transform.parent = SceneryRef.transform;
        stadium.transform.localPosition = Vector3.zero;
        stadium.transform.localScale = new Vector3(1, 1, 1);

        // Reparents the named light child to the scenery's parent, so it no longer sits under the
        // stadium.
        var luces = stadium.transform.Find("Estadio-BASE_light (1)").gameObject;
        luces.transform.parent = SceneryRef.transform.parent;

        if (OldStadiumToRemove)
            Destroy(OldStadiumToRemove);
        
    }
}
