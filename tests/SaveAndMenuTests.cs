/*
 * Tests saving, the welcome screen, the pause menu, the return to the garage and the units
 * setting. Restart keeps the save file and PlayerPrefs, so values asserted after it must have been
 * written to them. The pause tests click the menu's handlers directly and read Time.timeScale,
 * AudioListener.volume and which buttons are active.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.Advertisements;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

public class SaveAndMenuTests : GameTest
{
    [Fact]
    public void SaveSystemKeepsProgressInItsFileForTheNextStart()
    {
        scene.Play();
        // On a fresh device car 0 is locked and its wheels are white.
        Assert.False(scene.saveSystem.IsCarUnlocked(0));
        Assert.Equal(Color.white, scene.saveSystem.GetWheelsColor(0));
        scene.saveSystem.AddPrimaryCurrency(100);
        // Taking 500 from a balance of 100 leaves 100 after the restart, so a subtraction larger
        // than the balance is refused.
        scene.saveSystem.SubtractPrimaryCurrency(500);
        scene.saveSystem.AddCompletedMission(3);
        scene.saveSystem.MarkWheelsAsFound(2);
        var car = scene.Car.GetComponent<Car>();
        car.SetWheelsColor(Color.red);
        // The wheel colour is stored for car 0 through the car's own SaveCarData, not through
        // SaveSystem.
        car.SaveCarData();
        Restart();
        scene.Play();

        Assert.Equal(100, SaveSystem.Instance.GetPrimaryCurrency());
        Assert.True(SaveSystem.Instance.IsMissionCompleted(3));
        Assert.False(SaveSystem.Instance.IsMissionCompleted(2));
        Assert.True(SaveSystem.Instance.AreWheelsUnlocked(2));
        Assert.Equal(Color.red, SaveSystem.Instance.GetWheelsColor(0));
    }

    [Fact]
    public void WelcomeContinueGivesTheStartingMoneyAndShowsTheNextScreen()
    {
        var next = CityScene.Child("Garage", scene.root.transform);
        var welcome = scene.Add<WelcomeScreen>("Welcome");
        // The object set as screenToHide is the one asserted to become active after Continue.
        welcome.screenToHide = next;
        scene.Play();
        Assert.False(next.activeSelf);

        welcome.Continue_Click();
        // Starting money on a fresh device is 85000.
        Assert.Equal(85000, scene.saveSystem.GetPrimaryCurrency());
        Assert.True(next.activeSelf);
        Assert.False(welcome.gameObject.activeSelf);
    }

    [Fact]
    public void PauseFreezesTheGameShowsTheMoneyAndPaysForAFinishedRewardAd()
    {
        scene.Play();
        scene.saveSystem.AddPrimaryCurrency(12345);
        var pause = scene.pauseMenu;
        pause.Pause_Click();
        // Pausing stops both game time and sound. Outside a mission only the respawn and garage
        // buttons show.
        Assert.Equal((0f, 0f), (Time.timeScale, AudioListener.volume));
        Assert.Equal("$12,345", pause.moneyTMP.text);
        Assert.True(pause.respawnButton.activeSelf && pause.backToGarage.activeSelf);
        Assert.False(pause.retryButton.activeSelf || pause.exitMissionButton.activeSelf || pause.pauseButton.activeSelf);

        pause.ShowAd_Click();
        // A skipped ad pays nothing. The finished one after it adds 1000: 12345 becomes 13345,
        // shown with a thousands separator.
        Advertisement.Close(ShowResult.Skipped);
        pause.ShowAd_Click();
        Advertisement.Close(ShowResult.Finished);
        Assert.Equal("$13,345", pause.moneyTMP.text);
        pause.GameAd_Click();
        Assert.Equal(Constants.MAD_AIR_URL, Application.openedUrls.Single());

        pause.BackToGame_Click();
        Assert.Equal((1f, 1f), (Time.timeScale, AudioListener.volume));
        Assert.False(pause.pauseMenu.activeSelf);
        Assert.True(pause.pauseButton.activeSelf);
    }

    [Fact]
    public void PauseRespawnsAtTheLastResetPointAndOffersMissionButtonsInAMission()
    {
        scene.Play();
        scene.DriveTo(new Vector3(10, 0, 10));
        scene.pauseMenu.Pause_Click();
        scene.pauseMenu.Respawn_Click();
        EngineLoop.Run(0.1f);
        // Respawn moves the car from where it was driven back to the city start object's position.
        Assert.Equal(scene.cityInit.transform.position, scene.Car.transform.position);

        // With a mission active, pausing offers retry and exit in place of respawn and garage.
        Mission.isActive = true;
        scene.pauseMenu.Pause_Click();
        Assert.True(scene.pauseMenu.retryButton.activeSelf && scene.pauseMenu.exitMissionButton.activeSelf);
        Assert.False(scene.pauseMenu.respawnButton.activeSelf || scene.pauseMenu.backToGarage.activeSelf);
    }

    [Fact]
    public void BackToGarageLoadsTheGarageSceneThroughTheLoadingScreen()
    {
        scene.Play();
        var city = scene.cityInit;
        scene.pauseMenu.BackToGarage_Click();

        // The garage is build index 1. In this test setup loading destroys every root object not
        // kept across loads, so the city start object reads false.
        Assert.Equal(1, SceneManager.GetActiveScene().buildIndex);
        Assert.False(city);
        // SaveSystem and Ads must still exist after the load, so their objects are kept across it.
        Assert.True(SaveSystem.Instance && Ads.Instance);
    }

    [Fact]
    public void UnitsSettingIsSavedHighlightedAndApplied()
    {
        var colors = scene.Add<PauseMenuColors>("Colors");
        // Red is the highlight colour, so the chosen unit's image must turn red.
        CityScene.Set(colors, "activeColor", Color.red);
        var units = scene.Add<UnitsSettings>("Units");
        (units.KMImage, units.MIImage, units.menuColors) = (scene.Add<Image>("KM"), scene.Add<Image>("MI"), colors);
        // The preference is set before Play, so it must be read at start.
        PlayerPrefs.SetInt(Constants.UNITS_SETTINGS, Constants.MI);
        scene.Play();
        Assert.Equal(RCC_Settings.Units.MPH, RCC_Settings.Instance.units);
        Assert.Equal(Color.red, units.MIImage.color);

        units.KM_Click();
        Assert.Equal(Constants.KM, PlayerPrefs.GetInt(Constants.UNITS_SETTINGS, -1));
        Assert.Equal(RCC_Settings.Units.KMH, RCC_Settings.Instance.units);
        // Switching to KM saves and applies it, highlights KM and clears the MI image to
        // Color.clear.
        Assert.Equal((Color.red, Color.clear), (units.KMImage.color, units.MIImage.color));
    }
}
