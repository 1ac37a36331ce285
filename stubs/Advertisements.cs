// Stands in for Unity Ads 2.x/3.x (namespace UnityEngine.Advertisements), as AdsManager uses it.
// No ad is ever ready here. Show answers Failed through ShowOptions.resultCallback on the next
// frame, as Unity Ads answers once the ad closes.
using System;

namespace UnityEngine.Advertisements
{
    public enum ShowResult { Failed, Skipped, Finished }

    public class ShowOptions
    {
        public Action<ShowResult> resultCallback;
    }

    public static class Advertisement
    {
        public static bool IsReady() => false;

        public static void Show(string placementId, ShowOptions showOptions)
        {
            Engine.Print($"ad: show {placementId}");
            Action<ShowResult> callback = showOptions?.resultCallback;
            if (callback == null) return;
            var go = new GameObject("UnityAdsCallback");
            Object.DontDestroyOnLoad(go);
            go.AddComponent<AdAnswer>().callback = callback;
        }
    }

    // Carries one Show's answer to the next frame, then goes away.
    internal class AdAnswer : MonoBehaviour
    {
        internal Action<ShowResult> callback;

        void Update()
        {
            Destroy(gameObject);
            callback(ShowResult.Failed);
        }
    }
}
