/*
 * Ads keeps one persistent Ads component that shows Unity Ads videos, with a real-time cooldown on
 * ads the player did not ask for. Awake starts the per-second CountTime loop, and the involuntary
 * show methods read and reset the state it maintains. ShowAd optionally wraps a reward callback
 * and only shows a placement that reports ready. WaitForAd freezes game time while an ad is on
 * screen and restores the previous scale afterwards.
 */
using UnityEngine;
using UnityEngine.Advertisements;

public class Ads : MonoBehaviour
{
    public static Ads Instance { get; private set; }

    /// <summary>
    /// Minimum number of real seconds between involuntary ads, counted by CountTime from the last
    /// ResetCounter.
    /// </summary>
    public int adFrequencyInSeconds;

    const string VIDEO_AD_ID = "video";
    const string REWARDED_VIDEO_AD_ID = "rewardedVideo";

    int secondsPassed = 0;
    /// <summary>
    /// Starts true, so the first involuntary ad needs no wait.
    /// </summary>
    bool canShowAd = true;

    void Awake()
    {
        // Only the first instance survives scene loads and runs the timer; a later duplicate has
        // this component destroyed.
        if (Instance == null)
        {
            DontDestroyOnLoad(this);
            Instance = this;
            StartCoroutine(CountTime());
        }
        else
        {
            Destroy(this);
        }
    }

    System.Collections.IEnumerator CountTime()
    {
        while (true)
        {
            // With a frequency of 60, after a reset to 0 the flag turns true on the tick where the
            // count has reached 60, about sixty real seconds later; real-time waits keep counting
            // while timeScale is 0.
            if (secondsPassed >= adFrequencyInSeconds && !canShowAd)
            {
                canShowAd = true;
            }

            secondsPassed++;

            yield return new WaitForSecondsRealtime(1);
        }
    }

    /// <summary>
    /// Voluntary ads neither check nor reset the cooldown.
    /// </summary>
    public void ShowVoluntaryRewardVideo(System.Action callback)
    {
        ShowAd(REWARDED_VIDEO_AD_ID, callback);
    }

    public void ShowVoluntaryVideo()
    {
        ShowAd(VIDEO_AD_ID);
    }

    public void ShowInvoluntaryVideo()
    {
        if (canShowAd)
        {
            ShowAd(VIDEO_AD_ID);
            ResetCounter();
        }
    }

    public void ShowInvoluntaryRewardVideo(System.Action callback)
    {
        if (canShowAd)
        {
            ShowAd(REWARDED_VIDEO_AD_ID, callback);
            ResetCounter();
        }
    }

    void ResetCounter()
    {
        canShowAd = false;
        secondsPassed = 0;
    }

    void ShowAd(string adId, System.Action callback = null)
    {
        var options = new ShowOptions();

        // The callback runs only for ShowResult.Finished, so a skipped or failed ad gives no
        // reward.
        if (callback != null)
        {
            options.resultCallback = HandleAdResult;
            void HandleAdResult(ShowResult res)
            {
                if (res == ShowResult.Finished)
                {
                    Debug.Log("Ad watched. Rewarding player");
                    callback();
                }
            }
        }

        if (Advertisement.IsReady(adId))
        {
            Advertisement.Show(adId, options);
            StartCoroutine(WaitForAd());
        }
    }

    System.Collections.IEnumerator WaitForAd()
    {
        float currentTimeScale = Time.timeScale;
        Time.timeScale = 0f;

        // Waiting one frame gives Advertisement.isShowing a chance to turn true before the loop
        // checks it; yield null still advances at timeScale 0.
        yield return null;

        while (Advertisement.isShowing)
        {
            yield return null;
        }

        Time.timeScale = currentTimeScale;
    }
}
