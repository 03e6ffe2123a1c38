/*
 * Holds a Color's four channels in public float fields of a serializable class; the constructor
 * copies them in and GetColor rebuilds the Color.
 */
using UnityEngine;

[System.Serializable]
public class SerializableColor
{
    public float R;
    public float G;
    public float B;
    public float A;

    public SerializableColor(Color color)
    {
        R = color.r;
        G = color.g;
        B = color.b;
        A = color.a;
    }

    public Color GetColor()
    {
        return new Color(R, G, B, A);
    }
}
