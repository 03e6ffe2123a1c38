/*
 * Tests how a driving scene reacts to world objects such as water, reset points, repair and gas
 * stations, hidden wheel areas, the wheel colour shop and menu navigation. Each test places its
 * objects with Place, starts the scene with scene.Play, moves the player car with scene.DriveTo
 * and advances time with EngineLoop.Run or EngineLoop.Step. It then asserts on car state, time
 * scale, ad display, UI active flags and saved data. Calling Restart and then scene.Play checks
 * that progress survives into a fresh scene.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.Advertisements;
using Xunit;

public class WorldTests : GameTest
{
    /// <summary>
    /// Adds a T on a new object named after the type, moves it to position and passes its object
    /// and size to CityScene.Trigger. Every test here calls it before scene.Play.
    /// </summary>
    T Place<T>(Vector3 position, float size) where T : Component
    {
        var c = scene.Add<T>(typeof(T).Name);
        c.transform.position = position;
        CityScene.Trigger(c.gameObject, size);
        return c;
    }

    [Fact]
    public void WaterSlowsTimeThenRespawnsAtTheLastResetPointWithAnAdUnlessRewardShows()
    {
        Place<WaterCollision>(new Vector3(0, 0, 30), 6);
        scene.Play();
        var pause = scene.pauseMenu.pauseButton;
        // Each fall checks that stopping at z 28 near the water (z 30, size 6) slows time to 0.2
        // and hides pause. It then runs two seconds so the respawn can happen.
        void Fall()
        {
            scene.DriveTo(new Vector3(0, 0, 28));
            Assert.Equal(0.2f, Time.timeScale);
            Assert.False(pause.activeSelf);
            EngineLoop.Run(2f);
        }
        // With the reward screen marked active, the first respawn must happen without an ad.
        MissionRewardScreen.isActive = true;
        Fall();
        Assert.False(Advertisement.isShowing);
        MissionRewardScreen.isActive = false;
        // No reset point was placed, so the expected respawn position is the origin.
        Assert.Equal(Vector3.zero, scene.Car.transform.position);
        Fall();
        Assert.True(Advertisement.isShowing);
        // Closing the ad as skipped and stepping 0.1 seconds should restore normal time and show
        // the pause button.
        Advertisement.Close(ShowResult.Skipped);
        EngineLoop.Run(0.1f);
        Assert.Equal(1f, Time.timeScale);
        Assert.True(pause.activeSelf);
        Assert.Equal(Vector3.zero, scene.Car.transform.position);
    }

    [Fact]
    public void OnlyThePlayerPassingAResetPointMakesItTheRespawnPoint()
    {
        var point = Place<ResetPoint>(new Vector3(0, 0, 20), 4).transform.position;
        // This second point lies on the ball's path: starting at z -10 at 10 per second, the ball
        // crosses z 0 at x 20 within the two seconds run below.
        Place<ResetPoint>(new Vector3(20, 0, 0), 4);
        scene.Play();
        scene.DriveTo(new Vector3(0, 0, 40));
        var ball = new GameObject("Ball");
        ball.AddComponent<BoxCollider>();
        ball.transform.position = new Vector3(20, 0, -10);
        ball.AddComponent<Rigidbody>().velocity = new Vector3(0, 0, 10);
        EngineLoop.Run(2f);
        // Respawning through the pause menu must use the point the car passed, not the one the
        // ball passed.
        scene.pauseMenu.Pause_Click();
        scene.pauseMenu.Respawn_Click();
        EngineLoop.Run(0.1f);
        Assert.Equal(point, scene.Car.transform.position);
    }

    [Fact]
    public void RepairStationRepairsTheCarWithAnAd()
    {
        Place<RepairVehicle>(new Vector3(0, 0, 20), 4);
        // An AI car with a collider sits inside the station, so the station sees another car
        // controller besides the player's.
        var aiCar = scene.Add<RCC_CarControllerV3>("AI car");
        aiCar.gameObject.AddComponent<BoxCollider>();
        aiCar.transform.position = new Vector3(0, 0, 20);
        scene.Play();
        scene.Car.damage = 50;
        // The car stops at z 18.5, inside the size 4 trigger centred on z 20.
        scene.DriveTo(new Vector3(0, 0, 18.5f));
        Assert.Equal(0f, scene.Car.damage);
        Assert.True(Advertisement.isShowing);
    }

    [Fact]
    public void GasStationRefuelsAndTogglesThePauseButton()
    {
        Place<GasStation>(new Vector3(0, 0, 20), 6);
        var ui = scene.Add<GasStationUI>("GasStationUI");
        var panel = ui.refuelPanel = CityScene.Child("Panel", ui.transform, false);
        scene.Play();
        var pause = scene.pauseMenu.pauseButton;
        // Fuel starts below capacity so that the refill shows up as reaching fuelTankCapacity.
        scene.Car.fuelTank = 10;
        scene.DriveTo(new Vector3(0, 0, 20));
        Assert.False(pause.activeSelf);
        Assert.True(panel.activeSelf);
        ui.Refuel_Click();
        Assert.Equal(scene.Car.fuelTankCapacity, scene.Car.fuelTank);
        Assert.False(panel.activeSelf);
        Assert.True(pause.activeSelf);
        // Leaving and re-entering must hide pause again. Leaving must then show pause while
        // keeping the panel closed.
        scene.DriveTo(new Vector3(0, 0, 40));
        scene.DriveTo(new Vector3(0, 0, 20));
        Assert.False(pause.activeSelf);
        scene.DriveTo(new Vector3(0, 0, 40));
        Assert.True(pause.activeSelf);
        Assert.False(panel.activeSelf);
    }

    [Fact]
    public void HiddenWheelsGiveHintsByDistanceAndAreFoundAndSaved()
    {
        var area = Place<HiddenItemArea>(new Vector3(0, 0, 60), 60);
        (area.farDistance, area.mediumDistance, area.closeDistance, area.itemFoundTriggerArea) = (30, 20, 10, 3);
        area.wheels = ScriptableObject.CreateInstance<WheelBase>();
        area.wheels.wheelId = 2;
        var hints = new[] { "Far", "Medium", "Near", "Found" }.Select(n => CityScene.Child(n, area.transform, false)).ToArray();
        (area.farHintUI, area.mediumHintUI, area.nearHintUI, area.wheelsFoundUI) = (hints[0], hints[1], hints[2], hints[3]);
        scene.Play();
        for (int i = 0; i < 3; i++)
        {
            scene.DriveTo(new Vector3(0, 0, 35 + 10 * i));
            // Asserts before and after one extra frame, so the hint must stay the same while the
            // car is still.
            for (int frame = 0; frame < 2; frame++, EngineLoop.Step())
                Assert.Equal(new[] { i == 0, i == 1, i == 2, false }, hints.Select(h => h.activeSelf));
        }
        Assert.False(SaveSystem.Instance.AreWheelsUnlocked(2));
        // z 59 is 1 unit from the centre, inside the found radius of 3.
        scene.DriveTo(new Vector3(0, 0, 59));
        Assert.True(area.wheelsFoundUI.activeSelf);
        Restart();
        scene.Play();
        Assert.True(SaveSystem.Instance.AreWheelsUnlocked(2));
    }

    [Fact]
    public void WheelsColourPreviewsAppliesForMoneyRevertsAndIsKept()
    {
        var menus = Menus();
        var changer = scene.Add<WheelsColorChanger>("WheelsColor", null, false);
        var picker = changer.colorPicker = changer.gameObject.AddComponent<CUIColorPicker>();
        changer.priceTMP = scene.Text("Price", changer.transform);
        changer.notEnoughMoneyUI = CityScene.Child("NoMoney", changer.transform, false);
        changer.price = 1000;
        scene.Play();
        var car = scene.Car.GetComponent<Car>();
        var initial = car.wheelsColor;
        // 500 is below the price of 1000, so the first apply must fail.
        scene.saveSystem.AddPrimaryCurrency(500);
        menus.NavigateTo(changer.gameObject);
        // Picking a colour previews it on the car and the shared wheels material before any
        // payment.
        picker.Color = Color.red;
        Assert.Equal(Color.red, car.wheelsColor);
        Assert.Equal(Color.red, scene.wheelsMaterial.color);
        changer.Apply_Click();
        Assert.True(changer.notEnoughMoneyUI.activeSelf);
        Assert.Equal(500, scene.saveSystem.GetPrimaryCurrency());
        // Leaving without paying must undo the preview.
        menus.NavigateBack();
        Assert.Equal(initial, car.wheelsColor);
        Assert.Equal(initial, scene.wheelsMaterial.color);
        // This brings the balance to 1500, so a successful apply leaves 500 and returns to the
        // start menu.
        scene.saveSystem.AddPrimaryCurrency(1000);
        menus.NavigateTo(changer.gameObject);
        picker.Color = Color.red;
        changer.Apply_Click();
        Assert.Equal(500, scene.saveSystem.GetPrimaryCurrency());
        Assert.True(menus.startMenu.activeSelf);
        Assert.False(changer.gameObject.activeSelf);
        Assert.Equal(Color.red, car.wheelsColor);
        Restart();
        scene.Play();
        EngineLoop.Step(); // the spawned car's Start
        Assert.Equal(Color.red, scene.Car.GetComponent<Car>().wheelsColor);
        Assert.Equal(Color.red, scene.wheelsMaterial.color);
    }

    [Fact]
    public void BackNavigationReturnsToThePreviousMenu()
    {
        var menus = Menus();
        // Checks that GoToPreviousMenu undoes one NavigateTo, leaving Settings for the Garage
        // start menu.
        var back = scene.Add<BackNavigation>("Back");
        scene.Play();
        var settings = CityScene.Child("Settings", menus.transform, false);
        menus.NavigateTo(settings);
        back.GoToPreviousMenu();
        Assert.False(settings.activeSelf);
        Assert.True(menus.startMenu.activeSelf);
    }

    /// <summary>
    /// Builds a MenuNavigation whose start menu is a Garage child object.
    /// </summary>
    MenuNavigation Menus()
    {
        var menus = scene.Add<MenuNavigation>("Menus");
        menus.startMenu = CityScene.Child("Garage", menus.transform, false);
        return menus;
    }
}
