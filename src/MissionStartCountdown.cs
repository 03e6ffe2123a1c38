/*
 * Runs a 3-2-1 countdown whenever a delivery, parkour or drift mission starts or a mission is
 * retried. Starting plays the attached audio, takes control from the active player vehicle and
 * shows the countdown text. The coroutine then changes the text once a second. On GO! it returns
 * control and raises OnCountdownOver, then hides the text one second later.
 */
using System.Collections;
using System.Collections.Generic;
using TMPro;
using UnityEngine;

public class MissionStartCountdown : MonoBehaviour
{

    public TextMeshProUGUI countdownTMP;
    public Animator textAnimator;
    public delegate void CountdownOver();
    /// <summary>
    /// Static, so listeners can subscribe without holding a reference to this component.
    /// </summary>
    public static event CountdownOver OnCountdownOver;
    void Awake()
    {
        countdownTMP.gameObject.SetActive(false);
        // Each mission type raises its own start event, so each needs its own subscription; they
        // are removed in OnDestroy.
        DeliveryMission.OnMissionStart += DeliveryMissionStart;
        ParkourMission.OnMissionStart += ParkourMissionStart;
        DriftMission.OnMissionStart += DriftMissionStart;
        Mission.OnRetryMission += StartCountdown;
    }

    private void OnDestroy()
    {
        // Clears the static event so subscribers from this scene do not carry over after this
        // object is destroyed, and drops this object's own handlers.
        OnCountdownOver = null;
        DeliveryMission.OnMissionStart -= DeliveryMissionStart;
        ParkourMission.OnMissionStart -= ParkourMissionStart;
        DriftMission.OnMissionStart -= DriftMissionStart;
        Mission.OnRetryMission -= StartCountdown;
    }

    void DeliveryMissionStart(DeliveryMissionStartArgs _args) => StartCountdown();

    void ParkourMissionStart(ParkourMissionStartArgs _args) => StartCountdown();

    void DriftMissionStart(DriftMissionStartArgs _args) => StartCountdown();


    void StartCountdown()
    {
        GetComponent<AudioSource>().Play();
        // Control is disabled before the countdown so the vehicle cannot move until GO!, when the
        // coroutine turns it back on.
        RCC_SceneManager.Instance.activePlayerVehicle.canControl = false;
        countdownTMP.gameObject.SetActive(true);
        StartCoroutine(Countdown());
    }

    IEnumerator Countdown()
    {
        countdownTMP.text = "3";
        // The same animation state is replayed for each number so it restarts on every text
        // change.
        textAnimator.Play("mission_start_countdown");
        yield return new WaitForSeconds(1f);
        countdownTMP.text = "2";
        textAnimator.Play("mission_start_countdown");
        yield return new WaitForSeconds(1f);
        countdownTMP.text = "1";
        textAnimator.Play("mission_start_countdown");
        yield return new WaitForSeconds(1f);
        countdownTMP.text = "GO!";
        textAnimator.Play("mission_start_countdown");
        RCC_SceneManager.Instance.activePlayerVehicle.canControl= true;
        OnCountdownOver?.Invoke();
        yield return new WaitForSeconds(1f);
        countdownTMP.gameObject.SetActive(false);
    }
}
