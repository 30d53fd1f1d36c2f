/*
 * Reports an achievement to Unity's Social API as 100 percent complete and ignores whether the
 * report succeeded.
 */
using UnityEngine;

public class GoogleAchievements
{
    public static void UnlockGooglePlayAchievement(string achievementID)
    {
        UnityEngine.Social.ReportProgress(achievementID, 100, success => { });
    }
}
