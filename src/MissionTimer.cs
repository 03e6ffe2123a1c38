/*
 * Runs a mission countdown shown as minutes and seconds, ticking once per second through
 * InvokeRepeating. StartTimer shows the object and starts ticking, StopTimer and a mission failure
 * cancel the ticks, and Hide does both hiding and stopping. When the count reaches zero the timer
 * stops itself and raises the static OnTimeUp.
 */
using TMPro;
using UnityEngine;

public class MissionTimer : MonoBehaviour
{
    [SerializeField] TextMeshProUGUI timerObject;

    const string format = "{0:00} : {1:00}";

    float remainingSeconds;

    const string COUNTDOWN = "Countdown";

    public delegate void TimeUp();
    public static event TimeUp OnTimeUp;

    void Start()
    {
        Mission.OnMissionFail += MissionFail;
    }

    void OnDestroy()
    {
        // Static events, so subscribers are dropped here to keep handlers from a destroyed scene
        // from being called later.
        OnTimeUp = null;
        Mission.OnMissionFail -= MissionFail;
    }

    void MissionFail()
    {
        // A failure cancels the ticks without raising OnTimeUp.
        if (IsInvoking(COUNTDOWN))
        {
            CancelInvoke(COUNTDOWN);
        }
    }

    public void Hide()
    {
        gameObject.SetActive(false);

        if (IsInvoking(COUNTDOWN))
        {
            StopTimer();
        }
    }

    public void StartTimer(int timeInSeconds)
    {
        remainingSeconds = timeInSeconds;

        gameObject.SetActive(true);
        // The first tick runs at once and decrements before drawing, so StartTimer(90) first shows
        // "01 : 29".
        InvokeRepeating(COUNTDOWN, 0, 1);
    }

    public void StopTimer()
    {
        CancelInvoke(COUNTDOWN);
    }

    void Countdown()
    {
        remainingSeconds--;

        int minutes = (int)remainingSeconds / 60;
        float seconds = remainingSeconds % 60;

        timerObject.text = string.Format(format, minutes, seconds);

        // Stopping before raising OnTimeUp ensures the event fires only once per run.
        if (remainingSeconds <= 0)
        {
            StopTimer();

            OnTimeUp?.Invoke();
        }
    }
}
