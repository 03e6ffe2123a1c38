/*
 * Carries what a parkour start hands to its listeners: id, object name, starting line, time limit
 * and the mission's own transform.
 */
using UnityEngine;

public class ParkourMissionStartArgs
{
    public int MissionId { get; set; }

    public string MissionName { get; set; }

    public Transform StartingLine { get; set; }

    public int TimeAvailableInSeconds { get; set; }

    public Transform MissionPosition { get; set; }
}
