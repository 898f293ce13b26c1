/*
 * Runs the environment-selection menu: the three static flags cityCheck, islandCheck and oldCheck
 * record the chosen environment, and each pick shows that option's selected highlight and the
 * other options' unselected ones. Start loads the coin balance and the two purchase flags from
 * PlayerPrefs and hides the lock overlay of any environment already bought. The unlock methods
 * spend from the shared HarleyVRodDef.coinsGamePlay balance and persist both the new balance and
 * the purchase flag, or open the coins panel when the balance is too low. Update redraws the coin
 * label every frame, so balance changes made by other scripts show up.
 */
using UnityEngine;
using UnityEngine.UI;
using GoogleMobileAds.Api;
public class EnvoCheckScript : MonoBehaviour {

    /// <summary>
    /// Read every frame by IslandActiveScript to choose which road patches are active; the other
    /// two flags start false as default static bools.
    /// </summary>
    public static bool cityCheck=false;
    public static bool islandCheck;
    public static bool oldCheck;

    public GameObject CitySel,CityUnsel,islandSel,islandUnsel,ilandLocked,highwaySel,highwayUnsel,cityLocked;
    public static float savedCoins, savedCoins1;
    public Text savedCoinsText;
    /// <summary>
    /// 1 means bought and 0 means locked; a missing PlayerPrefs key reads as 0.
    /// </summary>
    public static int CityPurchasedCheck, islandPerchasedCheck;
    public GameObject settingDia;
    private bool notEngouhCoinsCheck, competedCheck;
    public Transform Outer;
    public Transform Inner;
    private Color Color1;
    private Color Color2;
    public GameObject notEnoughCoisDia;
    public GameObject SelectionEnvo;
    public GameObject otherCanvas;
    public GameObject coinsPanel;
    // Use this for initialization
    void Start () {
        // Move.selectionCheck decides whether the selection panel is already open when the scene
        // starts.
        if (Move.selectionCheck)
        {
            SelectionEnvo.SetActive(true);
        }
        else
        {
            SelectionEnvo.SetActive(false);
        }
        // Only the highlights are reset here; the static choice flags keep whatever value they
        // held before the scene loaded.
        CitySel.SetActive(false);
        CityUnsel.SetActive(true);
        islandSel.SetActive(false);
        islandUnsel.SetActive(true);
        highwaySel.SetActive(false);
        highwayUnsel.SetActive(true);
        // GetFloat returns 0 for a missing key, so the first launch shows a balance of 0.
        HarleyVRodDef.coinsGamePlay = PlayerPrefs.GetFloat("coinsGamePlay");
        savedCoinsText.text = HarleyVRodDef.coinsGamePlay.ToString();
        islandPerchasedCheck = PlayerPrefs.GetInt("islandPerchasedCheck");
        // A bought environment only loses its lock overlay; it still starts out unselected.
        if (islandPerchasedCheck == 1)
        {
            ilandLocked.SetActive(false);
            islandUnsel.SetActive(true);
            islandSel.SetActive(false);
        }
        CityPurchasedCheck = PlayerPrefs.GetInt("CityPurchasedCheck");
        if (CityPurchasedCheck == 1)
        {
            cityLocked.SetActive(false);
            CityUnsel.SetActive(true);
            CitySel.SetActive(false);
        }

    }
    void Update() {

        if (Input.GetKeyDown(KeyCode.Escape))
        {
            PlaySound.instance.PlayButtonSound();
        }
        // Redrawn every frame because coinsGamePlay is a static that other scripts also change.
        savedCoinsText.text = HarleyVRodDef.coinsGamePlay.ToString();
    }
    /// <summary>
    /// The three pick methods set exactly one flag to true, so at most one environment is chosen at
    /// a time.
    /// </summary>
    public void CityCheckFunc()
    {
        PlaySound.instance.PlayButtonSound();
        cityCheck = true;
        islandCheck = false;
        oldCheck = false;


        CitySel.SetActive(true);
        CityUnsel.SetActive(false);
        islandSel.SetActive(false);
        islandUnsel.SetActive(true);
        highwaySel.SetActive(false);
        highwayUnsel.SetActive(true);
    }
    public void IslandCheckFunc()
    {
        PlaySound.instance.PlayButtonSound();
        cityCheck = false;
        islandCheck = true;
        oldCheck = false;


        islandSel.SetActive(true);
        islandUnsel.SetActive(false);
        highwaySel.SetActive(false);
        highwayUnsel.SetActive(true);
        CitySel.SetActive(false);
        CityUnsel.SetActive(true);
    }
    public void HighWayFunc()
    {
        PlaySound.instance.PlayButtonSound();
        cityCheck = false;
        islandCheck = false;
        oldCheck = true;

        highwaySel.SetActive(true);
        highwayUnsel.SetActive(false);
        CitySel.SetActive(false);
        CityUnsel.SetActive(true);
        islandSel.SetActive(false);
        islandUnsel.SetActive(true);
    }
    public void UnlockIslandFunc()
    {
        // An environment that is already bought makes this do nothing, with no sound and no panel.
        if (islandPerchasedCheck == 0)
        {
            // The island costs 30000: a balance of 45000 becomes 15000, while 29999 opens the
            // coins panel instead.
            if (HarleyVRodDef.coinsGamePlay >= 30000)
            {
                HarleyVRodDef.coinsGamePlay = HarleyVRodDef.coinsGamePlay - 30000;
                // The reduced balance is saved before the purchase flag is set.
                PlayerPrefs.SetFloat("coinsGamePlay", HarleyVRodDef.coinsGamePlay);
                PlayerPrefs.Save();

                islandPerchasedCheck = 1;
                PlayerPrefs.SetInt("islandPerchasedCheck", islandPerchasedCheck);
                PlayerPrefs.Save();
                ilandLocked.SetActive(false);
                islandSel.SetActive(false);
                islandUnsel.SetActive(true);

                savedCoinsText.text = HarleyVRodDef.coinsGamePlay.ToString();
            }
            else
            {
                // notEngouhCoinsCheck is set here and cleared in cancelCoins.
                notEngouhCoinsCheck = true;
               openInsufficientCoins();
            }
        }
    }
    public void buyCoins()
    {
        PlaySound.instance.PlayButtonSound();
        AdsManager.Instance.ShowRewardedUnityADS();
    }

