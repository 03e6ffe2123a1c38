using UnityEngine;

/// <summary>
/// A drift is the player car moving faster than minimumSpeed at an angle of at least minimumAngle
/// between its heading and its velocity. driftScore is the metres travelled in the current drift.
/// </summary>
public class DriftCounter : MonoBehaviour
{
    public delegate void DriftStopped(int meters);
    public static event DriftStopped OnDriftStopped;

    public static int driftScore;

    // Metres per second.
    public float minimumSpeed = 5f;
    // Degrees.
    public float minimumAngle = 15f;

    private float driftDistance;
    private bool isDrifting;

    private void Update()
    {
        var car = RCC_SceneManager.Instance.activePlayerVehicle;

        if (car == null)
            return;

        Vector3 velocity = car.rigid.velocity;
        bool drifting = velocity.magnitude > minimumSpeed
            && Vector3.Angle(car.transform.forward, velocity) >= minimumAngle;

        if (drifting)
        {
            driftDistance += velocity.magnitude * Time.deltaTime;
            driftScore = (int)driftDistance;
        }
        else if (isDrifting)
        {
            OnDriftStopped?.Invoke(driftScore);
            driftScore = 0;
            driftDistance = 0;
        }

        isDrifting = drifting;
    }
}
