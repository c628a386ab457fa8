// Stand-in for the Facebook SDK for Unity (Facebook.Unity), not the SDK's code: an app event is
// written to the log and sent nowhere.
namespace Facebook.Unity
{
    public static class FB
    {
        public static void LogAppEvent(string logEvent) { UnityEngine.Debug.Log("App event: " + logEvent); }
    }
}