    public void cancelCoins()
    {
        PlaySound.instance.PlayButtonSound();
        notEngouhCoinsCheck = false;
        coinsPanel.SetActive(false);
    }
    void openInsufficientCoins()
    {
        coinsPanel.SetActive(true);
    }
    public void unlockCityFunc()
    {
        if (CityPurchasedCheck == 0)
        {
            // The city costs 10000: a balance of 12500 leaves 2500 after buying.
            if (HarleyVRodDef.coinsGamePlay >= 10000)
            {
                HarleyVRodDef.coinsGamePlay = HarleyVRodDef.coinsGamePlay - 10000;
                PlayerPrefs.SetFloat("coinsGamePlay", HarleyVRodDef.coinsGamePlay);
                PlayerPrefs.Save();

                CityPurchasedCheck = 1;
                PlayerPrefs.SetInt("CityPurchasedCheck", CityPurchasedCheck);
                PlayerPrefs.Save();
                cityLocked.SetActive(false);
                CitySel.SetActive(false);
                CityUnsel.SetActive(true);

                savedCoinsText.text = HarleyVRodDef.coinsGamePlay.ToString();
            }
            else
            {
                notEngouhCoinsCheck = true;
                openInsufficientCoins();
            }
        }
    }
    public void SettingFunc()
    {
        PlaySound.instance.PlayButtonSound();
        // Settings and the main canvas swap visibility; SettingBackFunc reverses this and hides
        // the large native ad shown here.
        settingDia.SetActive(true);
        otherCanvas.SetActive(false);
        AdsManager.Instance.showNativeAds("large");
    }
    public void SettingBackFunc()
    {
        PlaySound.instance.PlayButtonSound();
        settingDia.SetActive(false);
        otherCanvas.SetActive(true);
        AdsManager.Instance.hideLargeNativeAd();
    }
 
    public void moreGamesSound()
    {
        PlaySound.instance.PlayButtonSound();
    }
}
