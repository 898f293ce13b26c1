/*
 * Drives the main menu scene. Start caches the screen size, builds button rectangles and dialog
 * bounds as fractions of it, loads button textures from Resources and seeds PlayerPrefs on first
 * run. Update routes the Escape key through a priority chain of open panels (coin purchase, quit
 * dialog, mode selection, settings) and refreshes the high-score label each frame. The public
 * button handlers toggle panels, persist the sound setting, open store pages and start scene
 * loads, and several of them send messages to AdsGO so its components can show or hide ads. The
 * immediate-mode drawing methods reuse the w, h and rectangles that Start sets, so Start must run
 * before them.
 */
using UnityEngine;
using System;
using UnityEngine.UI;
[System.Serializable]
public class MainMenuScript : MonoBehaviour
{

    /// <summary>
    /// Screen width in pixels, cached once in Start; the rectangles are fractions of it and do not
    /// follow later resolution changes.
    /// </summary>
    private int w;

    /// <summary>
    /// Screen height, cached in Start alongside w.
    /// </summary>
    private int h;

    private Texture AboutTex;

    private Texture TitleTex;

    private Texture LoadingTex;

    /// <summary>
    /// Set only by the play button in MapMenu; while true, OnGUI covers the screen with the loading
    /// texture.
    /// </summary>
    private bool isLoading;

    public Text Highscore;

    public GUIStyle MainGUI;

    public GUIStyle AboutMoreAppsStyle;

    public GUIStyle BackButtonStyle;

    public GUIStyle PlayBtnStyle;

    public GUIStyle RateBtnStyle;

    public GUIStyle MoreAppsStyle;

    public GUIStyle SoundBtnStyle;

    public GUIStyle titleStyle;

    private LTRect AboutWindowRect;

    //LTRect of level
    private LTRect LevelButton;

    private LTRect SoundBtnRect;
    private LTRect TileBtnRect;

    private LTRect PlayBtnRect;
    //Temp rectangle size of PlayButton
    private LTRect PlayBtnTempRect;

    private LTRect AboutBtnRect;

    private LTRect RateBtnRect;

    private LTRect MoreAppsBtnRect;

    private LTRect ExitBtnRect;

    private Texture SoundOn;

    private Texture SoundOff;

    private bool sound;
    //Check if PlayButton animation is over
    private bool AnimPlayBtn = true;

    public int count;

    public GUIStyle skin;

    public GUIStyle noButtonStyle;

    public GUIStyle yesButtonStyle;


    /// <summary>
    /// Bounds of a dialog box centred on screen, half the screen wide and a third high, computed in
    /// Start with integer division.
    /// </summary>
    private int boxStartX;

    private int boxStartY;

    private int boxWidth;

    private int boxHeight;

    /// <summary>
    /// True while the quit dialog is open; Update and BtnQuitNo keep it in step with QuitDialog's
    /// active state.
    /// </summary>
    private bool ExitDialog;

    [NonSerialized]
    public static bool isMenuAds = true;

    public GameObject btnSoundOn;

    public GameObject btnSoundOff;

    public GameObject MenuObjects;

    public GameObject QuitDialog;

    public GameObject envoObj;

    public GameObject envoSelDia;

    public GameObject highwaySel;

    public GameObject highwayUnsel;

    public GameObject selectionMode;

    public GameObject buyCoins;

    public GameObject SettingDia;

    public GameObject otherCanvas;

    /// <summary>
    /// Receives BroadcastMessage calls; each string names a method that components on this object
    /// or its children are expected to provide.
    /// </summary>
    public GameObject AdsGO;

