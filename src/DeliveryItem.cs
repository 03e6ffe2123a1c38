/*
 * Serializable holder for one mesh GameObject, editable in the Unity inspector.
 */
using System;
using UnityEngine;

[Serializable]
public class DeliveryItem
{
    public GameObject mesh;
}
