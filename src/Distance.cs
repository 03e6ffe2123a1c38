/// <summary>
/// How close the player is to a hidden item; OutOfRange is the default.
/// </summary>
public enum Distance
{
    OutOfRange,
    Far,
    Medium,
    Near
}
