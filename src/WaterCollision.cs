using System.Collections;
using UnityEngine;

/// <summary>
/// Slows time when the player enters the water trigger, then respawns after two real-time seconds.
/// </summary>
public class WaterCollision : MonoBehaviour
{
    public delegate void FallingInWater();
    public static event FallingInWater OnFallingInWater;

    public delegate void Respawn();
    public static event Respawn OnRespawn;

    IEnumerator coroutine;

    void Awake()
    {
        Mission.OnRetryMission += Mission_OnRetryMission;
    }

    void OnDestroy()
    {
        OnFallingInWater = null;
        OnRespawn = null;
    }

    void Mission_OnRetryMission()
    {
        // Stops a pending respawn so it does not fire after a retry has already reset the car.
        if (coroutine != null)
        {
            StopCoroutine(coroutine);
        }
    }

    void OnTriggerEnter(Collider car)
    {
        if (car.CompareTag(Constants.PLAYER_TAG))
        {
            OnFallingInWater?.Invoke();

            // The slow motion is undone only by ResetCar, so stopping the coroutine leaves this
            // time scale in place.
            Time.timeScale = 0.2f;
            coroutine = ResetCar();
            StartCoroutine(coroutine);
        }
    }

    IEnumerator ResetCar()
    {
        // Realtime wait, so the delay is two seconds regardless of the slowed time scale.
        yield return new WaitForSecondsRealtime(2f);

        Time.timeScale = 1;

        // No involuntary ad while the reward screen is shown.
        if (!MissionRewardScreen.isActive)
        {
            Ads.Instance.ShowInvoluntaryVideo();
        }

        OnRespawn?.Invoke();
    }
}
