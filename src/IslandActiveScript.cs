/*
 * Applies the environment chosen in EnvoCheckScript every frame. City or island turns on its pair
 * of patches and sets RendererOffScript.EnvoCheck. The island choice also switches the skybox to
 * skybox2. Any other choice turns off all four patches and clears the flag.
 */
using UnityEngine;

public class IslandActiveScript : MonoBehaviour {

    public GameObject citypatch1, citypatch2, islandPatch1, islandPatch2;
    public Material skybox1, skybox2;
    // Use this for initialization
    void Start () {
    
    }
	
	// Update is called once per frame
	void Update () {
        // The city is checked first, so it wins if both flags are true.
        if (EnvoCheckScript.cityCheck)
        {
            RendererOffScript.EnvoCheck = true;
            citypatch1.SetActive(true);
            citypatch2.SetActive(true);
            islandPatch1.SetActive(false);
            islandPatch2.SetActive(false);
        }
        else if (EnvoCheckScript.islandCheck)
        {
            RendererOffScript.EnvoCheck = true;
            citypatch1.SetActive(false);
            citypatch2.SetActive(false);
            islandPatch1.SetActive(true);
            islandPatch2.SetActive(true);
            RenderSettings.skybox = skybox2;
        }
        else
        {
            RendererOffScript.EnvoCheck = false;
            citypatch1.SetActive(false);
            citypatch2.SetActive(false);
            islandPatch1.SetActive(false);
            islandPatch2.SetActive(false);
        }

    }
}
