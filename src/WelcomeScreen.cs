/*
 * Hides another screen at start; on continue, grants 85000 starting currency and swaps this screen
 * for the hidden one.
 */
using UnityEngine;

public class WelcomeScreen : MonoBehaviour
{
    private static int STARTING_CURRENCY = 85000;

    public GameObject screenToHide;

    private void Start()
    {
        screenToHide.SetActive(false);
    }

    public void Continue_Click()
    {
        SaveSystem.Instance.FirstTimeCurrency(STARTING_CURRENCY);

        screenToHide.SetActive(true);
        gameObject.SetActive(false);
    }
    
}
