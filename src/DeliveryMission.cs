/*
 * Delivery-mode mission. Start args are built once in Awake and broadcast through a static event
 * when the mission starts; exit is relayed the same way. Checkpoints advance one at a time:
 * entering one hides it, reports progress and enables the next. Entering the last one completes
 * the mission and freezes the car. OnDestroy clears the base subscribers and both static events.
 */
using UnityEngine;
using UnityEngine.Analytics;

[RequireComponent(typeof(BoxCollider))]
public class DeliveryMission : Mission
{

    public delegate void DeliveryMissionStart(DeliveryMissionStartArgs missionStartArgs);
    public static event DeliveryMissionStart OnMissionStart;

    public delegate void MissionModeExit();
    public static event MissionModeExit OnMissionExit;

    public int timeAvailableInSeconds;
    public GameObject prefabToPlaceOnCar;

    private DeliveryMissionStartArgs missionStartArgs;
    private int oldBrakeForce = 0;

    protected override void Awake()
    {
        base.Awake();
        // Checkpoints stay inactive until the mission is running.
        checkpointsContainer.SetActive(false);
        missionStartArgs = new DeliveryMissionStartArgs { StartingLine = carStartingPosition, TimeAvailableInSeconds = timeAvailableInSeconds, PrefabToPlaceOnCar = prefabToPlaceOnCar, MissionId = missionId, MissionName = gameObject.name, MissionPosition = gameObject.transform };
    }

    private void OnDestroy()
    {
        ClearSubscribers();
        OnMissionStart = null;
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

        // Example: with four checkpoints, entering index 3 reports (4, 4) and takes the success
        // branch, while index 1 enables index 2.
        var index = checkpoints.IndexOf(checkpoint);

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
