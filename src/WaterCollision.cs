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
        Mission.OnRetryMission -= Mission_OnRetryMission;
    }

    void Mission_OnRetryMission()
    {
        // Stops a pending respawn so it does not fire after a retry has already reset the car, and
        // undoes its slow motion.
        if (coroutine != null)
        {
            StopCoroutine(coroutine);
            Time.timeScale = 1;
        }
    }

    void OnTriggerEnter(Collider car)
    {
        if (car.CompareTag(Constants.PLAYER_TAG))
        {
            OnFallingInWater?.Invoke();

            // The slow motion is undone by ResetCar, or by a retry that stops it.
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