    public GameObject loadingPanel;
    // Use this for initialization
    public virtual void Start()
    {
        // Resets the time scale in case a previous scene left it paused; the Invoke delay in
        // BtnPlayClick counts scaled time and would not elapse at zero.
        Time.timeScale = 1;
        w = Screen.width;
        h = Screen.height;
        sound = true;
        isMenuAds = true;
        if (isMenuAds)
        {
            Debug.LogError("Admob");
            isMenuAds = false;
        }
        // Example at 1920x1080: x = 960 - 480 = 480, y = 540 - 180 = 360, width 960, height 360,
        // which centres the box.
        boxStartX = w / 2 - w / 4;
        boxStartY = h / 2 - h / 6;
        boxWidth = w / 2;
        boxHeight = h / 3;
        skin.normal.background = Resources.Load("dialog2") as Texture2D;
        noButtonStyle.normal.background = Resources.Load("btnNoPressed") as Texture2D;
        noButtonStyle.active.background = Resources.Load("btnNo") as Texture2D;
        yesButtonStyle.normal.background = Resources.Load("btnYesPressed") as Texture2D;
        yesButtonStyle.active.background = Resources.Load("btnYes") as Texture2D;


        ExitDialog = false;


        count = 0;
        // A missing key returns an empty string, so a fresh install takes the else branch; once it
        // stores "false" the seeding does not repeat.
        if (PlayerPrefs.GetString(GameControl.FIRST_START_KEY) == "false")
        {
        }
        else
        {
            // First run: sets the three locked-state keys to "true" and coins to 0, then saves at
            // once so the flag persists even if the app is closed abruptly.
            PlayerPrefs.SetString(GameControl.HAYABUSA_BLUE_LOCKED_KEY, "true");
            PlayerPrefs.SetString(GameControl.HARLEY_DEF_LOCKED_KEY, "true");
            PlayerPrefs.SetString(GameControl.HARLEY_RED_LOCKED_KEY, "true");

            PlayerPrefs.SetString(GameControl.FIRST_START_KEY, "false");
            PlayerPrefs.SetInt(GameControl.COINS_KEY, 0);
            PlayerPrefs.Save();
        }


        AboutTex = Resources.Load("AboutUs") as Texture;
        TitleTex = Resources.Load("Title") as Texture;
        LoadingTex = Resources.Load("LoadingBg") as Texture;

        SoundOn = Resources.Load("btnSound") as Texture;
        SoundOff = Resources.Load("btnSoundPressed") as Texture;

        AboutMoreAppsStyle.normal.background = Resources.Load("moreApps") as Texture2D;
        AboutMoreAppsStyle.hover.background = Resources.Load("moreAppsPressed") as Texture2D;
        AboutMoreAppsStyle.active.background = Resources.Load("moreAppsPressed") as Texture2D;

        BackButtonStyle.normal.background = Resources.Load("ButtonBackOff") as Texture2D;
        BackButtonStyle.hover.background = Resources.Load("ButtonBackOn") as Texture2D;
        BackButtonStyle.active.background = Resources.Load("ButtonBackOn") as Texture2D;

        PlayBtnStyle.normal.background = Resources.Load("btnPlay") as Texture2D;
        PlayBtnStyle.hover.background = Resources.Load("btnPlayPressed") as Texture2D;
        PlayBtnStyle.active.background = Resources.Load("btnPlayPressed") as Texture2D;

        RateBtnStyle.normal.background = Resources.Load("btnRate") as Texture2D;
        RateBtnStyle.hover.background = Resources.Load("btnRatePressed") as Texture2D;
        RateBtnStyle.active.background = Resources.Load("btnRatePressed") as Texture2D;

        MoreAppsStyle.normal.background = Resources.Load("btnMoreApps") as Texture2D;
        MoreAppsStyle.hover.background = Resources.Load("btnMoreAppsPressed") as Texture2D;
        MoreAppsStyle.active.background = Resources.Load("btnMoreAppsPressed") as Texture2D;

        // A missing SOUND setting counts as 1 (on); the on texture is used if either the stored
        // setting or the current listener volume says sound is on.
        if (PlayerPrefs.GetInt("SOUND", 1) == 1 || AudioListener.volume == 1)
            SoundBtnStyle.normal.background = Resources.Load("btnSound") as Texture2D;
        else
            SoundBtnStyle.normal.background = Resources.Load("btnSoundPressed") as Texture2D;

        titleStyle.normal.background = Resources.Load("title") as Texture2D;


        AboutWindowRect = new LTRect(0, 0, w, h);


        // Buttons use w for both sides so they stay square. For example, at w = 1000 the play
        // button is 220 by 220 pixels with its left edge at x = 110.
        SoundBtnRect = new LTRect(0.175f * w, 0.8f * h, 0.1f * w, 0.1f * w);
        TileBtnRect = new LTRect(0 * w, 0.05f * h, 0.9f * w, 0.3f * h);

        PlayBtnRect = new LTRect(0.11f * w, 0.15f * h, 0.22f * w, 0.22f * w);
        //Temporory Rect. PlayBtnTempRect is used to set initial size of PlayButton during zoom out after moving PlayButton to center of screen
        PlayBtnTempRect = new LTRect(0.11f * w, 0.15f * h, 0.22f * w, 0.22f * w);

        RateBtnRect = new LTRect(0.15f * w, 0.55f * h, 0.13f * w, 0.13f * w);

        MoreAppsBtnRect = new LTRect(0.16f * w, 0.55f * h, 0.13f * w, 0.13f * w);
        AdsGO.BroadcastMessage("showSmallNativeAd", 0);
    }

