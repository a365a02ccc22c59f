// Stand-in for the Unity Ads service (UnityEngine.Advertisements), which is not rebuilt: it answers as a
// service that is there, and an ad shown is only logged and counted. Nothing here sets PlayerPrefs "NoAds".
namespace UnityEngine.Advertisements
{
    public static class Advertisement
    {
        static bool initialized;
        public static int adsShown { get; private set; }
        public static bool isSupported => true;

        public static void Initialize(string gameId) => initialized = true;

        public static bool IsReady() => initialized;

        public static void Show()
        {
            adsShown++;
            Debug.Log("Ad shown");
        }
    }
}
