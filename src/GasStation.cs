/*
 * Raises the static OnEnter and OnExit events when the player's collider enters or leaves this
 * trigger box, shared by every station instance.
 */
using UnityEngine;

[RequireComponent(typeof(BoxCollider))]
public class GasStation : MonoBehaviour
{
    public delegate void Enter();
    public static event Enter OnEnter;

    public delegate void Exit();
    public static event Exit OnExit;

    private bool isTankFull = false;

    private float refuelSpeed = 5;

    private void OnTriggerEnter(Collider car)
    {
        // Any other tagged collider is ignored.
        if (car.tag != Constants.PLAYER_TAG)
            return;

        OnEnter?.Invoke();
    }

    private void OnTriggerExit(Collider collider)
    {
        if (collider.tag != Constants.PLAYER_TAG)
            return;

        OnExit?.Invoke();
    }
}
