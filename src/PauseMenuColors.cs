/*
 * Holds the active and inactive highlight colours set in the inspector and exposes them read-only.
 */
using UnityEngine;

public class PauseMenuColors : MonoBehaviour
{
    [SerializeField] Color activeColor;
    [SerializeField] Color inactiveColor;

    public Color ActiveColor
    {
        get
        {
            return activeColor;
        }
    }

    public Color InactiveColor
    {
        get
        {
            return inactiveColor;
        }
    }
}
