// Stands in for Unity Ads 2.x/3.x (namespace UnityEngine.Advertisements), as AdsManager uses it.
// No ad is ever ready here unless a test sets Advertisement.TestReady. Show answers through
// ShowOptions.resultCallback on the next frame (after the ad "played"), as Unity Ads answers once
// the ad closes: with TestResult when an ad was ready, with Failed when none was.
using System;

namespace UnityEngine.Advertisements
{
    public enum ShowResult { Failed, Skipped, Finished }

    public class ShowOptions
    {
        public Action<ShowResult> resultCallback { get; set; }
    }

    public static class Advertisement
    {
        // Tests only.
        public static bool TestReady;
        public static ShowResult TestResult = ShowResult.Finished;

        public static bool IsReady() { return TestReady; }

        public static void Show(string placementId, ShowOptions showOptions)
        {
            Engine.Print($"ad: show {placementId}");
            Action<ShowResult> callback = showOptions?.resultCallback;
            if (callback == null) return;
            var go = new GameObject("UnityAdsCallback");
            Object.DontDestroyOnLoad(go);
            var answer = go.AddComponent<AdAnswer>();
            answer.callback = callback;
            answer.result = TestReady ? TestResult : ShowResult.Failed;
        }

        internal static void Reset()
        {
            TestReady = false;
            TestResult = ShowResult.Finished;
        }
    }

    // Carries one Show's answer to the next frame, then goes away.
    internal class AdAnswer : MonoBehaviour
    {
        internal Action<ShowResult> callback;
        internal ShowResult result;

        void Update()
        {
            Action<ShowResult> cb = callback;
            callback = null;
            Destroy(gameObject);
            if (cb != null) cb(result);
        }
    }
}
