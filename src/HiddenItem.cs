/*
 * Marks an object with a settable found flag.
 */
using UnityEngine;

public class HiddenItem : MonoBehaviour
{
    public bool IsFound { get; set; }
}
