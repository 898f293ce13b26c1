using UnityEngine;

/// <summary>
/// On highway scenery: hidden while a city or island track is shown (EnvoCheck).
/// </summary>
public class RendererOffScript : MonoBehaviour {

    public static bool EnvoCheck;

    void Update () {
        GetComponent<Renderer>().enabled = !EnvoCheck;
    }
}
