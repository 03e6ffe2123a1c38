/*
 * Editor-created asset pairing a car id and wheels id with body and wheel materials.
 */
using UnityEngine;

[CreateAssetMenu(fileName = "Car_", menuName = "Custom/Car Data")]
public class CarSO : ScriptableObject
{
    public int carId;
    public int wheelsId;
    public Material bodyMaterial;
    public Material wheelsMaterial;
}
