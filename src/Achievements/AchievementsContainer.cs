/*
 * Holds a static list of every achievement the game defines. Each entry pairs a display name and
 * description with a PlayerPrefs key and a platform achievement ID. SetContainer must run before
 * IsAchievementUnlocked, because the list is created only there. Lookups go by display name, so
 * callers must pass names that match exactly.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace Achievements
{
    public static class AchievementsContainer
    {
        private static List<AchievementInfo> _achievementsAvailable;

        public static void SetContainer()
        {
            // Building a new list instead of appending means that calling SetContainer again still
            // yields eleven entries, not duplicates.
            _achievementsAvailable = new List<AchievementInfo>();
            _achievementsAvailable.Add( new AchievementInfo("Gimme Da Cookies!", "Catch 1000 Cookies In Total", "COOKIES_1000", "YOUR_ACHIEVEMENT_ID_01") );
            _achievementsAvailable.Add( new AchievementInfo("I’ll do the dishes later", "Play 2 hours In Total", "HOURS_2", "YOUR_ACHIEVEMENT_ID_02") );
            _achievementsAvailable.Add( new AchievementInfo("One Jar, Hundred Cookies", "Earn 100 Cookies In One Run", "COOKIES_ONE_100", "YOUR_ACHIEVEMENT_ID_03") );
            _achievementsAvailable.Add( new AchievementInfo("Direct Current", "Achieve 230 meters In One Run", "METERS_ONE_230", "YOUR_ACHIEVEMENT_ID_04") );
            _achievementsAvailable.Add( new AchievementInfo("Warp Speed In 3…2…1…", "Run 10 km In Total", "KILOMETERS_10", "YOUR_ACHIEVEMENT_ID_05") );
            _achievementsAvailable.Add( new AchievementInfo("You deserve a twinkie", "Catch 50 special items", "SPECIALS_50", "YOUR_ACHIEVEMENT_ID_06") );
            _achievementsAvailable.Add( new AchievementInfo("Electricity Bill", "Loose 1 milion shield points In Total", "SHIELD_MILLION", "YOUR_ACHIEVEMENT_ID_07") );
            _achievementsAvailable.Add( new AchievementInfo("U want sum Upgrades?", "Buy 30 Upgrades In Total","UPGRADES_30", "YOUR_ACHIEVEMENT_ID_08") );
            _achievementsAvailable.Add( new AchievementInfo("Have you done it on purpose?", "Hit 500 obstacles In Total", "OBSTACLES_500", "YOUR_ACHIEVEMENT_ID_09") );
            _achievementsAvailable.Add( new AchievementInfo("Another brick in the wall", "Hit 12 obstacles in One Run", "OBSTACLES_ONE_12", "YOUR_ACHIEVEMENT_ID_10") );
            _achievementsAvailable.Add( new AchievementInfo("Babysteps", "Run 10 meters In Total", "METERS_ONE_10", "YOUR_ACHIEVEMENT_ID_11") );
        }

        public static bool IsAchievementUnlocked(string name)
        {
            // FirstOrDefault returns null when no entry has this exact name, so an unknown name
            // throws instead of returning false. If names repeat, the first match wins.
            return _achievementsAvailable.FirstOrDefault(a => a.Name == name).IsUnlocked;
        }
    }
}
