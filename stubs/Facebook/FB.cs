// Stand-in for the Facebook SDK's FB: the game never initialises it, so it stays uninitialised.
using UnityEngine;

public static class FB
{
    public static bool IsInitialized { get; private set; }

    public static void Logout() { Debug.Log("Facebook: logout"); }
}
