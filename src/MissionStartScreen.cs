/*
 * Mission briefing panel: Show stores the start callback, fills the briefing and reward text, and
 * activates the object, while the button wired once in Awake runs whichever callback Show stored
 * last.
 */
using System;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

public class MissionStartScreen : MonoBehaviour
{
    public TextMeshProUGUI briefingTMP;
    public TextMeshProUGUI rewardTMP;
    public Button startMissionButton;
    private Action onMissionStart;
    private const string MISSION_REWARD = "Reward: ${0}";

    private void Awake()
    {
        startMissionButton.onClick.AddListener(MissionStart);
    }

    private void MissionStart()
    {
        // Show must run first, because the field is null until it does.
        onMissionStart();
    }

    public void Show(string missionBriefing, Action startMission, int reward)
    {
        onMissionStart = startMission;
        briefingTMP.text = missionBriefing;
        // The {0} placeholder takes the reward, so 500 gives "Reward: $500".
        rewardTMP.text = string.Format(MISSION_REWARD, reward);
        gameObject.SetActive(true);
    }

    public void Hide()
    {
        gameObject.SetActive(false);
    }
}
