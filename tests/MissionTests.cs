/*
 * Tests the mission flow in the city. Each test registers missions with scene.AddMission, giving
 * the marker where the mission is offered, the line where the car starts and the checkpoints. It
 * then plays the scene, moves the car with DriveTo and advances simulated time with EngineLoop.Run
 * and Step. Begin gets a mission past its countdown. Slide fakes a drift, whose length in metres
 * the drift tests read back through DriftCounter.OnDriftStopped.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.Analytics;
using Xunit;

public class MissionTests : GameTest
{
    /// <summary>
    /// Line is where the car stands once a mission starts, as asserted after the start button. End
    /// is the last checkpoint in most tests.
    /// </summary>
    static readonly Vector3 Marker = new(0, 0, 20), Line = new(0, 0, 50), End = new(0, 0, 140);
    RCC_CarControllerV3 Car => scene.Car;

    /// <summary>
    /// Registers mission 1 and sets its time limit and the item put on the car, which later asserts
    /// expect as a child named "Pizza".
    /// </summary>
    DeliveryMission Delivery(int seconds, params Vector3[] checkpoints)
    {
        var m = scene.AddMission<DeliveryMission>(1, Marker, Line, checkpoints);
        (m.timeAvailableInSeconds, m.prefabToPlaceOnCar) = (seconds, scene.deliveryItem);
        return m;
    }

    /// <summary>
    /// A countdown of 3 seconds follows the start button: "1" still shows at 2.9 s and "GO!" at 3.1
    /// s, so running 3.1 s leaves the car drivable.
    /// </summary>
    void Begin()
    {
        scene.Play();
        scene.DriveTo(Marker);
        scene.startScreen.startMissionButton.onClick.Invoke();
        EngineLoop.Run(3.1f);
    }

    // Heading sideways to a velocity along +z is a drift.
    void Slide(float speed, float seconds, float heading = 90)
    {
        // At heading 90 the car faces +x while moving along +z, so all of its speed is sideways.
        // Heading 10 leaves it nearly aligned, and the drift test below shows no drift is counted
        // then.
        Car.transform.rotation = Quaternion.Euler(0, heading, 0);
        Car.rigid.velocity = Vector3.forward * speed;
        EngineLoop.Run(seconds);
        // Turning the car back to face its velocity and stepping once lets the drift end within
        // this call, so callers can read the result right away.
        Car.transform.rotation = Quaternion.LookRotation(Vector3.forward);
        EngineLoop.Step();
    }

    [Fact]
    public void MarkerShowsBriefingAndStartRunsCountdownOnTheStartingLine()
    {
        Delivery(60, End);
        scene.Play();
        scene.DriveTo(Marker);
        Assert.Equal("Mission 1", scene.startScreen.briefingTMP.text);
        Assert.Equal("Reward: $5000", scene.startScreen.rewardTMP.text);

        scene.startScreen.startMissionButton.onClick.Invoke();
        EngineLoop.Run(2.9f);
        Assert.Equal(Line, Car.transform.position);
        Assert.False(scene.startScreen.gameObject.activeSelf);
        Assert.False(scene.pauseMenu.pauseButton.activeSelf);
        Assert.True(scene.checkpointProgress.gameObject.activeSelf);
        Assert.Equal("1", scene.countdownText.text);
        Assert.False(Car.canControl);
        Assert.False(scene.missionTimer.gameObject.activeSelf);

        EngineLoop.Run(0.2f);
        Assert.Equal("GO!", scene.countdownText.text);
        Assert.True(Car.canControl);
        Assert.True(scene.pauseMenu.pauseButton.activeSelf);
        // The timer started near 3.0 s, so about 0.1 s of the 60 has gone and 59.9 shows as 00 :
        // 59: part seconds are dropped, not rounded up.
        Assert.Equal("00 : 59", scene.timerText.text);

        // Coming back to the marker during a running mission must not reopen the start screen.
        scene.DriveTo(Marker);
        Assert.False(scene.startScreen.gameObject.activeSelf);
    }

    [Fact]
    public void DeliveryTakesCheckpointsInOrderAndPaysTheReward()
    {
        Delivery(90, new(0, 0, 80), new(30, 0, 110), End);
        Begin();
        // An extra checkpoint that is created and destroyed at once must not be counted in the
        // 1/3, 2/3 and 3/3 progress below.
        Object.Destroy(scene.Add<Checkpoint>("Elsewhere").gameObject);
        // The delivery item is expected as the car's last child, attached when the mission began.
        var item = Car.transform.GetChild(Car.transform.childCount - 1).gameObject;
        Assert.Equal("Pizza", item.name);
        Assert.True(item.activeSelf);

        // Taking the second checkpoint first is ignored: the progress text stays null rather than
        // showing 0/3.
        scene.DriveTo(new(30, 0, 110));
        Assert.Null(scene.checkpointProgress.progressTMP.text);
        scene.DriveTo(new(0, 0, 80));
        Assert.Equal("1/3", scene.checkpointProgress.progressTMP.text);
        scene.DriveTo(new(30, 0, 110));
        Assert.Equal("2/3", scene.checkpointProgress.progressTMP.text);
        scene.DriveTo(End);
        Assert.Equal("3/3", scene.checkpointProgress.progressTMP.text);
        Assert.Equal("$5,000", scene.rewardScreen.rewardTMP.text);
        Assert.True(scene.rewardScreen.gameObject.activeSelf);
        Assert.False(Car.canControl);

        scene.rewardScreen.Continue_Click();
        Assert.False(Mission.isActive);
        // Unity objects convert to false once destroyed, so this checks that continuing removed
        // the item from the car.
        Assert.False(item);
        // After a restart only the save file remains, so the money and completion below show the
        // reward was written to it.
        Restart();
        scene.Play();
        Assert.Equal(5000, scene.saveSystem.GetPrimaryCurrency());
        Assert.True(scene.saveSystem.IsMissionCompleted(1));
    }

    [Fact]
    public void DriftMissionFailsWithTooLittleDriftAndWinsWithEnough()
    {
        var m = scene.AddMission<DriftMission>(1, Marker, Line, End);
        (m.requiredDriftScore, m.availableTimeInSeconds) = (20, 60);
        // Water just before the finish: the car fails the mission while it sinks.
        var water = scene.Add<WaterCollision>("Water");
        water.transform.position = new(0, 0, 134);
        CityScene.Trigger(water.gameObject, 2);
        Begin();
        // A drift mission switches the car handling to Drift, and continuing after the win puts
        // back Racing.
        Assert.Equal(RCC_Settings.BehaviorType.Drift, RCC_Settings.Instance.behaviorType);
        // From the drift-score tests, sliding at speed 10 counts about 10 metres a second: 1 s
        // gives about 10, short of the 20 required. The retry's 2.5 s gives about 25.
        Slide(10, 1);
        scene.DriveTo(End);
        Assert.True(scene.failedScreen.gameObject.activeSelf);
        Assert.Equal("mission_fail", Analytics.events.Single().name);

        scene.failedScreen.Retry_Click();
        // Retry has to unfreeze time, which a failed mission leaves stopped.
        Assert.Equal(1f, Time.timeScale);
        EngineLoop.Run(3.1f);
        Slide(10, 2.5f);
        scene.DriveTo(End);
        Assert.True(scene.rewardScreen.gameObject.activeSelf);
        Assert.True(scene.saveSystem.IsMissionCompleted(1));
        scene.rewardScreen.Continue_Click();
        Assert.Equal(RCC_Settings.BehaviorType.Racing, RCC_Settings.Instance.behaviorType);
    }

    [Fact]
    public void ParkourExitReturnsTheCarToTheMission()
    {
        var m = scene.AddMission<ParkourMission>(1, Marker, Line, End);
        m.timeAvailableInSeconds = 60;
        Begin();
        Assert.Equal(Line, Car.transform.position);
        scene.pauseMenu.Pause_Click();
        scene.pauseMenu.ExitMission_Click();
        EngineLoop.Run(0.1f);
        // Exiting from the pause menu returns the car to the marker, not to the starting line
        // where the mission put it.
        Assert.Equal(Marker, Car.transform.position);
        Assert.False(Mission.isActive);
    }

    [Fact]
    public void TimeUpFailsAndRetryRestartsWithTheFullTime()
    {
        Delivery(3, End);
        Begin();
        Car.rigid.velocity = Vector3.forward * 5;
        EngineLoop.Run(2.1f);
        Assert.Equal("00 : 00", scene.timerText.text);
        Assert.True(scene.failedScreen.gameObject.activeSelf);
        Assert.False(Car.canControl);

        scene.failedScreen.Retry_Click();
        EngineLoop.Run(0.1f);
        Assert.Equal(Line, Car.transform.position);
        // Retry puts the car back on the line and starts the countdown from "3" again.
        Assert.Equal("3", scene.countdownText.text);
        EngineLoop.Run(3.1f);
        // 00 : 02 shortly after GO shows the timer restarted from the full 3 seconds, not from
        // what was left.
        Assert.Equal("00 : 02", scene.timerText.text);

        EngineLoop.Run(2.1f);
        scene.failedScreen.Exit_Click();
        Assert.False(Mission.isActive);
        Assert.False(scene.missionTimer.gameObject.activeSelf);
        // Exit after a second time-up ends the mission, hides the timer and gives control back.
        Assert.True(Car.canControl);
    }

    [Fact]
    public void PauseStatsShowCompletedOfTotalPerTypeWithCheckmarks()
    {
        scene.AddMission<DeliveryMission>(1, new(50, 0, 0), Line);
        scene.AddMission<DeliveryMission>(2, new(60, 0, 0), Line);
        scene.AddMission<ParkourMission>(3, new(70, 0, 0), Line);
        scene.Play();
        scene.saveSystem.AddCompletedMission(1);
        scene.saveSystem.AddCompletedMission(3);
        // The stats object is created inactive and filled in first, and its texts are checked
        // right after SetActive(true), so they are written when it is enabled.
        var stats = scene.Add<PauseMenuStats>("Stats", null, false);
        var t = stats.transform;
        (stats.missionManager, stats.deliveryTMP, stats.driftTMP, stats.parkourTMP) =
            (scene.missionManager, scene.Text("D", t), scene.Text("R", t), scene.Text("P", t));
        (stats.deliveryCheckmarkImage, stats.driftCheckmarkImage, stats.stuntCheckmarkImage) =
            (CityScene.Child("DC", t, false), CityScene.Child("RC", t, false), CityScene.Child("PC", t, false));
        stats.gameObject.SetActive(true);
        // Missions 1 and 2 are deliveries and 3 is parkour, with 1 and 3 completed, which gives
        // 1/2, 0/0 and 1/1.
        Assert.Equal(("1/2", "0/0", "1/1"), (stats.deliveryTMP.text, stats.driftTMP.text, stats.parkourTMP.text));
        // A checkmark shows when every mission of its type is done. This holds for drift with 0 of
        // 0 but not for delivery with 1 of 2.
        Assert.Equal((false, true, true), (stats.deliveryCheckmarkImage.activeSelf, stats.driftCheckmarkImage.activeSelf, stats.stuntCheckmarkImage.activeSelf));
    }

    [Fact]
    public void FinishedDriftPaysHalfItsMetres()
    {
        scene.Play();
        int meters = -1;
        DriftCounter.OnDriftStopped += n => meters = n;
        Slide(10, 2.2f);
        // About 2.2 s at speed 10 gives about 22 metres, so 20 to 22 is accepted. The pay is
        // integer half, so 21 metres pay 10.
        Assert.InRange(meters, 20, 22);
        Assert.Equal(meters / 2, scene.saveSystem.GetPrimaryCurrency());
    }

    [Fact]
    public void DriftCounterCountsOnlyFastSidewaysDriftsAndResetsAfterEach()
    {
        scene.Play();
        int stopped = -1;
        DriftCounter.OnDriftStopped += n => stopped = n;
        Slide(4, 1);
        Slide(10, 1, 10);
        // Neither the slow slide nor the nearly aligned one ended a drift, so the handler never
        // ran.
        Assert.Equal(-1, stopped);
        Slide(10, 1.05f);
        Assert.Equal(10, stopped);
        // 1.05 s gives 10 metres and the score is back to 0 after each drift. The next 0.55 s
        // therefore reports 5, not 15.
        Assert.Equal(0, DriftCounter.driftScore);
        Slide(10, 0.55f);
        Assert.Equal(5, stopped);
    }
}
