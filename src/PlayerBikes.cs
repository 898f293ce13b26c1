/// <summary>
/// The bikes PlayerBike_Script can drive, chosen from GameControl.PlayerBike.
/// </summary>
public enum PlayerBikes
{
    HAYABUSA,
    HAYABUSA_BLUE,
    HARLEYVROD_DEF,
    HARLEYVROD_RED
}
