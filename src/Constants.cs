/// <summary>
/// Constants holds shared tags, PlayerPrefs keys with their stored integer values, store link
/// strings and the currency display format.
/// </summary>
public class Constants
{
    public const string PLAYER_TAG = "Player";

    public const string FREE_ROAM_RESET_POINT = "FreeRoamResetPoint";

    #region Units
    /// <summary>
    /// Stored under UNITS_SETTINGS; UnitsSettings reads a missing key as 0, which is KM.
    /// </summary>
    public const int KM = 0;
    public const int MI = 1;

    public const string UNITS_SETTINGS = "UNITS";
    #endregion

    #region SteeringSettings
    /// <summary>
    /// Integer values stored under STEERING_SETTINGS.
    /// </summary>
    public const int BUTTONS_STEERING = 0;
    public const int WHEEL_STEERING = 1;
    public const int TILT_STEERING = 2;

    public const string STEERING_SETTINGS = "STEERING";
    #endregion

    #region HandlingSettings
    /// <summary>
    /// Integer values stored under HANDLING_SETTINGS.
    /// </summary>
    public const int DRIFT_HANDLING = 0;
    public const int GRIP_HANDLING = 1;

    public const string HANDLING_SETTINGS = "HANDLING";
    #endregion

    public const string GOOGLE_PLAY_MARKET = "market://details?id=com.melletec.supercarcitydrivingsimulator";
    public const string GOOGLE_PLAY_STORE_LINK = "https://play.google.com/store/apps/details?id=com.melletec.supercarcitydrivingsimulator";
    public const string HAS_RATED_GAME = "RTD";
    public const string RATE_THRESHOLD = "RTD_THOLD";
    public const string PLAY_COUNT = "PLAY_COUNT";

    public const string MAD_AIR_URL = "https://play.google.com/store/apps/details?id=com.zenvetec.madairstunts";

    public const string IOS_STORE_LINK = "IOS_STORE_LINK";

    /// <summary>
    /// Prints a dollar sign and the number with group separators and no decimals, for example 12345
    /// as "$12,345" where the culture groups with commas.
    /// </summary>
    public const string CURRENCY_FORMAT = "${0:n0}";
}