    public virtual void Update()
    {
        // Only one Escape branch runs per frame because of the else-if chain; the coin panel
        // closes first, and the quit dialog opens only when neither selection mode nor settings is
        // showing.
        if (Input.GetKeyDown(KeyCode.Escape) && buyCoins.activeInHierarchy)
        {
            buyCoins.SetActive(false);
        }
        else if (Input.GetKeyDown(KeyCode.Escape) && !ExitDialog && !selectionMode.activeInHierarchy && !SettingDia.activeInHierarchy)
        {
            ExitDialog = true;
            QuitDialog.SetActive(true);
            MenuObjects.SetActive(false);
            AdsGO.BroadcastMessage("ExitAds", 0);
            AdsGO.BroadcastMessage("showlargeNativeAd", 0);
        }
        else if (Input.GetKeyDown(KeyCode.Escape) && ExitDialog)
        {
            ExitDialog = false;
            QuitDialog.SetActive(false);
            MenuObjects.SetActive(true);
            AdsGO.BroadcastMessage("hideLargeNativeAd", 0);

        }
        else if (Input.GetKeyDown(KeyCode.Escape) && selectionMode.activeInHierarchy)
        {
            selectionMode.SetActive(false);
            otherCanvas.SetActive(true);
        }
        else if (Input.GetKeyDown(KeyCode.Escape) && SettingDia.activeInHierarchy)
        {
            SettingDia.SetActive(false);
            otherCanvas.SetActive(true);
            AdsGO.BroadcastMessage("hideLargeNativeAd", 0);
        }
        // Re-read every frame, so a best score stored elsewhere appears without a reload; a
        // missing key shows 0.
        Highscore.text = PlayerPrefs.GetInt(GameControl.BEST_SCORE_KEY).ToString();
    }

    /// <summary>
    /// GUI drawing calls only work inside this callback, so the loading screen is drawn here once
    /// isLoading is set.
    /// </summary>
    public virtual void OnGUI()
    {


        if (isLoading)
            ShowLoading();


    }

    public virtual void HighwayFunc()
    {
        highwaySel.SetActive(true);
        highwayUnsel.SetActive(false);
    }

    public virtual void EnvoDiaActiveFunc()
    {
        envoSelDia.SetActive(true);
        AdsGO.BroadcastMessage("hideLargeNativeAd", 0);
        AdsGO.BroadcastMessage("hideSmallNativeAd", 0);

    }

    /// <summary>
    /// Closes the coin panel if it is open, otherwise closes envoSelDia.
    /// </summary>
    public virtual void backFunc()
    {
        if (buyCoins.activeInHierarchy)
            buyCoins.SetActive(false);
        else
            envoSelDia.SetActive(false);
    }

    public virtual void BtnPlayClick()
    {
        // Shows the loading panel at once, requests an interstitial only outside the editor, then
        // runs changeScene two seconds later through Invoke.
        loadingPanel.SetActive(true);
        if (!Application.isEditor)
            AdsGO.BroadcastMessage("showInterstitial", 0);
        Invoke("changeScene", 2f);
    }

    /// <summary>
    /// Loads by scene name, so the scene must be listed in the build settings.
    /// </summary>
    public virtual void changeScene()
    {
        Application.LoadLevel("StoreScene");


    }

    public virtual void callgame()
    {
        // Loads by build index 2, so the result depends on the scene order in the build settings.
        Application.LoadLevel(2);
    }

    public virtual void BtnMoreClick()
    {
        Application.OpenURL("https://play.google.com/store/apps/developer?id=Dordaza+Games");
    }

    public virtual void BtnRateClick()
    {
        Application.OpenURL("https://play.google.com/store/apps/details?id=com.highway.escape.rush.vr&hl=en");
    }

    public virtual void BtnfbClick()
    {
        Application.OpenURL("https://www.facebook.com/babloogames24");
    }

    public virtual void BtnShareClick()
    {
        SocialNetworks.ShareURL("VR Highway Escape Rush", "https://play.google.com/store/apps/details?id=com.highway.escape.rush.vr&hl=en");
    }

