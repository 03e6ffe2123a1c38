/*
 * Builds its start arguments once in Awake. It raises OnMissionStart after the base start and its
 * own OnMissionExit after the base exit. CheckpointEnter hides the crossed checkpoint, reports its
 * position, and either shows the next one or, at the last, records success and freezes the car.
 */
using UnityEngine;

/// <summary>
/// Player touches a checkpoint chain in order within a time limit; exiting returns the car to the
/// mission's position.
/// </summary>
[RequireComponent(typeof(BoxCollider))]
public class ParkourMission : Mission
{
    public delegate void ParkourMissionStart(ParkourMissionStartArgs missionStartArgs);
    public static event ParkourMissionStart OnMissionStart;

    public delegate void MissionModeExit();
    public static event MissionModeExit OnMissionExit;

    public int timeAvailableInSeconds;

    private ParkourMissionStartArgs missionStartArgs;

    protected override void Awake()
    {
        base.Awake();
        // The container stays hidden until StartMission calls ResetCheckpoints.
        checkpointsContainer.SetActive(false);
        // These arguments are built once, so values changed after Awake, such as
        // timeAvailableInSeconds, are not passed on.
        missionStartArgs = new ParkourMissionStartArgs { StartingLine = carStartingPosition, TimeAvailableInSeconds = timeAvailableInSeconds, MissionId = missionId, MissionName = gameObject.name, MissionPosition = gameObject.transform };
    }

    private void OnDestroy()
    {
        ClearSubscribers();
        OnMissionStart = null;
        // Its own two events are cleared alongside the base ones.
        OnMissionExit = null;
    }

    protected override void StartMission()
    {
        base.StartMission();

        OnMissionStart?.Invoke(missionStartArgs);
    }

    protected override void MissionExit()
    {
        base.MissionExit();

        OnMissionExit?.Invoke();
    }

    protected override void CheckpointEnter(GameObject checkpoint, Collider carCollider)
    {
        checkpoint.SetActive(false);

        var index = checkpoints.IndexOf(checkpoint);

        // For example, crossing the second of three checkpoints reports 2/3; crossing the third
        // reports 3/3 and wins.
        Mission.OnCheckpointUpdate?.Invoke(index + 1, checkpoints.Count);

        if (index == checkpoints.Count - 1)
        {
            MissionSuccessful();
            FreezeCar();
        }
        else
        {
            checkpoints[index + 1].SetActive(true);
        }
    }
}
