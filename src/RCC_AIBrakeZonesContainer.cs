/*
 * Draws each listed brake zone as a translucent red box in the Scene view, sized from its
 * BoxCollider and placed with the zone's own transform.
 */
using UnityEngine;
using System.Collections.Generic;

[AddComponentMenu("BoneCracker Games/Realistic Car Controller/AI/RCC AI Brake Zones Container")]
public class RCC_AIBrakeZonesContainer : MonoBehaviour {

	public List<Transform> brakeZones = new List<Transform>();

	private void OnDrawGizmos(){

		for (int i = 0; i < brakeZones.Count; i++) {

			Gizmos.matrix = brakeZones [i].transform.localToWorldMatrix;
			Gizmos.color = new Color (1f, 0f, 0f, .25f);
			Vector3 size = brakeZones [i].GetComponent<BoxCollider> ().size;
			Gizmos.DrawCube (Vector3.zero, size);

		}

	}

}
