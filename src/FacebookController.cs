using Facebook.Unity;

/// <summary>
/// Sends analytics events as Facebook app events.
/// </summary>
public static class FacebookController
{
    public static void SendAnalytics(string eventName)
    {
        FB.LogAppEvent(eventName);
    }
}
