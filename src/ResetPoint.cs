using UnityEngine;

/// <summary>
/// Driving through it makes it the respawn point.
/// </summary>
[RequireComponent(typeof(BoxCollider))]
public class ResetPoint : MonoBehaviour
{
    public delegate void ResetPointEnter(Transform resetPoint);
    public static event ResetPointEnter OnResetPointEnter;

    private void OnTriggerEnter(Collider car)
    {
        if (car.CompareTag(Constants.PLAYER_TAG))
        {
            OnResetPointEnter?.Invoke(transform);
        }
    }
}
