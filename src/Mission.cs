/*
 * Base of the mission types. Each instance subscribes in Awake to the checkpoint, pause menu,
 * timer, reward screen, failed screen and countdown events, and its handlers act only while its
 * own running flag is set. The static isActive blocks every marker while a mission runs.
 * StartMission is handed out through OnMissionMarkerEnter and hides the checkpoints;
 * OnCountdownOver then shows the first. A subclass judges crossings in CheckpointEnter, and
 * MissionExit clears both flags and returns control.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// A mission whose BoxCollider trigger is its marker. Only the running mission reacts to
/// checkpoints, the pause menu, the timer and the reward and failed screens.
/// </summary>
[RequireComponent(typeof(BoxCollider))]
public abstract class Mission : MonoBehaviour
{
    public delegate void MissionMarkerEnter(string briefing, System.Action startMission, int reward);
    public static event MissionMarkerEnter OnMissionMarkerEnter;

    public delegate void MissionMarkerExit();
    public static event MissionMarkerExit OnMissionMarkerExit;

    public delegate void MissionSuccess(int reward);
    public static event MissionSuccess OnMissionSuccess;

    public delegate void MissionRetried();
    public static event MissionRetried OnRetryMission;

    public delegate void MissionExited();
    public static event MissionExited OnMissionExit;

    // Fields rather than events, so subclasses can raise them.
    public delegate void MissionFailed();
    public static MissionFailed OnMissionFail;

    public delegate void CheckpointUpdate(int currentCheckpoint, int checkpointsCount);
    public static CheckpointUpdate OnCheckpointUpdate;

    /// <summary>
    /// Shared by all missions, unlike running. StartMission sets both flags together and
    /// MissionExit clears them together.
    /// </summary>
    public static bool isActive;

    public int missionId;
    public int reward;
    public string briefing;
    public Transform carStartingPosition;
    public GameObject checkpointsContainer;

    /// <summary>
    /// Filled once in Awake from the container's children in hierarchy order; children added later
    /// are not seen.
    /// </summary>
    protected List<GameObject> checkpoints;

    private bool running;

    protected virtual void Awake()
    {
        checkpoints = new List<GameObject>();
        // checkpointsContainer must be assigned before Awake runs, or this line throws.
        for (int i = 0; i < checkpointsContainer.transform.childCount; i++)
        {
            checkpoints.Add(checkpointsContainer.transform.GetChild(i).gameObject);
        }

        Checkpoint.OnCheckpointEnter += Checkpoint_OnCheckpointEnter;
        PauseMenu.OnRetry += RetryIfRunning;
        PauseMenu.OnExitMission += ExitIfRunning;
        MissionTimer.OnTimeUp += FailIfRunning;
        MissionRewardScreen.OnContinue += ExitIfRunning;
        MissionFailedScreen.OnRetry += RetryIfRunning;
        MissionFailedScreen.OnExit += ExitIfRunning;
        MissionStartCountdown.OnCountdownOver += ShowFirstCheckpoint;
    }

    private void OnTriggerEnter(Collider car)
    {
        // A marker does nothing while any mission is running.
        if (car.CompareTag(Constants.PLAYER_TAG) && !isActive)
        {
            // StartMission is passed as a delegate, so the listener that shows the briefing can
            // start this particular mission.
            OnMissionMarkerEnter?.Invoke(briefing, StartMission, reward);
        }
    }

    private void OnTriggerExit(Collider car)
    {
        if (car.CompareTag(Constants.PLAYER_TAG))
        {
            OnMissionMarkerExit?.Invoke();
        }
    }

    private void Checkpoint_OnCheckpointEnter(GameObject checkpoint, Collider carCollider)
    {
        // Every mission hears every checkpoint, so this list check filters out checkpoints that
        // belong to other missions.
        if (running && checkpoints.Contains(checkpoint))
        {
            CheckpointEnter(checkpoint, carCollider);
        }
    }

    private void RetryIfRunning()
    {
        if (running)
        {
            RetryMission();
        }
    }

    private void ExitIfRunning()
    {
        if (running)
        {
            MissionExit();
        }
    }

    private void FailIfRunning()
    {
        if (running)
        {
            // running stays true after a timeout, so Retry or Exit pressed on the failed screen
            // still reaches this mission.
            OnMissionFail?.Invoke();
            FreezeCar();
        }
    }

    protected virtual void StartMission()
    {
        isActive = true;
        running = true;

        // Hides the briefing.
        OnMissionMarkerExit?.Invoke();

        ResetCheckpoints();
    }

    protected virtual void RetryMission()
    {
        // Retry keeps running set and hides the checkpoints again. The first one reappears only at
        // the next OnCountdownOver.
        ResetCheckpoints();

        OnRetryMission?.Invoke();
    }

    protected virtual void MissionExit()
    {
        running = false;
        isActive = false;
        // Hiding the container hides every checkpoint at once; ResetCheckpoints reactivates it on
        // the next start or retry.
        checkpointsContainer.SetActive(false);
        // Control is given back even if FreezeCar had taken it.
        RCC_SceneManager.Instance.activePlayerVehicle.canControl = true;

        OnMissionExit?.Invoke();
    }

    protected void MissionSuccessful()
    {
        SaveSystem.Instance.AddCompletedMission(missionId);
        // Adding the reward also saves the file.
        SaveSystem.Instance.AddPrimaryCurrency(reward);

        OnMissionSuccess?.Invoke(reward);
    }

    protected void FreezeCar()
    {
        var car = RCC_SceneManager.Instance.activePlayerVehicle;
        car.canControl = false;
        car.rigid.velocity = Vector3.zero;
    }

    protected abstract void CheckpointEnter(GameObject checkpoint, Collider carCollider);

    /// <summary>
    /// Clears Mission's events and drops this mission's own handlers.
    /// </summary>
    protected void ClearSubscribers()
    {
        // These are static, so nulling them also drops handlers added by other objects, such as
        // DriftMissionCounterManager's OnMissionExit.
        OnMissionMarkerEnter = null;
        OnMissionMarkerExit = null;
        OnMissionSuccess = null;
        OnRetryMission = null;
        OnMissionExit = null;
        OnMissionFail = null;
        OnCheckpointUpdate = null;

        Checkpoint.OnCheckpointEnter -= Checkpoint_OnCheckpointEnter;
        PauseMenu.OnRetry -= RetryIfRunning;
        PauseMenu.OnExitMission -= ExitIfRunning;
        MissionTimer.OnTimeUp -= FailIfRunning;
        MissionRewardScreen.OnContinue -= ExitIfRunning;
        MissionFailedScreen.OnRetry -= RetryIfRunning;
        MissionFailedScreen.OnExit -= ExitIfRunning;
        MissionStartCountdown.OnCountdownOver -= ShowFirstCheckpoint;
    }

    /// <summary>
    /// Hides every checkpoint until the countdown is over, so none is crossed before the car is on
    /// the starting line.
    /// </summary>
    private void ResetCheckpoints()
    {
        checkpointsContainer.SetActive(true);
        foreach (var checkpoint in checkpoints)
        {
            checkpoint.SetActive(false);
        }
    }

    private void ShowFirstCheckpoint()
    {
        if (running)
        {
            // With an empty container, checkpoints[0] is out of range and throws.
            checkpoints[0].SetActive(true);
        }
    }
}
