/*
 * Routes the static mission events to three screens: entering a mission marker shows the start
 * screen with the briefing, start callback and reward, and leaving it hides that screen. Success
 * shows the reward screen with its amount, and failure shows the failed screen.
 */
using UnityEngine;

public class MissionScreen : MonoBehaviour
{
    public MissionStartScreen missionScreen;
    public MissionRewardScreen missionRewardScreen;
    public MissionFailedScreen missionFailedScreen;

    /// <summary>
    /// Subscribes to static events; OnDestroy unsubscribes, so a destroyed instance is not called.
    /// </summary>
    void Awake()
    {
        Mission.OnMissionMarkerEnter += MissionAreaEnter;
        Mission.OnMissionMarkerExit += MissionAreaExit;
        Mission.OnMissionSuccess += MissionSuccess;
        Mission.OnMissionFail += MissionFail;
    }

    void OnDestroy()
    {
        Mission.OnMissionMarkerEnter -= MissionAreaEnter;
        Mission.OnMissionMarkerExit -= MissionAreaExit;
        Mission.OnMissionSuccess -= MissionSuccess;
        Mission.OnMissionFail -= MissionFail;
    }

    private void MissionFail()
    {
        missionFailedScreen.Show();
    }

    private void MissionSuccess(int rewardAmount)
    {
        missionRewardScreen.Show(rewardAmount);
    }

    void MissionAreaExit()
    {
        missionScreen.Hide();
    }

    /// <summary>
    /// The start callback is only passed on to the start screen, never invoked here.
    /// </summary>
    public void MissionAreaEnter(string missionBriefing, System.Action startMission,int reward)
    {
        missionScreen.Show(missionBriefing, startMission, reward);
    }
}
