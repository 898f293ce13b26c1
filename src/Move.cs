/*
 * Runs the bike selection screen. Start loads the coin balance and the ownership of bikes 2 and 3
 * from PlayerPrefs and shows bike 1. Next and Back move count between 0 and 2 and switch the
 * matching model, selection, info, price and buy objects. The two purchase methods take coins from
 * the shared HarleyVRodDef.coinsGamePlay and save both the balance and ownership. Escape and
 * backToMainMenu follow the same two-step rule through notEngouhCoinsCheck, and playFunc leads to
 * GamePlayFunc, which loads the BikeRacing scene.
 */
using UnityEngine;
using UnityEngine.UI;
using GoogleMobileAds.Api;

/// <summary>
/// Bike selection screen. count 0, 1 or 2 is the bike on show, and the static bike*Check flags
/// carry the chosen bike into gameplay.
/// </summary>
public class Move : MonoBehaviour {

    /// <summary>
    /// Objects are grouped per bike: cube is the model, sel the selection marker and info the
    /// details panel. Only bikes 2 and 3 have price and buy objects, because bike 1 has no purchase
    /// path here.
    /// </summary>
    public GameObject cube1, sel1, info1, cube2, sel2, info2, price2, buy2, cube3, sel3, info3, price3,buy3, leftButton, rightButton,VRloader;
    public Text amountText;
    public static bool bike1Check, bike2Check, bike3Check;
    /// <summary>
    /// A value of 1 means the bike is owned. A missing key reads as 0, which means locked.
    /// </summary>
    private static int bikePerchased2, bikeperchased3;
    public GameObject select, start;
    private bool perchasingCheck;
    public static bool notEngouhCoinsCheck, competedCheck;
    public Transform Outer;
    public Transform Inner;
    private Color Color1;
    private Color Color2;
    public GameObject notEnoughCoisDia;
    public static bool selectionCheck;
    public GameObject availableTag;
    public static float savedAmount = 0;
    /// <summary>
    /// Static, so it keeps its value after the scene changes. Start sets it to true each time this
    /// screen opens.
    /// </summary>
    public static bool fromStroeCheck;
    public GameObject bike2StartSheild,bike3StartSheild;
    /// <summary>
    /// Index of the bike on show: 0 is bike 1, 1 is bike 2, 2 is bike 3. Next raises it only from 0
    /// or 1 and Back lowers it only from 1 or 2, so it stays in 0..2. It is an instance field that
    /// starts at 0, which matches the bike-1 view Start builds.
    /// </summary>
    int count;
    public GameObject coinsPanel,loadingScreen;
    // Use this for initialization
    void Start () {
        fromStroeCheck = true;
        selectionCheck = false;
        // These reads run again every time the screen opens, so a purchase saved in an earlier
        // visit shows as owned.
        bikePerchased2 = PlayerPrefs.GetInt("bikePerchased2");
        bikeperchased3 = PlayerPrefs.GetInt("bikeperchased3");
        // Overwrites the static with the saved balance. Gameplay saves each coin to the same key,
        // so the two agree when this screen opens.
        HarleyVRodDef.coinsGamePlay = PlayerPrefs.GetFloat("coinsGamePlay");
        amountText.text = HarleyVRodDef.coinsGamePlay.ToString();
        leftButton.SetActive(false);
        rightButton.SetActive(true);
        cube1.SetActive(true);
        cube2.SetActive(false);
        cube3.SetActive(false);
        sel1.SetActive(true);
        sel2.SetActive(false);
        sel3.SetActive(false);
        info1.SetActive(true);
        info2.SetActive(false);
        info3.SetActive(false);
        price2.SetActive(false);
        price3.SetActive(false);
        availableTag.SetActive(true);

        // Bike 1 is the default selection each time the screen opens, even if another owned bike
        // was chosen on an earlier visit.
        bike2Check = false;
        bike3Check = false;
        bike1Check = true;

        // Both ownership checks do the same thing and ignore which bike is on show: owning either
        // bike swaps the start object for select.
        if (bikePerchased2 == 1)
        {
            price2.SetActive(false);
            select.SetActive(true);
            start.SetActive(false); 
           
        }
        if (bikeperchased3 == 1)
        {
            price3.SetActive(false);
            select.SetActive(true);
            start.SetActive(false); 
        }
        perchasingCheck = false;
        // Starts true, so the first Escape or back only closes the coins panel (cancelCoins clears
        // the flag). A second press leaves the screen.
        notEngouhCoinsCheck = true;
       
        // The banner stays up while browsing. GamePlayFunc hides it before gameplay.
        AdsManager.Instance.showBanner();

    }
	
