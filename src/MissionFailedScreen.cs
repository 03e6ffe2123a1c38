/*
 * The failed screen's buttons hide it and raise OnRetry or OnExit, which the running mission takes
 * as a retry or an exit. Show only activates the screen.
 */
using UnityEngine;

public class MissionFailedScreen : MonoBehaviour
{
    public delegate void Retry();
    public static event Retry OnRetry;

    public delegate void Exit();
    public static event Exit OnExit;

    public void Show()
    {
        gameObject.SetActive(true);
    }

    public void Retry_Click()
    {
        gameObject.SetActive(false);

        OnRetry?.Invoke();
    }

    public void Exit_Click()
    {
        gameObject.SetActive(false);

        OnExit?.Invoke();
    }
}
