/*
 * Accepts a subject and body and discards both, since Log has no body.
 */
using UnityEngine;

public class DebugLogger : MonoBehaviour
{
    public static void Log(string subject, string body) { 
    }
}
