/*
 * Asset pairing a wheel base with a material; its wheel id is read from that base.
 */
using UnityEngine;

[CreateAssetMenu(fileName = "wheel_", menuName = "Custom/Wheel")]
public class CarWheel : ScriptableObject
{
    public WheelBase wheelBase;
    public Material wheelMaterial;


    public int GetWheelId()
    {
        return wheelBase.wheelId;
    }
}
