/*
 * Fills the pause menu mission statistics, showing completed versus total for delivery, drift and
 * parkour missions and a checkmark for finished categories. Values come from MissionManager each
 * time the object is enabled, so they refresh every time the menu opens.
 */
using TMPro;
using UnityEngine;

public class PauseMenuStats : MonoBehaviour
{
    public TextMeshProUGUI deliveryTMP;
    public TextMeshProUGUI driftTMP;
    public TextMeshProUGUI parkourTMP;

    public MissionManager missionManager;

    [Header("Checkmarks")]
    public GameObject deliveryCheckmarkImage;
    public GameObject driftCheckmarkImage;
    public GameObject stuntCheckmarkImage;

    /// <summary>
    /// Gives text such as "3/10".
    /// </summary>
    string FORMAT = "{0}/{1}";

    void OnEnable()
    {
        int completedDeliveryMissions = missionManager.GetCompletedDeliveryMissionsCount();
        int deliveryMissions = missionManager.GetDeliveryMissionsCount();

        // Checkmark only when every mission is completed; a category with no missions shows "0/0"
        // with the checkmark.
        if (completedDeliveryMissions == deliveryMissions)
        {
            deliveryCheckmarkImage.SetActive(true);
        }
        else
        {
            deliveryCheckmarkImage.SetActive(false);
        }
        deliveryTMP.text = string.Format(FORMAT, completedDeliveryMissions, deliveryMissions);

        int completedDriftMissions = missionManager.GetCompletedDriftMissionsCount();
        int driftMissions = missionManager.GetDriftMissionsCount();

        if (completedDriftMissions == driftMissions)
        {
            driftCheckmarkImage.SetActive(true);
        }
        else
        {
            driftCheckmarkImage.SetActive(false);
        }
        driftTMP.text = string.Format(FORMAT, completedDriftMissions, driftMissions);

        int completedParkourMissions = missionManager.GetCompletedParkourMissionsCount();
        int parkourMissions = missionManager.GetParkourMissionsCount();

        // Parkour results drive the stunt checkmark.
        if (completedParkourMissions == parkourMissions)
        {
            stuntCheckmarkImage.SetActive(true);
        }
        else
        {
            stuntCheckmarkImage.SetActive(false);
        }
        parkourTMP.text = string.Format(FORMAT, completedParkourMissions, parkourMissions);
    }
}
