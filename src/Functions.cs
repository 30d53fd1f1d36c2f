/*
 * Provides static helpers for a Unity game: loading scenes by fixed name, reporting leaderboard
 * scores, checking for an app or a network connection, and many coroutines that must be driven
 * through StartCoroutine. Most tweens share one pattern. A progress value i starts at 0 and grows
 * each frame by frame time divided by the duration until it reaches 1. Lerp clamps i, so the last
 * frame lands exactly on the target. A duration of zero or less sets the end value at once without
 * yielding. Scene names must match scenes included in the build.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SocialPlatforms;
using UnityEngine.SceneManagement;

public class Functions
{

    public static void PostScoreToLeaderboard(int score, string leaderboardID)
    {
        // The callback ignores the result, so a failed report is never surfaced to the caller.
        Social.ReportScore(score, leaderboardID, success => { });
    }

    /// <summary>
    /// Reports reachability by requesting a fixed web address and passing true to the callback only
    /// when the request finishes without an error. The request is disposed after the callback runs.
    /// </summary>
    public static IEnumerator CheckInternetConnection(System.Action<bool> action)
    {
        WWW www = new WWW("http://google.com");
        yield return www;
        if (www.error != null)
        {
            action(false);
        }
        else
        {
            action(true);
        }
        www.Dispose();
    }

    /// <summary>
    /// Uses the Android Java bridge to ask the current activity's package manager for a launch
    /// intent. A missing or non-launchable package gives a null intent and returns false.
    /// </summary>
    public static bool IsAppInstalled(string bundleID)
    {
        AndroidJavaClass unityPlayer = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
        AndroidJavaObject currentActivity = unityPlayer.GetStatic<AndroidJavaObject>("currentActivity");
        AndroidJavaObject packageManager = currentActivity.Call<AndroidJavaObject>("getPackageManager");
        AndroidJavaObject launchIntent = null;
        try
        {
            launchIntent = packageManager.Call<AndroidJavaObject>("getLaunchIntentForPackage", bundleID);
        }
        catch (System.Exception e)
        {
            // A thrown Java call is only logged. launchIntent stays null, so the method reports
            // the app as not installed.
            Debug.Log("exception" + e.Message);
        }
        if (launchIntent == null)
            return false;
        return true;
    }

    /// <summary>
    /// Splits the seconds into whole minutes and remainder seconds, truncating the fraction. For
    /// example, 125.7 gives minutes 2 and seconds 5, shown as "02:05". Padding is a minimum width,
    /// so 6000 shows as "100:00".
    /// </summary>
    public static string Timer(float time)
    {
        int minutes = (int)(time / 60);
        int seconds = (int)(time % 60);

        return string.Format("{0:00}:{1:00}", minutes, seconds);
    }

    public static void LoadGame()
    {
        SceneManager.LoadScene("Game");
    }

    public static void LoadMenu()
    {
        SceneManager.LoadScene("MainMenu");
    }

    public static void LoadShop()
    {
        SceneManager.LoadScene("Shop");
    }

    /// <summary>
    /// Starts the load at once. Progress is only followed when the indicator is a Filled image. In
    /// every other case the coroutine ends right after the load begins.
    /// </summary>
    public static IEnumerator LoadSceneAsync(string scene_name, Image loading_indicator = null)
    {
        AsyncOperation async = SceneManager.LoadSceneAsync(scene_name);
        async.allowSceneActivation = true;
        if (loading_indicator != null && loading_indicator.type == Image.Type.Filled)
        {
            while (!async.isDone)
            {
                loading_indicator.fillAmount = async.progress;
                yield return null;
            }
        }
    }

    public static void RateApp()
    {
        // Opens the store page through the market scheme, which is handled by the store app on the
        // device.
        Application.OpenURL("market://details?id=com.example.game");
    }

    /// <summary>
    /// Always fills from 0 up to 1, whatever the image's current fill amount. For example, time 2
    /// at 60 frames per second adds about 0.0083 per frame, so the fill takes roughly 120 frames.
    /// Images that are not of type Filled are left untouched.
    /// </summary>
    public static IEnumerator FillImage(Image image, float time)
    {
        if (image.type == Image.Type.Filled)
        {
            if (time > 0)
            {
                float i = 0.0f;
                float rate = 1.0f / time;
                while (i < 1.0f)
                {
                    i += Time.deltaTime * rate;
                    image.fillAmount = Mathf.Lerp(0.0f, 1.0f, i);
                    yield return null;
                }
            }
            else
            {
                image.fillAmount = 1.0f;
            }
        }
    }

    public static IEnumerator RescaleObject(Transform rescaledObject, Vector3 startScale, Vector3 endScale, float time)
    {
        if (time > 0)
        {
            float i = 0.0f;
            float rate = 1.0f / time;
            while (i < 1.0f)
            {
                i += Time.deltaTime * rate;
                Vector3 currentScale = Vector3.Lerp(startScale, endScale, i);

                rescaledObject.localScale = currentScale;
                yield return null;
            }
        }
        else
        {
            rescaledObject.localScale = endScale;
        }
    }

    /// <summary>
    /// Moves in local space along a straight line plus a vertical arc of bending.y × sin(i·π) ×
    /// 100. The arc is zero at both ends and peaks at the midpoint. For example, bending.y 0.5
    /// lifts the object 50 units at i = 0.5.
    /// </summary>
    public static IEnumerator MoveObjectLocally(Transform objectToMove, Vector3 startPos, Vector3 endPos, Vector3 bending, float time)
    {
        if (time > 0)
        {
            float i = 0.0f;
            float rate = 1.0f / time;
            while (i < 1.0f)
            {
                i += Time.deltaTime * rate;
                Vector3 currentPos = Vector3.Lerp(startPos, endPos, i);
                // Clamp01 keeps the sine input at π or below when the final step overshoots 1, so
                // the arc offset returns to about zero at the end.
                currentPos.y += bending.y * Mathf.Sin(Mathf.Clamp01(i) * Mathf.PI) * 100.0f;
                objectToMove.localPosition = currentPos;
                yield return null;
            }
        }
        else
        {
            objectToMove.localPosition = endPos;
        }
    }

    public static IEnumerator MoveObjectLocallyVertically(Transform objectToMove, Vector3 startPos, Vector3 endPos, Vector3 direction, float time)
    {
        if (time > 0)
        {
            float i = 0.0f;
            float rate = 1.0f / time;
            while (i < 1.0f)
            {
                i += Time.deltaTime * rate;
                Vector3 currentPos = Vector3.Lerp(startPos, endPos, i);
                // The sideways bulge is direction.x × sin(i·π) with no ×100 scale, so direction.x
                // is used directly in local units.
                currentPos.x += direction.x * Mathf.Sin(Mathf.Clamp01(i) * Mathf.PI);
                objectToMove.localPosition = currentPos;
                yield return null;
            }
        }
        else
        {
            objectToMove.localPosition = endPos;
        }
    }

    /// <summary>
    /// Uses the same arc as MoveObjectLocally, but writes world position instead of local position.
    /// </summary>
    public static IEnumerator MoveObject(Transform objectToMove, Vector3 startPos, Vector3 endPos, Vector3 bending, float time)
    {
        if (time > 0)
        {
            float i = 0.0f;
            float rate = 1.0f / time;
            while (i < 1.0f)
            {
                i += Time.deltaTime * rate;
                Vector3 currentPos = Vector3.Lerp(startPos, endPos, i);
                currentPos.y += bending.y * Mathf.Sin(Mathf.Clamp01(i) * Mathf.PI) * 100.0f;
                objectToMove.position = currentPos;
                yield return null;
            }
        }
        else
        {
            objectToMove.position = endPos;
        }
    }

    public static IEnumerator MoveUIObject(RectTransform objectToMove, Vector2 startPos, Vector2 endPos, float time)
    {
        if (time > 0)
        {
            float i = 0.0f;
            float rate = 1.0f / time;
            while (i < 1.0f)
            {
                i += Time.deltaTime * rate;
                Vector2 currentPos = Vector2.Lerp(startPos, endPos, i);
                objectToMove.anchoredPosition = currentPos;
                yield return null;
            }
        }
        else
        {
            objectToMove.anchoredPosition = endPos;
        }
    }

    public static IEnumerator ResizeUIObject(RectTransform objectToResize, Vector2 startSize, Vector2 endSize, float time)
    {
        if (time > 0)
        {
            float i = 0.0f;
            float rate = 1.0f / time;
            while (i < 1.0f)
            {
                i += Time.deltaTime * rate;
                Vector2 currentSize = Vector2.Lerp(startSize, endSize, i);
                objectToResize.sizeDelta = currentSize;
                yield return null;
            }
        }
        else
        {
            objectToResize.sizeDelta = endSize;
        }
    }

    public static IEnumerator ChangeUIImageAlpha(Image image, float startValue, float endValue, float time)
    {
        Color col = image.color;

        if (time > 0)
        {
            float i = 0.0f;
            float rate = 1.0f / time;
            while (i < 1.0f)
            {
                i += Time.deltaTime * rate;
                float alpha = Mathf.Lerp(startValue, endValue, i);
                col.a = alpha;
                image.color = col;
                yield return null;
            }
        }
        else
        {
            col.a = endValue;
            image.color = col;
        }
    }

    public static IEnumerator ChangeUIImageColor(Image image, Color startColor, Color endColor, float time)
    {
        if (time > 0)
        {
            float i = 0.0f;
            float rate = 1.0f / time;
            while (i < 1.0f)
            {
                i += Time.deltaTime * rate;
                Color color = Color.Lerp(startColor, endColor, i);
                image.color = color;
                yield return null;
            }
        }
        else
        {
            image.color = endColor;
        }
    }

    /// <summary>
    /// Each frame lerps from the grid's current padding, not from a fixed start, so every step
    /// starts where the last one stopped. The values are truncated to int on each step.
    /// </summary>
    public static IEnumerator ChangeGridPadding(GridLayoutGroup grid, RectOffset offset, float time)
    {
        if (time > 0)
        {
            float i = 0.0f;
            float rate = 1.0f / time;
            while (i < 1.0f)
            {
                i += Time.deltaTime * rate;

                RectOffset tempPadding = new RectOffset(grid.padding.left, grid.padding.right, grid.padding.top, grid.padding.bottom);
                tempPadding.left = (int)Mathf.Lerp(tempPadding.left, offset.left, i);
                tempPadding.right = (int)Mathf.Lerp(tempPadding.right, offset.right, i);
                tempPadding.top = (int)Mathf.Lerp(tempPadding.top, offset.top, i);
                tempPadding.bottom = (int)Mathf.Lerp(tempPadding.bottom, offset.bottom, i);

                // A new RectOffset is assigned instead of editing the existing one in place.
                // Assigning goes through the padding property setter, which is what makes the
                // layout group rebuild.
                grid.padding = tempPadding;
                yield return null;
            }
        }
        else
        {
            RectOffset padding = new RectOffset(grid.padding.left, grid.padding.right, grid.padding.top, grid.padding.bottom);
            padding.left = offset.left;
            padding.right = offset.right;
            padding.top = offset.top;
            padding.bottom = offset.bottom;

            grid.padding = padding;
        }
    }

    /// <summary>
    /// Fades from fully hidden to fully shown, or the reverse, ignoring the group's current alpha.
    /// </summary>
    public static IEnumerator EnableCanvasGroup(CanvasGroup canv, float time, bool enable)
    {
        float endAlphaValue = enable ? 1 : 0;
        float startAlphaValue = enable ? 0 : 1;

        if (time > 0)
        {
            // When hiding, input is cut off before the fade starts, so a fading group never takes
            // clicks.
            if (!enable)
            {
                canv.interactable = false;
                canv.blocksRaycasts = false;
            }

            float i = 0.0f;
            float rate = 1.0f / time;
            while (i < 1.0f)
            {
                i += Time.deltaTime * rate;
                canv.alpha = Mathf.Lerp(startAlphaValue, endAlphaValue, i);
                yield return null;
            }

            // When showing, input is turned on only after the fade finishes, so the group cannot
            // be clicked while it is still partly transparent.
            if (enable)
            {
                canv.interactable = true;
                canv.blocksRaycasts = true;
            }
        }
        else
        {
            canv.interactable = enable;
            canv.blocksRaycasts = enable;
            canv.alpha = endAlphaValue;
        }
    }

    public static IEnumerator EnableCanvasGroupRealTime(CanvasGroup canv, float time, bool enable)
    {
        float endAlphaValue = enable ? 1 : 0;
        float startAlphaValue = enable ? 0 : 1;

        if (time > 0)
        {
            if (!enable)
            {
                canv.interactable = false;
                canv.blocksRaycasts = false;
            }

            float i = 0.0f;
            float rate = 1.0f / time;
            while (i < 1.0f)
            {
                // Unscaled delta time lets this fade keep running while Time.timeScale is 0, for
                // example during a pause.
                i += Time.unscaledDeltaTime * rate;
                canv.alpha = Mathf.Lerp(startAlphaValue, endAlphaValue, i);
                yield return null;
            }

            if (enable)
            {
                canv.interactable = true;
                canv.blocksRaycasts = true;
            }
        }
        else
        {
            canv.interactable = enable;
            canv.blocksRaycasts = enable;
            canv.alpha = endAlphaValue;
        }
    }

    public static IEnumerator WaitForTriggeredAnimationComplete(Animator anim, string triggerName)
    {
        anim.SetTrigger(triggerName);
        // Waiting to the end of the frame lets the Animator act on the trigger before layer 0's
        // current state is read. The wait then lasts that state's full length, not its remaining
        // time.
        yield return new WaitForEndOfFrame();
        yield return new WaitForSeconds(anim.GetCurrentAnimatorStateInfo(0).length);
    }

    public static IEnumerator WaitForBooleanAnimationComplete(Animator anim, string triggerName, bool parameter)
    {
        anim.SetBool(triggerName, parameter);
        yield return new WaitForEndOfFrame();
        yield return new WaitForSeconds(anim.GetCurrentAnimatorStateInfo(0).length);
    }

    public static IEnumerator RealtimeWaitForTriggeredAnimationComplete(Animator anim, string triggerName)
    {
        anim.SetTrigger(triggerName);
        yield return new WaitForEndOfFrame();
        // The realtime wait ignores Time.timeScale, so it still finishes while the game is paused.
        yield return new WaitForSecondsRealtime(anim.GetCurrentAnimatorStateInfo(0).length);
    }

    public static IEnumerator RealtimeWaitForBooleanAnimationComplete(Animator anim, string triggerName, bool parameter)
    {
        anim.SetBool(triggerName, parameter);
        yield return new WaitForEndOfFrame();
        yield return new WaitForSecondsRealtime(anim.GetCurrentAnimatorStateInfo(0).length);
    }

    /// <summary>
    /// Rounds up to the next multiple of ten: 23 gives 2.3, ceiled to 3, so 30; 30 stays 30; −7
    /// gives −0.7, ceiled to 0.
    /// </summary>
    public static int RoundIntToTen(int value)
    {
        return 10 * Mathf.CeilToInt((float)value / 10);
    }

    /// <summary>
    /// Counts against realtimeSinceStartup, so a zero or negative delay ends without yielding, and
    /// a timeScale of 0 does not stretch the wait.
    /// </summary>
    public static IEnumerator WaitForRealTime(float delay)
    {
        float pauseEndTime = Time.realtimeSinceStartup + delay;
        while (Time.realtimeSinceStartup < pauseEndTime)
        {
            yield return null;
        }
    }
}
