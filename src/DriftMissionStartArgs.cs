/*
 * Data sent with DriftMission.OnMissionStart: mission id and name, time limit, required drift
 * score, starting line and mission trigger transform.
 */
using UnityEngine;

public class DriftMissionStartArgs
{
    public int MissionId { get; set; }
    public int AvailableTimeInSeconds { get; set; }
    public int RequiredDriftScore { get; set; }
    public Transform StartingLine { get; set; }
    public string MissionName { get; set; }
    public Transform MissionPosition { get; set; }
}
