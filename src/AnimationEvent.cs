using UnityEngine;

/// <summary>
/// Relays an animation event to code subscribed to OnTriggered.
/// </summary>
public class AnimationEvent : MonoBehaviour
{
    public delegate void Triggered();
    public event Triggered OnTriggered;

    void OnDestroy()
    {
        OnTriggered = null;
    }

    // Requires call by an animation event
    void TriggerAnimationEvent()
    {
        OnTriggered?.Invoke();
    }
}
