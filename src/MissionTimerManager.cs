/*
 * Connects mission events to the mission timer. Each mission type's start event only stores its
 * time limit; the timer starts when the start countdown ends, using that stored value. Retry stops
 * the timer and keeps the stored limit for the next countdown, success stops it, and exit hides
 * it.
 */
using UnityEngine;

public class MissionTimerManager : MonoBehaviour
{
    public MissionTimer missionTimer;

    /// <summary>
    /// Time limit from the latest mission start, reused by CountdownOver and Retry.
    /// </summary>
    int timeInSeconds;

    void Awake()
    {
        DeliveryMission.OnMissionStart += DeliveryMissionStart;

        DriftMission.OnMissionStart += DriftMissionStart;

        ParkourMission.OnMissionStart += ParkourMissionStart;

        Mission.OnMissionSuccess += MissionSuccess;

        Mission.OnRetryMission += Retry;

        Mission.OnMissionExit += MissionExit;

        MissionStartCountdown.OnCountdownOver += CountdownOver;
    }

    void OnDestroy()
    {
        DeliveryMission.OnMissionStart -= DeliveryMissionStart;
        DriftMission.OnMissionStart -= DriftMissionStart;
        ParkourMission.OnMissionStart -= ParkourMissionStart;
        Mission.OnMissionSuccess -= MissionSuccess;
        Mission.OnRetryMission -= Retry;
        Mission.OnMissionExit -= MissionExit;
        MissionStartCountdown.OnCountdownOver -= CountdownOver;
    }

    void DeliveryMissionStart(DeliveryMissionStartArgs args) => SetTime(args.TimeAvailableInSeconds);

    void DriftMissionStart(DriftMissionStartArgs args) => SetTime(args.AvailableTimeInSeconds);

    void ParkourMissionStart(ParkourMissionStartArgs args) => SetTime(args.TimeAvailableInSeconds);

    void MissionExit() => missionTimer.Hide();

    /// <summary>
    /// The timer starts here, not at mission start, so the start countdown does not consume mission
    /// time.
    /// </summary>
    void CountdownOver() => StartTimer(timeInSeconds);

    void Retry()
    {
        missionTimer.StopTimer();
        // The stored limit is unchanged, so the next countdown end restarts from the full time.
        SetTime(timeInSeconds);
    }

    void SetTime(int seconds)
    {
        timeInSeconds = seconds;
    }

    void StartTimer(int seconds)
    {
        missionTimer.StartTimer(seconds);
    }

    /// <summary>
    /// Stops without hiding, so the final value stays on screen.
    /// </summary>
    void MissionSuccess(int rewardAmount)
    {
        missionTimer.StopTimer();
    }
}
