using UnityEngine;

/// <summary>
/// On a traffic vehicle: its collider is off while the bike has a shield or a boost, so the bike
/// passes through.
/// </summary>
public class CollisionFalseScript : MonoBehaviour {

    public static bool shieldCheck, boostCheck;

    void Update () {
        GetComponent<Collider>().enabled = !(shieldCheck || boostCheck);
    }
}
