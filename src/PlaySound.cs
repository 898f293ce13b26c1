using UnityEngine;

/// <summary>
/// Plays the button and effect sounds through its AudioSource. One per scene, reached through
/// instance.
/// </summary>
public class PlaySound : MonoBehaviour {

    public static PlaySound instance;
    public AudioClip buttonSound, laserFire, laserImpact, whoosh;

    void Awake () {
        instance = this;
    }

    public void PlayButtonSound()
    {
        GetComponent<AudioSource>().PlayOneShot(buttonSound);
    }
    public void laser_fire_sound()
    {
        GetComponent<AudioSource>().PlayOneShot(laserFire);
    }
    public void laser_impact_sound()
    {
        GetComponent<AudioSource>().PlayOneShot(laserImpact);
    }
    public void play_whoosh_sound()
    {
        GetComponent<AudioSource>().PlayOneShot(whoosh);
    }
}