	// Update is called once per frame
	void Update () {

        // Escape is also the Android back button in Unity, so this handles the device back key.
        if (Input.GetKeyDown(KeyCode.Escape))
        {
            if (notEngouhCoinsCheck)
            {
                PlaySound.instance.PlayButtonSound();
                cancelCoins();
            }
            else
            {
                Application.LoadLevel("MainMenu2");
                // Static, so it is still set when MainMenu2 loads and EnvoCheckScript opens the
                // track panel.
                selectionCheck = true;
            }
        }
        // Refreshed every frame so coins added elsewhere show without a callback here.
        amountText.text = HarleyVRodDef.coinsGamePlay.ToString();
	}

    /// <summary>
    /// Adds no coins itself. It only asks AdsManager to show a rewarded ad.
    /// </summary>
    public void buyCoins()
    {
        PlaySound.instance.PlayButtonSound();
        AdsManager.Instance.ShowRewardedUnityADS();
    }

    /// <summary>
    /// Clearing the flag is what lets the next Escape or back press leave the screen instead of
    /// closing the panel again.
    /// </summary>
    public void cancelCoins()
    {
        PlaySound.instance.PlayButtonSound();
        notEngouhCoinsCheck = false;
        coinsPanel.SetActive(false);
    }

    public void Next()
    {
        // count 0 moves to bike 2 and count 1 moves to bike 3. At count 2 the right button is
        // hidden, so this is normally the last step.
        if (count == 0)
        {
            PlaySound.instance.PlayButtonSound();
            leftButton.SetActive(true);
            rightButton.SetActive(true);
            cube1.SetActive(false);
            cube2.SetActive(true);
            cube3.SetActive(false);
            sel1.SetActive(false);
            sel2.SetActive(true);
            sel3.SetActive(false);
            info1.SetActive(false);
            info2.SetActive(true);
            info3.SetActive(false);


            // A locked bike shows its buy button, price and start shield. The bike*Check flags are
            // left as they were, so the last owned bike stays selected.
            if (bikePerchased2 == 0)
            {
                buy2.SetActive(true);
                buy3.SetActive(false);
                price2.SetActive(true);
                price3.SetActive(false);
                availableTag.SetActive(false);
                bike2StartSheild.SetActive(true);
                bike3StartSheild.SetActive(false);
            }
            else if (bikePerchased2 == 1)
            {
                buy2.SetActive(false);
                buy3.SetActive(false);
                // Only an owned bike becomes the selection when it is browsed to.
                bike2Check = true;
                bike3Check = false;
                bike1Check = false;
                price2.SetActive(false);
                price3.SetActive(false);
                availableTag.SetActive(true);
                bike2StartSheild.SetActive(false);
                bike3StartSheild.SetActive(false);
            }

            // Raised only after the view is built, so the next Next call enters the bike-3 branch.
            count++;
        }
        else if (count == 1)
        {
            PlaySound.instance.PlayButtonSound();
            leftButton.SetActive(true);
            // Bike 3 is the last bike, so only the left button remains.
            rightButton.SetActive(false);
            cube1.SetActive(false);
            cube2.SetActive(false);
            cube3.SetActive(true);
            sel1.SetActive(false);
            sel2.SetActive(false);
            sel3.SetActive(true);
            info1.SetActive(false);
            info2.SetActive(false);
            info3.SetActive(true);
            // Same rule for bike 3: it is selected only if owned, otherwise its buy controls are
            // shown.
            if (bikeperchased3 == 0)
            {
                buy2.SetActive(false);
                buy3.SetActive(true);
                price2.SetActive(false);
                price3.SetActive(true);
                availableTag.SetActive(false);
                bike3StartSheild.SetActive(true);
                bike2StartSheild.SetActive(false);
            }
            else if (bikeperchased3 == 1)
            {
                buy2.SetActive(false);
                buy3.SetActive(false);
                bike2Check = false;
                bike3Check = true;
                bike1Check = false;
                price2.SetActive(false);
                price3.SetActive(false);
                availableTag.SetActive(true);
                bike2StartSheild.SetActive(false);
                bike3StartSheild.SetActive(false);
            }
            count++;
        }
        else
        {
            PlaySound.instance.PlayButtonSound();
            leftButton.SetActive(false);
            rightButton.SetActive(true);
            cube1.SetActive(true);
            cube2.SetActive(false);
            cube3.SetActive(false);
            bike2StartSheild.SetActive(false);
            bike3StartSheild.SetActive(false);
        }
       
    }
    /// <summary>
    /// count 2 returns to bike 2 and count 1 returns to bike 1. At count 0 nothing happens and no
    /// sound plays.
    /// </summary>
    public void Back()
    {
        // Back from bike 3 repeats the bike-2 view that Next shows from count 0.
        if (count == 2) {
            PlaySound.instance.PlayButtonSound();
            leftButton.SetActive(true);
            rightButton.SetActive(true);
            cube1.SetActive(false);
            cube2.SetActive(true);
            cube3.SetActive(false);
            sel1.SetActive(false);
            sel2.SetActive(true);
            sel3.SetActive(false);
            info1.SetActive(false);
            info2.SetActive(true);
            info3.SetActive(false);
            if (bikePerchased2 == 0)
            {
                buy2.SetActive(true);
                buy3.SetActive(false);
                price2.SetActive(true);
                price3.SetActive(false);
                availableTag.SetActive(false);
                bike2StartSheild.SetActive(true);
                bike3StartSheild.SetActive(false);
            }
            else if (bikePerchased2 == 1)
            {
                buy2.SetActive(false);
                buy3.SetActive(false);
                bike2Check = true;
                bike3Check = false;
                bike1Check = false;
                price2.SetActive(false);
                price3.SetActive(false);
                availableTag.SetActive(true);
                bike2StartSheild.SetActive(false);
                bike3StartSheild.SetActive(false);
            }
            count--;
        }
        else if (count == 1) {
            PlaySound.instance.PlayButtonSound(); 
            leftButton.SetActive(false);
            rightButton.SetActive(true);
            cube1.SetActive(true);
            cube2.SetActive(false);
            cube3.SetActive(false);
            sel1.SetActive(true);
            sel2.SetActive(false);
            sel3.SetActive(false);
            info1.SetActive(true);
            info2.SetActive(false);
            info3.SetActive(false);
            price2.SetActive(false);
            price3.SetActive(false);
            bike2StartSheild.SetActive(false);
            bike3StartSheild.SetActive(false);
            availableTag.SetActive(true);

            buy2.SetActive(false);
            buy3.SetActive(false);
            bike2Check = false;
            bike3Check = false;
            bike1Check = true;
            count--;
        }

    }

