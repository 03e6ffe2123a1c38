/*
 * Subscribes in Awake to drift mission start and retry, finished drifts and mission exit, and
 * unsubscribes in OnDestroy. Between a drift mission's start and any mission's exit, each finished
 * drift is added to the total and the text is redrawn every frame.
 */
using TMPro;
using UnityEngine;

/// <summary>
/// Adds up the finished drifts of a drift mission and shows them against the required score.
/// </summary>
public class DriftMissionCounterManager : MonoBehaviour
{
    /// <summary>
    /// This total is static, so it is shared, and it is reset only on start and retry.
    /// </summary>
    public static int totalDriftScore;

    public TextMeshProUGUI driftScoreTMP;

    private const string FORMAT = "{0}/{1}";

    private int requiredDriftScore;
    private bool counting;

    void Awake()
    {
        DriftMission.OnMissionStart += DriftMissionStart;
        DriftMission.OnRetryMission += DriftMissionRetry;
        DriftCounter.OnDriftStopped += DriftStopped;
        Mission.OnMissionExit += MissionExit;
    }

    void OnDestroy()
    {
        DriftMission.OnMissionStart -= DriftMissionStart;
        DriftMission.OnRetryMission -= DriftMissionRetry;
        DriftCounter.OnDriftStopped -= DriftStopped;
        Mission.OnMissionExit -= MissionExit;
    }

    void Update()
    {
        // For example, with 120 metres banked, 30 in the current drift and 500 required, the text
        // reads 150/500.
        if (counting)
        {
            // The drift in progress is shown as part of the total.
            driftScoreTMP.text = string.Format(FORMAT, totalDriftScore + DriftCounter.driftScore, requiredDriftScore);
        }
    }

    private void DriftMissionStart(DriftMissionStartArgs args)
    {
        totalDriftScore = 0;
        requiredDriftScore = args.RequiredDriftScore;
        driftScoreTMP.gameObject.SetActive(true);
        counting = true;
    }

    private void DriftMissionRetry()
    {
        totalDriftScore = 0;
    }

    private void DriftStopped(int meters)
    {
        // Drifts that end outside a drift mission are ignored.
        if (counting)
        {
            totalDriftScore += meters;
        }
    }

    private void MissionExit()
    {
        counting = false;
        driftScoreTMP.gameObject.SetActive(false);
    }
}
