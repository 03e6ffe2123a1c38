/*
 * Shows the reward, formatted with Constants.CURRENCY_FORMAT. Continue hides the screen and raises
 * OnContinue, which Mission takes as an exit. The static isActive mirrors whether the screen is
 * up.
 */
using TMPro;
using UnityEngine;

public class MissionRewardScreen : MonoBehaviour
{
    public delegate void Continue();
    public static event Continue OnContinue;

    public static bool isActive;

    public TextMeshProUGUI rewardTMP;

    public void Show(int reward)
    {
        rewardTMP.text = string.Format(Constants.CURRENCY_FORMAT, reward);
        gameObject.SetActive(true);
        isActive = true;
    }

    /// <summary>
    /// Ends the mission.
    /// </summary>
    public void Continue_Click()
    {
        gameObject.SetActive(false);
        isActive = false;

        OnContinue?.Invoke();
    }
}
