/*
 * Keeps the speed unit choice in PlayerPrefs and mirrors it into RCC_Settings.Instance.units,
 * highlighting the chosen button with PauseMenuColors. Awake restores the stored choice, and the
 * click handlers switch it.
 */
using UnityEngine;
using UnityEngine.UI;

public class UnitsSettings : MonoBehaviour
{
    public Image KMImage;
    public Image MIImage;

    public PauseMenuColors menuColors;

    void Awake()
    {
        // GetInt returns 0 for a missing key, which equals KM.
        int unit = PlayerPrefs.GetInt(Constants.UNITS_SETTINGS);

        if (unit == Constants.KM)
        {
            SetKMActive();
        }
        else if (unit == Constants.MI)
        {
            SetMIActive();
        }
        else
        {
            // Any other stored value falls back to KM and is overwritten.
            SetKMActive();
        }
    }

    public void KM_Click()
    {
        SetKMActive();
    }

    public void MI_Click()
    {
        SetMIActive();
    }

    /// <summary>
    /// Each setter writes the preference, recolours both buttons and updates RCC_Settings, so Awake
    /// also pushes the stored choice into RCC_Settings.
    /// </summary>
    void SetKMActive()
    {
        PlayerPrefs.SetInt(Constants.UNITS_SETTINGS, Constants.KM);
        KMImage.color = menuColors.ActiveColor;
        MIImage.color = menuColors.InactiveColor;

        RCC_Settings.Instance.units = RCC_Settings.Units.KMH;
    }

    void SetMIActive()
    {
        PlayerPrefs.SetInt(Constants.UNITS_SETTINGS, Constants.MI);
        KMImage.color = menuColors.InactiveColor;
        MIImage.color = menuColors.ActiveColor;

        RCC_Settings.Instance.units = RCC_Settings.Units.MPH;
    }
}
