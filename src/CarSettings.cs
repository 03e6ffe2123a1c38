/*
 * Per-car record that SaveSystem stores in SaveFile, keeping one entry per CarId by replacing the
 * old entry on each save.
 */
using System;

[Serializable]
public class CarSettings
{
    public int CarId { get; set; }
    public bool IsUnlocked { get; set; }
    public float RideHeight { get; set; }
    public SerializableColor BodyColor { get; set; }
    public SerializableColor WheelsColor { get; set; }
    public int WheelsId { get; set; }
}
