/*
 * Forwards a public call, usable from UI events, to the shared MenuNavigation instance's
 * NavigateBack.
 */
using UnityEngine;

public class BackNavigation : MonoBehaviour
{
    public void GoToPreviousMenu()
    {
        MenuNavigation.Instance.NavigateBack();
    }
}
