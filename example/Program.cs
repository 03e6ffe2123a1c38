/*
 * Plays one delivery mission from marker to reward. It builds the scene, adds mission 1 with three
 * checkpoints, drives into the marker and presses start. It then steps 300 frames, printing each
 * new countdown value, drives through the checkpoints in order, presses continue and prints
 * whether the mission ended and was saved.
 */
using System;
using System.Linq;
using UnityEngine;

// The start: does the engine's part for the city scene and plays the player's part in a delivery
// mission, printing what the screens show.
var scene = new CityScene();
// The marker is at z 20 and the starting line at z 50. The checkpoints are at z 80, then off to x
// 30 at z 110, then back to z 140.
var mission = scene.AddMission<DeliveryMission>(1, new Vector3(0, 0, 20), new Vector3(0, 0, 50),
    new Vector3(0, 0, 80), new Vector3(30, 0, 110), new Vector3(0, 0, 140));
mission.briefing = "Take the pizza across town before it gets cold.";
mission.timeAvailableInSeconds = 90;
mission.prefabToPlaceOnCar = scene.deliveryItem;
scene.Play();
Console.WriteLine($"Car spawned at {scene.Car.transform.position}, money: ${scene.saveSystem.GetPrimaryCurrency():n0}");

// Entering the 4-unit marker trigger is what Mission.OnTriggerEnter reacts to.
scene.DriveTo(mission.transform.position);
Console.WriteLine($"Mission screen: {scene.startScreen.briefingTMP.text} {scene.startScreen.rewardTMP.text}");

scene.startScreen.startMissionButton.onClick.Invoke();
string shown = null;
// 300 steps are allowed for the countdown. A line is printed only when the text changes, together
// with whether the car may be controlled yet.
for (int frame = 0; frame < 300; frame++)
{
    if (scene.countdownText.gameObject.activeSelf && scene.countdownText.text != shown)
        Console.WriteLine($"Countdown: {shown = scene.countdownText.text} (car at {scene.Car.transform.position}, control: {scene.Car.canControl})");
    EngineLoop.Step();
}
Console.WriteLine($"Timer: {scene.timerText.text}, delivery item on the car: {scene.Car.transform.GetChild(scene.Car.transform.childCount - 1).name}");

foreach (Transform checkpoint in new[] { 0, 1, 2 }.Select(i => mission.checkpointsContainer.transform.GetChild(i)))
{
    scene.DriveTo(checkpoint.position);
    Console.WriteLine($"Checkpoint reached: {scene.checkpointProgress.progressTMP.text}, timer {scene.timerText.text}");
}

Console.WriteLine($"Reward screen: {(scene.rewardScreen.gameObject.activeSelf ? scene.rewardScreen.rewardTMP.text : "not shown")}, money: ${scene.saveSystem.GetPrimaryCurrency():n0}");
// Continue raises OnContinue, which Mission routes to ExitIfRunning. That clears isActive and
// gives control back.
scene.rewardScreen.Continue_Click();
EngineLoop.Step();
Console.WriteLine($"Mission over: {!Mission.isActive}, pause button shown: {scene.pauseMenu.pauseButton.activeSelf}, completed: {scene.saveSystem.IsMissionCompleted(mission.missionId)}");
