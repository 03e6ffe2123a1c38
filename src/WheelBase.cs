/*
 * Editor-created asset linking a wheel id to its wheel prefab.
 */
using UnityEngine;

[CreateAssetMenu(fileName = "wheel_", menuName = "Custom/Wheel Base")]
public class WheelBase : ScriptableObject
{
    public int wheelId;
    public GameObject prefab;
}
