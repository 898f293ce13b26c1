/*
 * Handles pausing during a race. Escape toggles the pause dialog, and PauseFunc and ResumeFunc do
 * the same from buttons. Pausing sets Time.timeScale to 0, mutes the AudioListener and shows ads.
 * Resuming restores time and volume according to MyAudioSettings and hides the ads. Menu and
 * Restart load a scene and hide the ads.
 */
using UnityEngine;
using GoogleMobileAds.Api;
public class GamePlayUIScript : MonoBehaviour {

    public GameObject pause,otherDia;
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
        // Escape is ignored while HarleyVRodDef.CrushCheck is true, which covers the time from a
        // traffic crash until reStartFtn clears it.
        if (!HarleyVRodDef.CrushCheck && Input.GetKeyDown(KeyCode.Escape))
        {
            // Whether the pause dialog is active decides the direction of the toggle.
            if (pause.activeInHierarchy)
            {
                PlaySound.instance.PlayButtonSound();
                pause.SetActive(false);
                otherDia.SetActive(true);
                Time.timeScale = 1;
                // This Escape path restores the volume from soundEffects, where 1 means on and any
                // other value keeps it muted.
                if (MyAudioSettings.soundEffects == 1)
                {
                    AudioListener.volume = 1;
                }
                else {
                    AudioListener.volume = 0;
                }
                AdsManager.Instance.hideLargeNativeAd();
                AdsManager.Instance.hideBanner();
            }
            else 
            {
                PlaySound.instance.PlayButtonSound();
                pause.SetActive(true);
                otherDia.SetActive(false);
              // A timescale of 0 freezes physics and Invoke timers until resume.
              Time.timeScale = 0;
                AudioListener.volume = 0;
                AdsManager.Instance.showHeyzapUnity();
                AdsManager.Instance.showNativeAds("large");
                AdsManager.Instance.showBanner();
            }
        }
	}
    public void PauseFunc()
    {
        PlaySound.instance.PlayButtonSound();
        AdsManager.Instance.showHeyzapUnity();
        AdsManager.Instance.showNativeAds("large");
        AdsManager.Instance.showBanner();
        pause.SetActive(true);
        otherDia.SetActive(false);
        Time.timeScale = 0;
        AudioListener.volume = 0;
    }
    public void MenuFunc()
    {
        PlaySound.instance.PlayButtonSound();
        Application.LoadLevel("MainMenu2");
        AdsManager.Instance.hideLargeNativeAd();
        AdsManager.Instance.hideBanner();
    }
    public void RestartFunc()
    {
        PlaySound.instance.PlayButtonSound();
        Application.LoadLevel("BikeRacing");
        AdsManager.Instance.hideLargeNativeAd();
        AdsManager.Instance.hideBanner();
    }
    public void ResumeFunc()
    {
        PlaySound.instance.PlayButtonSound();
        pause.SetActive(false);
        Time.timeScale = 1;
        // This button path checks the background setting; when it is not 1, the volume stays at
        // the 0 set on pausing.
        if (MyAudioSettings.background == 1)
        {
            AudioListener.volume = 1;
        }
        otherDia.SetActive(true);
        AdsManager.Instance.hideLargeNativeAd();
        AdsManager.Instance.hideBanner();
    }
}
