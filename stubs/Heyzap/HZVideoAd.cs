// Stand-in for the Heyzap ad network: an ad is on hand until it is shown, and Fetch brings another;
// it logs what it is asked to do and shows nothing.
using UnityEngine;

namespace Heyzap
{
    public static class HZVideoAd
    {
        static bool available = true;
        public static int Shown;

        public static void Fetch()
        {
            available = true;
            Debug.Log("Heyzap: video ad fetched");
        }

        public static bool IsAvailable() { return available; }

        public static void Show()
        {
            Shown++;
            available = false;
            Debug.Log("Heyzap: video ad shown");
        }
    }
}
