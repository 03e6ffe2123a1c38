/*
 * Counts missions of each type by searching the scene with FindObjectsOfType, which skips inactive
 * objects. It counts completed ones by asking SaveSystem about each mission's id. Nothing is
 * cached, so every call searches again.
 */
using System.Linq;
using UnityEngine;

/// <summary>
/// Counts the scene's missions of each type, and those saved as completed.
/// </summary>
public class MissionManager : MonoBehaviour
{
    public int GetDeliveryMissionsCount()
    {
        return FindObjectsOfType<DeliveryMission>().Length;
    }

    public int GetDriftMissionsCount()
    {
        return FindObjectsOfType<DriftMission>().Length;
    }

    public int GetParkourMissionsCount()
    {
        return FindObjectsOfType<ParkourMission>().Length;
    }

    public int GetCompletedDeliveryMissionsCount()
    {
        return CountCompleted(FindObjectsOfType<DeliveryMission>());
    }

    public int GetCompletedDriftMissionsCount()
    {
        return CountCompleted(FindObjectsOfType<DriftMission>());
    }

    public int GetCompletedParkourMissionsCount()
    {
        return CountCompleted(FindObjectsOfType<ParkourMission>());
    }

    private int CountCompleted(Mission[] missions)
    {
        // Two missions that share an id are both counted once that id is saved as completed.
        return missions.Count(m => SaveSystem.Instance.IsMissionCompleted(m.missionId));
    }
}
