using UnityEngine;

/// <summary>
/// Gameplay reads the menu's SOUND setting through these: 1 on, 0 off, on when never set.
/// </summary>
public class MyAudioSettings {

    public static int soundEffects
    {
        get { return PlayerPrefs.GetInt("SOUND", 1); }
    }
    public static int background
    {
        get { return soundEffects; }
    }
}
