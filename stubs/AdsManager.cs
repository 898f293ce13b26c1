// Stand-in for the ad networks: prints each request it gets. A rewarded ad never pays.
using UnityEngine;

public class AdsManager : MonoBehaviour
{
    public static AdsManager Instance;

    void Awake() => Instance = this;

    static void Request(string what) => EngineHost.Print("[ads] " + what);

    public void ShowRewardedUnityADS() => Request("rewarded video (no reward is paid)");
    public void showNativeAds(string size) => Request("native ad " + size);
    public void hideLargeNativeAd() => Request("hide large native ad");
    public void showBanner() => Request("banner");
    public void hideBanner() => Request("hide banner");
    public void showHeyzapUnity() => Request("heyzap");
    public void showSmallNativeAd() => Request("small native ad");
    public void hideSmallNativeAd() => Request("hide small native ad");
    public void showlargeNativeAd() => Request("native ad large");
    public void ExitAds() => Request("exit ads");
    public void showInterstitial() => Request("interstitial");
}
