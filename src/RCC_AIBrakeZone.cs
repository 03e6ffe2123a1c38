/*
 * Holds one target speed value, 50 by default, for a brake zone.
 */
using UnityEngine;

[AddComponentMenu("BoneCracker Games/Realistic Car Controller/AI/RCC AI Brake Zone")]
public class RCC_AIBrakeZone : MonoBehaviour {

	public float targetSpeed = 50f;

}