    /// <summary>
    /// If the bike is already owned, this method does nothing at all and plays no sound.
    /// </summary>
    public void Bike2PerchasedFunc()
    {
        if (bikePerchased2 == 0)
        {
            // Bike 2 costs 5000. For example, 7200 leaves 2200. The purchase is skipped entirely
            // if the bike is already owned.
            if (HarleyVRodDef.coinsGamePlay >= 5000)
            {
                PlaySound.instance.laser_fire_sound();
                HarleyVRodDef.coinsGamePlay = HarleyVRodDef.coinsGamePlay - 5000;
                PlayerPrefs.SetFloat("coinsGamePlay", HarleyVRodDef.coinsGamePlay);
                PlayerPrefs.Save();

                // The balance is saved first, then ownership. Each is saved separately, so the new
                // balance and the ownership flag are both stored before the UI updates.
                bikePerchased2 = 1;
                PlayerPrefs.SetInt("bikePerchased2", bikePerchased2);
                PlayerPrefs.Save();
                price2.SetActive(false);
                select.SetActive(true);
                start.SetActive(false);
                // Buying makes bike 2 the selection and removes its lock visuals (start shield,
                // buy button, price).
                bike2Check = true;
                perchasingCheck = true;
                bike2StartSheild.SetActive(false);
                buy2.SetActive(false);

                availableTag.SetActive(true);
            }
            else
            {
                // A short balance deducts nothing. The flag makes the next Escape or back close
                // the panel instead of leaving.
                notEngouhCoinsCheck = true;
                notEnoughCoisDia.SetActive(true);
                openInsufficientCoins();

            }
        }
    }
    /// <summary>
    /// Opens the coins panel alongside the not-enough-coins dialog. cancelCoins closes it again.
    /// </summary>
    void openInsufficientCoins()
    {
        coinsPanel.SetActive(true);
    }
    /// <summary>
    /// Same flow as Bike2PerchasedFunc, for bike 3 and its own saved key.
    /// </summary>
    public void Bike3OerchasedFunc()
    {
        if (bikeperchased3 == 0)
        {
            // Bike 3 costs 20000. For example, 25000 leaves 5000.
            if (HarleyVRodDef.coinsGamePlay >= 20000)
            {
                PlaySound.instance.laser_fire_sound();
                HarleyVRodDef.coinsGamePlay = HarleyVRodDef.coinsGamePlay - 20000;
                PlayerPrefs.SetFloat("coinsGamePlay", HarleyVRodDef.coinsGamePlay);
                PlayerPrefs.Save();

                bikeperchased3 = 1;
                PlayerPrefs.SetInt("bikeperchased3", bikeperchased3);
                PlayerPrefs.Save();
                price3.SetActive(false);
                select.SetActive(true);
                start.SetActive(false);
                bike3Check = true;
                perchasingCheck = true;
                bike3StartSheild.SetActive(false);
                buy3.SetActive(false);

                availableTag.SetActive(true);
            }
            else
            {
                // Same short-balance handling as bike 2: nothing is deducted and the coins panel
                // opens.
                notEngouhCoinsCheck = true;
                notEnoughCoisDia.SetActive(true);
                openInsufficientCoins();
            }
        }
    }

