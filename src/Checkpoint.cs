/*
 * Raises the static OnCheckpointEnter with this checkpoint's GameObject and the entering collider,
 * but only for colliders tagged as the player.
 */
using UnityEngine;

[RequireComponent(typeof(BoxCollider))]
public class Checkpoint : MonoBehaviour
{
    public delegate void CheckpointEnter(GameObject checkpoint, Collider car);
    public static event CheckpointEnter OnCheckpointEnter;

    private void OnTriggerEnter(Collider carCollider)
    {
        if (carCollider.CompareTag(Constants.PLAYER_TAG))
        {
            OnCheckpointEnter?.Invoke(this.gameObject, carCollider);
        }
    }
}
