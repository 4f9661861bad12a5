// Stand-in for the ad network (UnityEngine.Advertisements): only the members the game calls, written from its
// callers. Plain: no ad is fetched or played; the start says whether an ad is ready and how showing it ends.
using System;

namespace UnityEngine.Advertisements
{
    public enum ShowResult
    {
        Failed,
        Skipped,
        Finished
    }

    /// <summary>
    /// How a shown ad reports its end.
    /// </summary>
    public class ShowOptions
    {
        public Action<ShowResult> resultCallback { get; set; }
    }

    /// <summary>
    /// Shows ads by placement. Ready and NextResult are the start's settings: every placement is ready or none is
    /// (none by default), and every ad shown ends with NextResult (Finished by default).
    /// </summary>
    public static class Advertisement
    {
        public static bool Ready { get; set; }
        public static ShowResult NextResult { get; set; } = ShowResult.Finished;

        public static bool IsReady(string placementId)
        {
            return Ready;
        }

        public static void Show(string placementId, ShowOptions options)
        {
            options.resultCallback?.Invoke(NextResult);
        }
    }
}
