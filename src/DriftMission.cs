/*
 * Drift-mode mission. It switches RCC to drift handling on start and back to racing on exit, and
 * raises its own static retry event after the base retry. Checkpoints advance one at a time as in
 * delivery. At the last one, the accumulated drift score is checked against requiredDriftScore.
 * Passing succeeds the mission; falling short raises the fail event and logs an analytics event.
 * Either way the car is then frozen.
 */
using UnityEngine;
using UnityEngine.Analytics;
using System.Collections.Generic;

public class DriftMission : Mission
{
    public delegate void DriftMissionStart(DriftMissionStartArgs args);
    public static event DriftMissionStart OnMissionStart;

    public delegate void MissionRetry();
    public static event MissionRetry OnRetryMission;

    public int requiredDriftScore;
    public int availableTimeInSeconds;

    private DriftMissionStartArgs missionStartArgs;

    /// <summary>
    /// Start args are captured once from the inspector values, so later edits to those fields are
    /// not broadcast.
    /// </summary>
    void Start()
    {
        missionStartArgs = new DriftMissionStartArgs { AvailableTimeInSeconds = availableTimeInSeconds, RequiredDriftScore = requiredDriftScore, StartingLine = carStartingPosition, MissionId = missionId, MissionName = gameObject.name, MissionPosition = gameObject.transform };
    }

    private void OnDestroy()
    {
        ClearSubscribers();
        OnMissionStart = null;
        OnRetryMission = null;
    }

    protected override void RetryMission()
    {
        base.RetryMission();

        OnRetryMission?.Invoke();
    }

    protected override void StartMission()
    {
        base.StartMission();

        RCC_Settings.Instance.behaviorType = RCC_Settings.BehaviorType.Drift;

        OnMissionStart?.Invoke(missionStartArgs);
    }

    protected override void MissionExit()
    {
        base.MissionExit();

        RCC_Settings.Instance.behaviorType = RCC_Settings.BehaviorType.Racing;
    }

    protected override void CheckpointEnter(GameObject checkpoint, Collider carCollider)
    {
        checkpoint.SetActive(false);

        var index = checkpoints.IndexOf(checkpoint);

        Mission.OnCheckpointUpdate?.Invoke(index + 1, checkpoints.Count);

        if (index == checkpoints.Count - 1)
        {
            // The running counter is added only when positive. Example: a total of 800 plus a
            // current 300 gives 1100, which passes a requirement of 1000; a current score of 0 or
            // below adds nothing.
            var driftScore = DriftMissionCounterManager.totalDriftScore;

            if (DriftCounter.driftScore > 0)
            {
                driftScore += DriftCounter.driftScore;
            }

            if (driftScore >= requiredDriftScore)
            {
                MissionSuccessful();
            }
            else
            {
                Mission.OnMissionFail?.Invoke();

                Analytics.CustomEvent("mission_fail", new Dictionary<string, object>
                {
                    { "mission_id", missionId },
                    { "reason", "not_enough_drift_points" }
                });
            }

            FreezeCar();
        }
        else
        {
            checkpoints[index + 1].SetActive(true);
        }
    }
}
