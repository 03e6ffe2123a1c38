/*
 * Drives the checkpoint progress UI from static mission events. The UI is shown when a delivery,
 * drift or parkour mission starts or any mission is retried. Progress counts are forwarded as
 * checkpoints are passed, and the UI is hidden on success, failure or exit. Subscriptions made in
 * Awake are removed in OnDestroy.
 */
using UnityEngine;

public class CheckpointProgressManager : MonoBehaviour
{

    /// <summary>
    /// UI component that receives all Show, Hide and progress calls from this manager.
    /// </summary>
    public CheckpointProgress checkpointProgress;

    void Awake()
    {
        DeliveryMission.OnMissionStart += DeliveryMissionStart;
        DriftMission.OnMissionStart += DriftMissionStart;
        ParkourMission.OnMissionStart += ParkourMissionStart;
        
        Mission.OnCheckpointUpdate += CheckpointUpdate;
        Mission.OnMissionSuccess += MissionSuccess;
        Mission.OnMissionFail += MissionFail;
        
        Mission.OnRetryMission += ShowCheckpointsUI;
        Mission.OnMissionExit += MissionExit;
    }

    void OnDestroy()
    {
        DeliveryMission.OnMissionStart -= DeliveryMissionStart;
        DriftMission.OnMissionStart -= DriftMissionStart;
        ParkourMission.OnMissionStart -= ParkourMissionStart;
        Mission.OnCheckpointUpdate -= CheckpointUpdate;
        Mission.OnMissionSuccess -= MissionSuccess;
        Mission.OnMissionFail -= MissionFail;
        Mission.OnRetryMission -= ShowCheckpointsUI;
        Mission.OnMissionExit -= MissionExit;
    }

    /// <summary>
    /// The start arguments are ignored; every mission type just shows the UI.
    /// </summary>
    private void DeliveryMissionStart(DeliveryMissionStartArgs _args) => ShowCheckpointsUI();

    private void DriftMissionStart(DriftMissionStartArgs _args) => ShowCheckpointsUI();

    private void ParkourMissionStart(ParkourMissionStartArgs _args) => ShowCheckpointsUI();

    private void MissionExit()
    {
        checkpointProgress.Hide();
    }

    private void MissionFail()
    {
        checkpointProgress.Hide();        
    }

    private void MissionSuccess(int rewardAmount)
    {
        checkpointProgress.Hide();
    }

    /// <summary>
    /// Missions report a 1-based count. For example, DeliveryMission reports index + 1, so passing
    /// the first of five checkpoints sends (1, 5).
    /// </summary>
    private void CheckpointUpdate(int currentCheckpoint, int checkpointsCount)
    {
        checkpointProgress.CheckpointUpdate(currentCheckpoint, checkpointsCount);
    }

    private void ShowCheckpointsUI()
    {
        checkpointProgress.Show();
    }

}
