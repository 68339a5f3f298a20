// Stand-in for Unity Ads (UnityEngine.Advertisements): supported and always ready; no ad is shown —
// each Show ends at once as Finished (or as a test sets Result), calling the options' resultCallback
// before Show returns.
using System;

namespace UnityEngine.Advertisements
{
    public static class Advertisement
    {
        public enum DebugLevel
        {
            NONE = 0
        }

        public static DebugLevel debugLevel { get; set; }
        public static bool allowPrecache { get; set; }

        // What each Show reports.
        public static ShowResult Result = ShowResult.Finished;

        public static bool isSupported
        {
            get { return true; }
        }

        public static void Initialize(string appId, bool testMode)
        {
        }

        public static bool isReady()
        {
            return true;
        }

        public static bool isReady(string zoneId)
        {
            return true;
        }

        public static void Show(string zoneId, ShowOptions options)
        {
            if (options != null && options.resultCallback != null)
            {
                options.resultCallback(Result);
            }
        }
    }

    public class ShowOptions
    {
        public bool pause { get; set; }
        public Action<ShowResult> resultCallback { get; set; }
    }

    public enum ShowResult
    {
        Failed,
        Finished
    }
}
