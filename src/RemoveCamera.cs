/*
 * Disables the Camera on this object as soon as it wakes.
 */
using UnityEngine;

public class RemoveCamera : MonoBehaviour
{

    void Awake()
    {
        GetComponent<Camera>().enabled = false;
    }
}
