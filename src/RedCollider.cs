/*
 * Plays the "Red" sound whenever an object tagged "Pelota" starts colliding with this one.
 */
using UnityEngine;

public class RedCollider : MonoBehaviour
{
    void OnCollisionEnter(Collision collision)
    {
        if (collision.gameObject.tag == "Pelota")
        {
			Debug.Log("Sonido Red");
            AudioManager.instance.PlaySfx("Red");
        }
    }
}
