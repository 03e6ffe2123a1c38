/*
 * Decides at each scene start whether to show a rating prompt, using a play count and a threshold
 * kept in PlayerPrefs, and runs the prompt's fade, countdown and star-flash animations. Start
 * increments the count and, when the count exceeds the threshold, shows the prompt and raises the
 * threshold by two. With the default threshold of 2, the prompt appears on the third start
 * (threshold becomes 4), then the fifth (6), the seventh, and so on. Show runs two coroutines side
 * by side, and ShowRate stops FlashStars when it hides the container.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Analytics;
using UnityEngine.UI;
using TMPro;

public class Rate : MonoBehaviour
{
    public GameObject rateContainer;
    public TextMeshProUGUI titleTMP;
    public Image[] starImages;

    private CanvasGroup rateCanvasGroup;
    private Coroutine flashStarsCoroutine;

    private const string TITLE_FORMAT = "TAP TO RATE {0}";

    void Start()
    {
        // Once Rate_Click sets HAS_RATED_GAME to 1, the prompt never shows again and PLAY_COUNT stops
        // advancing.
        if (PlayerPrefs.GetInt(Constants.HAS_RATED_GAME, 0) == 1)
            return;

        int currentPlayCount = PlayerPrefs.GetInt(Constants.PLAY_COUNT, 0);
        currentPlayCount++;
        PlayerPrefs.SetInt(Constants.PLAY_COUNT, currentPlayCount);

        int rateThreshold = PlayerPrefs.GetInt(Constants.RATE_THRESHOLD, 2);
        if (currentPlayCount > rateThreshold)
        {
            // The canvas group is fetched only here, so calling Show before this step leaves
            // ShowRate without a canvas group to fade.
            rateCanvasGroup = rateContainer.GetComponent<CanvasGroup>();

            Show();

            rateThreshold += 2;
            PlayerPrefs.SetInt(Constants.RATE_THRESHOLD, rateThreshold);
        }
    }

    public void Show() 
    {
        rateContainer.SetActive(true);
        StartCoroutine(ShowRate());
        flashStarsCoroutine = StartCoroutine(FlashStars());
        Analytics.CustomEvent("show_rate");
    }

    /// <summary>
    /// The flag only affects later Start calls; the prompt already on screen keeps running its
    /// countdown and fade.
    /// </summary>
    public void Rate_Click() 
    {
        Application.OpenURL("market://details?id=com.example.drivinggame");
        PlayerPrefs.SetInt(Constants.HAS_RATED_GAME, 1);
        Analytics.CustomEvent("rate_intent");
    }

    IEnumerator FlashStars()
    {
        // Every star is set to green 0.733 with red and blue kept, and the first star's resulting
        // color becomes the floor the pulse falls back to.
        for (int i = 0; i < starImages.Length; i++)
            starImages[i].color = new Color(starImages[i].color.r, 0.733f, starImages[i].color.b);

        Color originalColor = starImages[0].color;
        float intensity = 0.03f;
        // Green climbs by 0.03 every 0.05 seconds until the first star reaches 1, about nine steps
        // from 0.733, then falls back; this loop never exits and depends on ShowRate stopping it.
        while (true)
        {
            while (starImages[0].color.g < 1f)
            {
                for (int i = 0; i < starImages.Length; i++)
                    starImages[i].color = new Color(starImages[i].color.r, starImages[i].color.g + intensity, starImages[i].color.b);

                yield return new WaitForSeconds(0.05f);
            }

            while (starImages[0].color.g > originalColor.g)
            {
                for (int i = 0; i < starImages.Length; i++)
                    starImages[i].color = new Color(starImages[i].color.r, starImages[i].color.g - intensity, starImages[i].color.b);

                yield return new WaitForSeconds(0.05f);
            }
        }
    }

    IEnumerator ShowRate()
    {
        // The title counts 5, 4, 3, 2, 1, 0, one number per second, so the prompt stays fully
        // visible for about six seconds.
        int count = 5;
        rateCanvasGroup.alpha = 0f;

        // Alpha rises by 0.06 per step, so it reaches 1 after 17 steps; the fade-out below takes
        // 50 steps of 0.02.
        while (rateCanvasGroup.alpha < 1f)
        {
            rateCanvasGroup.alpha += 0.06f;
            yield return new WaitForSeconds(0.02f);
        }

        while (count >= 0)
        {
            titleTMP.text = string.Format(TITLE_FORMAT, count);
            count--;
            yield return new WaitForSeconds(1f);
        }

        while (rateCanvasGroup.alpha > 0f)
        {
            rateCanvasGroup.alpha -= 0.02f;
            yield return new WaitForSeconds(0.02f);
        }

        rateContainer.SetActive(false);
        if (flashStarsCoroutine != null)
        {
            StopCoroutine(flashStarsCoroutine);
            flashStarsCoroutine = null;
        }
    }
}
