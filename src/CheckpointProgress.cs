/*
 * Shows checkpoint progress as current/total, for example 2/3 after the second of three. The whole
 * panel is shown and hidden at once.
 */
using TMPro;
using UnityEngine;

public class CheckpointProgress : MonoBehaviour
{
    public TextMeshProUGUI progressTMP;

    private const string FORMAT = "{0}/{1}";

    public void Show()
    {
        gameObject.SetActive(true);
    }

    public void Hide()
    {
        gameObject.SetActive(false);
    }

    public void CheckpointUpdate(int currentCheckpoint, int checkpointsCount)
    {
        progressTMP.text = string.Format(FORMAT, currentCheckpoint, checkpointsCount);
    }
}
