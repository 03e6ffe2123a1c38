/*
 * Tests ads, the rate prompt, screenshot sharing and reminder notifications. Advertisement.Close
 * ends the showing ad with a chosen result. Opened links, analytics events, shared files and
 * scheduled notifications are collected, so each test can check what the game sent out.
 */
using System;
using System.Buffers.Binary;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Unity.Notifications.Android;
using UnityEngine;
using UnityEngine.Advertisements;
using UnityEngine.Analytics;
using UnityEngine.UI;
using Xunit;

public class ServicesTests : GameTest
{
    [Fact]
    public void InvoluntaryAdsAtMostOncePerIntervalAndTheGameWaitsForThem()
    {
        scene.Play();
        scene.ads.ShowInvoluntaryVideo();
        EngineLoop.Step();
        // Time stops while an involuntary ad shows and resumes once it closes.
        Assert.Equal(0f, Time.timeScale);
        Advertisement.Close(ShowResult.Finished);
        EngineLoop.Step();
        Assert.Equal(1f, Time.timeScale);

        scene.ads.ShowInvoluntaryVideo();
        // A second request right after one ad is refused, and after 70 s of 0.1 s steps it is
        // accepted. The minimum gap is therefore at most 70 s.
        Assert.False(Advertisement.isShowing);
        EngineLoop.Run(70, 0.1f);
        scene.ads.ShowInvoluntaryVideo();
        Assert.True(Advertisement.isShowing);
        Advertisement.Close(ShowResult.Finished);
    }

    [Fact]
    public void ARewardOnlyForAFinishedAd()
    {
        scene.Play();
        int rewards = 0;
        foreach (var result in new[] { ShowResult.Skipped, ShowResult.Failed, ShowResult.Finished })
        {
            scene.ads.ShowVoluntaryRewardVideo(() => rewards++);
            Advertisement.Close(result);
        }
        // Only the Finished result runs the reward callback; Skipped and Failed do not.
        Assert.Equal(1, rewards);
    }

    [Fact]
    public void RatePromptShowsOnTheThirdFifthAndSeventhStartUntilRated()
    {
        var shown = new List<int>();
        // Each pass builds a new Rate object and restarts the game, so the start count lives only
        // in saved data.
        for (int start = 1; start <= 9; start++)
        {
            var rate = scene.Add<Rate>("Rate");
            rate.rateContainer = CityScene.Child("Container", rate.transform, false);
            rate.rateContainer.AddComponent<CanvasGroup>();
            rate.titleTMP = scene.Text("Title", rate.transform);
            rate.starImages = new[] { scene.Add<Image>("Star") };
            scene.Play();
            if (rate.rateContainer.activeSelf) shown.Add(start);
            if (start == 7)
            {
                // Rating at the seventh start opens the store page and stops the prompt on starts
                // 8 and 9.
                rate.Rate_Click();
                Assert.Equal("market://details?id=com.example.drivinggame", Application.openedUrls.Single());
            }
            Restart();
        }
        Assert.Equal(new[] { 3, 5, 7 }, shown);
    }

    [Fact]
    public void ShareFlashesThenSharesAScreenshot()
    {
        var share = scene.Add<Share>("Share");
        share.blitz = scene.Add<Image>("Flash", null, false);
        scene.Play();
        share.Share_Click();
        Assert.True(share.blitz.gameObject.activeSelf);
        // The flash shows first; the screenshot and share follow within one second.
        EngineLoop.Run(1);

        Assert.False(share.blitz.gameObject.activeSelf);
        var path = Application.persistentDataPath + "/share.png";
        var png = File.ReadAllBytes(path);
        // A PNG starts with the 8-byte signature and the IHDR chunk's length and type, so width
        // and height are big-endian ints at bytes 16 and 20.
        Assert.Equal((Screen.width, Screen.height), (BinaryPrimitives.ReadInt32BigEndian(png.AsSpan(16)), BinaryPrimitives.ReadInt32BigEndian(png.AsSpan(20))));
        Assert.Equal(path, NativeShare.lastShared.filePath);
        Assert.StartsWith("My ride from Top Speed Racing!", NativeShare.lastShared.text);
        Assert.Equal("screenshot_share_intent", Analytics.events.Last().name);
    }

    [Fact]
    public void ReminderThreeDaysAheadWithTheCompletionUnlessNearlyDone()
    {
        for (int session = 0; session < 2; session++)
        {
            scene.AddMission<DeliveryMission>(1, new Vector3(0, 0, 100), Vector3.zero);
            scene.AddMission<DriftMission>(2, new Vector3(0, 0, 200), Vector3.zero);
            scene.Add<Notifications>("Notifications").missionManager = scene.missionManager;
            scene.Play();
            // Session 0 completes mission 1 of 2 and the reminder says 50%. Session 1 also
            // completes mission 2 for 100% and schedules none.
            scene.saveSystem.AddCompletedMission(session + 1);
            scene.saveSystem.SaveSettings();
            // Scheduling is checked only after 2.1 s of running.
            EngineLoop.Run(2.1f);
            if (session == 1) break;

            var reminder = AndroidNotificationCenter.scheduled.Single().notification;
            Assert.Contains("50%", reminder.Text);
            // The fire time is taken when the reminder is scheduled and compared a little later,
            // so it lies just under 3 days ahead.
            Assert.InRange((reminder.FireTime - DateTime.Now).TotalDays, 2.99, 3);
            Restart();
        }
        Assert.Empty(AndroidNotificationCenter.scheduled);
    }
}
