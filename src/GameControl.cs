using UnityEngine;

/// <summary>
/// Game-wide settings and save keys shared by the menu, the bikes and the traffic. The statics
/// outlive scene loads; ResetGameData puts the speed limit back at the start of each race.
/// </summary>
public class GameControl
{
    public const string FIRST_START_KEY = "FIRST_START";
    public const string HAYABUSA_BLUE_LOCKED_KEY = "HAYABUSA_BLUE_LOCKED";
    public const string HARLEY_DEF_LOCKED_KEY = "HARLEY_DEF_LOCKED";
    public const string HARLEY_RED_LOCKED_KEY = "HARLEY_RED_LOCKED";
    // The balance the store and track screens spend as HarleyVRodDef.coinsGamePlay.
    public const string COINS_KEY = "coinsGamePlay";
    public const string BEST_SCORE_KEY = "BEST_SCORE";

    const int StartSpeed = 100;

    /// <summary>
    /// The bike is driven only while its speed is under this limit. Near passes raise it.
    /// </summary>
    public static int Speed = StartSpeed;
    // Distance a traffic vehicle drives before it changes lane.
    public static float distanceToCover = 100;
    // How far the bike must lead a traffic vehicle before the vehicle is put away.
    public static float destroyAfterDistance = 50;
    public static string ActiveTrack;

    public bool VolumeOn;
    public bool isCrashed;

    static GameControl instance;

    /// <summary>
    /// The object name of the bike chosen in the store; bike 1 when none was chosen.
    /// </summary>
    public static string PlayerBike
    {
        get
        {
            if (Move.bike3Check) return "HarleyVRodDef";
            if (Move.bike2Check) return "HayabusaBikeBlue";
            return "HayabusaBike";
        }
    }

    public static GameControl GetInstance()
    {
        if (instance == null)
            instance = new GameControl { VolumeOn = MyAudioSettings.soundEffects == 1 };
        return instance;
    }

    public static void SetSpeedLimits(int increase)
    {
        Speed += increase;
    }

    public static void ResetGameData()
    {
        Speed = StartSpeed;
    }
}
