using UnityEngine;

/// <summary>
/// An in-scene reference to the main camera
/// </summary>
public class MainCameraReference : MonoBehaviour
{
    /// <summary>
    /// The camera
    /// </summary>
    public GameObject mainCamera;
}