    public virtual void BtnSoundClick()
    {
		// The stored SOUND value, defaulting to 1, sets the direction: 1 turns sound off and 0
		// turns it on. Each branch updates GameControl, the two button objects, the global
		// listener volume and the saved preference together so they stay consistent.
		if (PlayerPrefs.GetInt ("SOUND", 1) == 1) {   
			GameControl.GetInstance ().VolumeOn = false;
			btnSoundOn.SetActive (false);
			btnSoundOff.SetActive (true);
			PlayerPrefs.SetInt ("SOUND", 0);
			AudioListener.volume = 0;
			PlayerPrefs.Save ();
		} else {
			GameControl.GetInstance ().VolumeOn = true;
			btnSoundOn.SetActive (true);
			btnSoundOff.SetActive (false);
			PlayerPrefs.SetInt ("SOUND", 1);
			AudioListener.volume = 1;
			PlayerPrefs.Save ();
		}

    }

    public virtual void BtnQuitYes()
    {
        Application.Quit();
    }

    public virtual void BtnQuitNo()
    {
        // Same steps as the second Escape branch in Update.
        ExitDialog = false;
        QuitDialog.SetActive(false);
        MenuObjects.SetActive(true);
        AdsGO.BroadcastMessage("hideLargeNativeAd", 0);

    }

    public virtual void AnimatePlayButton()
    {
        //Set bool true that animation is over
        AnimPlayBtn = true;
    }

    /// <summary>
    /// Tweens the play button back to the size held in PlayBtnTempRect with an elastic ease; when
    /// the scale tween completes it calls AnimatePlayButton, which sets AnimPlayBtn.
    /// </summary>
    public virtual void ZoomOutButton()
    {
        //Zoom in Playbutton
        LeanTween.scale(PlayBtnRect, new Vector2(PlayBtnTempRect.rect.width, PlayBtnTempRect.rect.height), 1f).setEase(LeanTweenType.easeOutElastic).setOnComplete(AnimatePlayButton);

        // Runs alongside the scale tween over the same second and shifts the button by 10% of its
        // original size, e.g. 22 pixels right and down for a 220-pixel button.
        LeanTween.move(PlayBtnRect, new Vector2(PlayBtnRect.rect.x + PlayBtnTempRect.rect.width * 0.1f, PlayBtnRect.rect.y + PlayBtnTempRect.rect.height * 0.1f), 1f).setEase(LeanTweenType.easeOutElastic);

    }

    public virtual void MapMenu()
    {
        // Set button color to full opacity
        Color tempColor = GUI.color;
        // Forces full opacity so any earlier change to GUI.color does not leave the buttons
        // translucent.
        tempColor.a = 1f;
        GUI.color = tempColor;

        // Stage select button is clicked, start stage 1

		if (GUI.Button(PlayBtnRect.rect, string.Empty, PlayBtnStyle))
		{   
			// Setting isLoading makes OnGUI draw the loading texture while scene 1 loads.
			isLoading = true;
			Application.LoadLevel(1);
		}

        if (GUI.Button(RateBtnRect.rect, string.Empty, RateBtnStyle))
        {
        }

		if (GUI.Button(MoreAppsBtnRect.rect, string.Empty, MoreAppsStyle))
        {
            Application.OpenURL("https://play.google.com/store/apps/developer?id=Dordaza+Games");
        }




    }

    public virtual void ShowAboutWindow()
    {


        // The group starts at the screen origin, so rectangles inside it work as screen
        // coordinates.
        GUI.BeginGroup(AboutWindowRect.rect);
        GUI.DrawTexture(AboutWindowRect.rect, AboutTex);


        if (GUI.Button(new Rect(0.7f * w, 0.8f * h, 0.25f * w, 0.05f * w), string.Empty, AboutMoreAppsStyle))
        {
            Application.OpenURL("https://play.google.com/store/apps/developer?id=Dordaza+Games");
        }
        if (GUI.Button(new Rect(0.05f * w, 0.91f * h, 0.18f * w, 0.06f * w), string.Empty, BackButtonStyle))
        {


            // Needs an AudioSource on this object; without one, GetComponent returns null and the
            // call throws.
            GetComponent<AudioSource>().Play();

        }

        GUI.EndGroup();
    }

    public virtual void ShowLoading()
    {
        // Reads Screen size directly rather than the cached w and h, so it always covers the whole
        // current screen.
        GUI.DrawTexture(new Rect(0, 0, Screen.width, Screen.height), LoadingTex);
    }

    public static void loadDisplayAd()
    {
    }
}
