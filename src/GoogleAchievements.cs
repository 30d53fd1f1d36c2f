using UnityEngine;

public class GoogleAchievements
{
    public static void UnlockGooglePlayAchievemnt(string _achievementID)
    {
        // 100 means fully completed; the callback ignores whether the report succeeded.
        UnityEngine.Social.ReportProgress(_achievementID, 100, success => { });
    }
}
