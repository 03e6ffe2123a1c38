// Stand-in for the CUIColorPicker asset: setting its colour, as a user picking one would, calls
// the value-change callback. Nothing is drawn.
using System;
using UnityEngine;

public class CUIColorPicker : MonoBehaviour
{
    Action<Color> onValueChange;
    Color color;

    public Color Color
    {
        get => color;
        set
        {
            color = value;
            onValueChange?.Invoke(value);
        }
    }

    public void SetOnValueChangeCallback(Action<Color> onValueChange) => this.onValueChange = onValueChange;
}
