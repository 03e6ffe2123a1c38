using UnityEngine;

[RequireComponent(typeof(BoxCollider))]
public class Checkpoint : MonoBehaviour
{
    public delegate void CheckpointEnter(GameObject checkpoint, Collider car);
    public static event CheckpointEnter OnCheckpointEnter;

    /// <summary>
    /// Destroying any single checkpoint clears every subscriber of the shared static event,
    /// including those added by other objects.
    /// </summary>
    private void OnDestroy()
    {
        OnCheckpointEnter = null;
    }

    private void OnTriggerEnter(Collider carCollider)
    {
        // Only colliders tagged Player count, so other cars and props pass through without
        // triggering anything.
        if (carCollider.CompareTag("Player"))
        {
            OnCheckpointEnter?.Invoke(this.gameObject, carCollider);
        }
    }
}
