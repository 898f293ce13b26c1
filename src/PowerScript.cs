using UnityEngine;

/// <summary>
/// The bike's fuel. It drains while the run is on, refills when a heathbox is picked up, and sets
/// powerEndCheck once when it runs out. reStartFtn refills it after a revive.
/// </summary>
public class PowerScript : MonoBehaviour {

    const float fullFuel = 100;
    // Fuel used per second of riding.
    const float drain = 1.5f;
    public static float digitalFuel = fullFuel;
    // True while the run is on and fuel drains.
    public static bool InputCheck1;
    public static bool powerEndCheck;
    public static PowerScript instance;

    void Awake () {
        instance = this;
        digitalFuel = fullFuel;
        powerEndCheck = false;
    }

    void Update () {
        if (HarleyVRodDef.healthBoxCheck)
        {
            HarleyVRodDef.healthBoxCheck = false;
            digitalFuel = fullFuel;
        }
        if (InputCheck1 && !HarleyVRodDef.CrushCheck)
        {
            digitalFuel -= drain * Time.deltaTime;
            if (digitalFuel <= 0)
            {
                digitalFuel = 0;
                InputCheck1 = false;
                powerEndCheck = true;
            }
        }
    }

    public void reStartFtn()
    {
        digitalFuel = fullFuel;
        InputCheck1 = true;
        GameObject.Find(GameControl.PlayerBike).GetComponent<HarleyVRodDef>().reStartFtn();
    }
}
