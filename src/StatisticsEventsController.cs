/*
 * Turns scores and level steps into bucketed analytics event names and sends them through
 * FacebookController.
 */
using UnityEngine;

public static class StatisticsEventsController
{
    public static void SendPlayerImprovedHighestScore(int newBestScore)
    {
        string eventName = "user_hightscore_";

        // Buckets of 10 up to 100, counted from value - 1: 37 gives "user_hightscore_31-40", exactly
        // 100 gives "91-100" and 0 gives "1-10".
        if (newBestScore <= 100)
        {
            eventName += ((newBestScore - 1) / 10) * 10 + 1;
            eventName += "-";
            eventName += ((newBestScore - 1) / 10 + 1) * 10;
        }
        else
        if (newBestScore <= 1000)
        {
            // Buckets of 100 up to 1000: 350 gives "301-400" and 1000 gives "901-1000".
            eventName += ((newBestScore - 1) / 100) * 100 + 1;
            eventName += "-";
            eventName += ((newBestScore - 1) / 100 + 1) * 100;
        }
        else
        if (newBestScore <= 2000)
        {
            // Scores from 1001 to 2000 share one bucket, and anything above that goes to "2001+".
            eventName += "1001-2000";
        }
        else
        {
            eventName += "2001+";
        }

        FacebookController.SendAnalytics(eventName);
    }

    public static void SendLevelStep(int levelStep)
    {
        // Uses the same buckets as the high score, but steps above 1000 all go to "1001+"; 15
        // gives "user_gamestep_11-20" and 150 gives "user_gamestep_101-200".
        string eventName = "user_gamestep_";

        if (levelStep <= 100)
        {
            eventName += ((levelStep - 1) / 10) * 10 + 1;
            eventName += "-";
            eventName += ((levelStep - 1) / 10 + 1) * 10;
        }
        else
        if (levelStep <= 1000)
        {
            eventName += ((levelStep - 1) / 100) * 100 + 1;
            eventName += "-";
            eventName += ((levelStep - 1) / 100 + 1) * 100;
        }
        else
        {
            eventName += "1001+";
        }

        FacebookController.SendAnalytics(eventName);
    }

    public static void SendStartLevel()
    {
        FacebookController.SendAnalytics("user_gameplays"); 
    }

    public static void SendLevelDuration(float duration)
    {
    }


}
