// Stand-in for what the phone gives the game: the store app (Application.OpenURL), the games
// platform (Social), the network (WWW, a real GET) and Android's Java classes, as a phone with
// no other app installed unless the host adds its package id.
using System;
using System.Collections.Generic;
using System.Net.Http;
using UnityEngine.SocialPlatforms;

namespace UnityEngine
{
    public static class Application
    {
        public static void OpenURL(string url)
        {
            Debug.Log("Open URL: " + url + " (no store app here)");
        }
    }

    public static class Social
    {
        private static readonly Local _platform = new Local();

        public static void ReportProgress(string achievementID, double progress, Action<bool> callback)
        {
            _platform.Report("progress " + progress + " of achievement " + achievementID, callback);
        }

        public static void ReportScore(long score, string board, Action<bool> callback)
        {
            _platform.Report("score " + score + " to leaderboard " + board, callback);
        }
    }

    public class WWW
    {
        public WWW(string url)
        {
            try
            {
                using (var client = new HttpClient { Timeout = TimeSpan.FromSeconds(10) })
                {
                    client.GetAsync(url).GetAwaiter().GetResult().EnsureSuccessStatusCode();
                }
            }
            catch (Exception e)
            {
                error = e.Message;
            }
        }

        public string error { get; private set; }

        /// <summary>The GET above has already let its connection go.</summary>
        public void Dispose()
        {
        }
    }

    public class AndroidJavaObject
    {
        public static readonly HashSet<string> InstalledPackages = new HashSet<string>();

        public AndroidJavaObject(string className)
        {
        }

        public T Call<T>(string methodName, params object[] args)
        {
            if (methodName == "getPackageManager")
                return (T)(object)new AndroidJavaObject("android.content.pm.PackageManager");
            if (methodName == "getLaunchIntentForPackage" && InstalledPackages.Contains((string)args[0]))
                return (T)(object)new AndroidJavaObject("android.content.Intent");
            return default(T);
        }
    }

    public class AndroidJavaClass : AndroidJavaObject
    {
        public AndroidJavaClass(string className) : base(className)
        {
        }

        public T GetStatic<T>(string fieldName)
        {
            return fieldName == "currentActivity" ? (T)(object)new AndroidJavaObject("android.app.Activity") : default(T);
        }
    }
}

namespace UnityEngine.SocialPlatforms
{
    /// <summary>The games platform as this machine has it: none signed in, so a report is logged and fails.</summary>
    public class Local
    {
        internal void Report(string what, Action<bool> callback)
        {
            Debug.Log("Games platform: " + what + " (no platform here)");
            callback(false);
        }
    }
}
