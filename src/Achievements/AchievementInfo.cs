/*
 * Describes one achievement whose unlocked state lives in PlayerPrefs under its own key, set to 1
 * once unlocked. Unlocking also reports the ID to the platform through GoogleAchievements.
 */
using System;
using UnityEngine;

namespace Achievements
{
    [Serializable]
    public class AchievementInfo
    {
        private string _name;
        private string _description;

        private string _playerPrefsName;
        private string _achievementID;

        public AchievementInfo(string name, string description, string prefsname, string achievementID)
        {
            _name = name;
            _description = description;
            _playerPrefsName = prefsname;
            _achievementID = achievementID;
        }

        public string Name
        {
            get { return _name; }
        }
        public string Description
        {
            get { return _description; }
        }

        public bool IsUnlocked
        {
            // A key that was never set reads as 0, so it counts as locked.
            get { return (PlayerPrefs.GetInt(_playerPrefsName) == 1); }
        }

        private void UnlockGooglePlayAchievement()
        {
            GoogleAchievements.UnlockGooglePlayAchievement(_achievementID);
        }
        
        public void UnlockAchievement()
        {
            // Returning early keeps repeat calls from reporting the unlock to the platform again.
            if (PlayerPrefs.GetInt(_playerPrefsName) == 1)
                return;

            PlayerPrefs.SetInt(_playerPrefsName, 1);
            UnlockGooglePlayAchievement();
            // Save writes the flag to disk so the unlock outlasts the session.
            PlayerPrefs.Save();
        }
    }
}
