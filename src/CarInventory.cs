/*
 * Editor-created asset that holds a plain list of car game objects.
 */
using System.Collections.Generic;
using UnityEngine;

[CreateAssetMenu(fileName = "CarList", menuName = "Custom/Car List")]
public class CarInventory : ScriptableObject
{
    public List<GameObject> cars;
}
