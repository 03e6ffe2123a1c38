/*
 * Asset holding an array of wheel objects, created from the editor menu.
 */
using UnityEngine;

[CreateAssetMenu(fileName = "Wheels", menuName = "Wheels")]
public class WheelsSO : ScriptableObject
{
    public GameObject[] wheels;
}