    /// <summary>
    /// Invoke counts scaled time, so the 4 s delay stretches or stops if Time.timeScale changes.
    /// </summary>
    public void playFunc()
    {
        PlaySound.instance.PlayButtonSound();
        // The scene loads 4 s later. GamePlayFunc plays the button sound a second time.
        Invoke("GamePlayFunc", 4);
        
    }
    /// <summary>
    /// The loading screen is turned on before the load call so it shows during the scene change.
    /// </summary>
    public void GamePlayFunc()
    {
        PlaySound.instance.PlayButtonSound();
        loadingScreen.SetActive(true);
        Application.LoadLevel("BikeRacing");
        AdsManager.Instance.hideBanner();
    }

    public void backToMainMenu()
    {
        // Same two-step behaviour as Escape in Update: close the coins panel first, then leave.
        if (notEngouhCoinsCheck)
        {
            PlaySound.instance.PlayButtonSound();
            cancelCoins();
        }
        else
        {
            PlaySound.instance.PlayButtonSound();
            Application.LoadLevel("MainMenu2");
            selectionCheck = true;
        }
    }

    public void AmountCollectionfunc()
    {
        PlaySound.instance.PlayButtonSound();
        // Adds 1000 coins with no condition and saves at once.
        HarleyVRodDef.coinsGamePlay = HarleyVRodDef.coinsGamePlay + 1000;
        // The shared static is updated first, so Update shows the new amount on the next frame.
        PlayerPrefs.SetFloat("coinsGamePlay", HarleyVRodDef.coinsGamePlay);
        PlayerPrefs.Save();
    }
    
}
