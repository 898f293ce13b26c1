using UnityEngine;

/// <summary>
/// Gameplay HUD controller on the "Controller" object. Near-pass rewards go into the saved coin
/// balance.
/// </summary>
public class GameGUI : MonoBehaviour
{
    public void AddDollars(int dollars)
    {
        HarleyVRodDef.coinsGamePlay += dollars;
        PlayerPrefs.SetFloat(GameControl.COINS_KEY, HarleyVRodDef.coinsGamePlay);
        PlayerPrefs.Save();
    }
}
