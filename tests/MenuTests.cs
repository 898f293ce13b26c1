/*
 * Drives the main menu through typed host commands (wait, tap object and method, key, load) and
 * checks saved values, which panels show, scene loads and the lines printed for ads, links, sounds
 * and sharing. Each fact begins on the empty save and reset statics that GameTest prepares. Saved
 * writes keys as a previous session would, and reloading MainMenu2 makes the menu read them.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class MenuTests : GameTest
{
    [Fact]
    public void M1_FirstRunSeedsTheSaveOnceAndShowsTheBestScore()
    {
        // On an empty save the first menu frames must write all three bike locks as "true" and the
        // first-start key as "false", and show a best score of 0.
        Play("wait 0.1");
        Assert.Equal("true", PlayerPrefs.GetString(GameControl.HAYABUSA_BLUE_LOCKED_KEY));
        Assert.Equal("true", PlayerPrefs.GetString(GameControl.HARLEY_DEF_LOCKED_KEY));
        Assert.Equal("true", PlayerPrefs.GetString(GameControl.HARLEY_RED_LOCKED_KEY));
        Assert.Equal("false", PlayerPrefs.GetString(GameControl.FIRST_START_KEY));
        Assert.Equal("0", Text("Highscore"));

        // Seeded values must survive the reload: a later visit may not write the locks or coins
        // again, and the best score 12 is shown.
        Saved((GameControl.COINS_KEY, 700f), (GameControl.HARLEY_DEF_LOCKED_KEY, "false"), (GameControl.BEST_SCORE_KEY, 12));
        Play("load MainMenu2", "wait 0.1");
        Assert.Equal(700f, PlayerPrefs.GetFloat(GameControl.COINS_KEY));
        Assert.Equal("false", PlayerPrefs.GetString(GameControl.HARLEY_DEF_LOCKED_KEY));
        Assert.Equal("12", Text("Highscore"));
    }

    [Fact]
    public void M2_BackKeyClosesTheCoinStoreThenTogglesTheQuitDialog()
    {
        // With the coin store open, Escape only closes it; neither the quit dialog nor any other
        // panel opens on that press.
        Play("wait 0.1", "tap TrackSelect unlockCityFunc", "key Escape");
        Assert.False(Shown("CoinsPanel"));
        Assert.False(Shown("QuitDialog"));

        // The next Escape opens the quit dialog, hides the menu objects and prints the exit ad
        // line; a further Escape closes it again.
        Play("key Escape");
        Assert.True(Shown("QuitDialog"));
        Assert.False(Shown("MenuObjects"));
        Assert.True(Printed("[ads] exit ads"));
        Play("key Escape");
        Assert.False(Shown("QuitDialog"));
        Assert.True(Shown("MenuObjects"));
        // BtnQuitNo restores the menu the same way a second Escape does.
        Play("key Escape", "tap Menu BtnQuitNo");
        Assert.False(Shown("QuitDialog"));
        Assert.True(Shown("MenuObjects"));

        // From settings, Escape goes back to OtherCanvas and does not ask to quit.
        Play("tap TrackSelect SettingFunc", "key Escape");
        Assert.False(Shown("SettingsPanel"));
        Assert.False(Shown("QuitDialog"));
        Assert.True(Shown("OtherCanvas"));
        // Selection mode is opened by hand; Escape from it also returns to OtherCanvas without the
        // quit dialog.
        Obj("SelectionMode").SetActive(true);
        Obj("OtherCanvas").SetActive(false);
        Play("key Escape");
        Assert.False(Shown("SelectionMode"));
        Assert.True(Shown("OtherCanvas"));
        Assert.False(Shown("QuitDialog"));

        Play("tap Menu BtnQuitYes");
        Assert.True(EngineHost.QuitRequested);
    }

    [Fact]
    public void M3_SoundButtonFlipsTheSettingAndGameplayFollowsIt()
    {
        // GetInt uses a default of 1 here, so reading 0 proves the tap stored 0 rather than
        // leaving the key absent.
        Play("wait 0.1", "tap Menu BtnSoundClick");
        Assert.Equal(0, PlayerPrefs.GetInt("SOUND", 1));
        Assert.False(GameControl.GetInstance().VolumeOn);
        Assert.Equal(0, AudioListener.volume);
        Assert.True(Shown("BtnSoundOff"));
        Assert.False(Shown("BtnSoundOn"));
        // After pause and resume in gameplay, the volume stays 0 and the listener stays paused, so
        // resuming follows the saved sound setting.
        Play("load BikeRacing", "wait 0.5", "tap Controller PauseFunc", "tap Controller ResumeFunc");
        Assert.Equal(0, AudioListener.volume);
        Assert.True(AudioListener.pause);

        Play("load MainMenu2", "wait 0.1", "tap Menu BtnSoundClick");
        // The default is 0 here, so reading 1 proves the second tap stored 1.
        Assert.Equal(1, PlayerPrefs.GetInt("SOUND", 0));
        Assert.True(GameControl.GetInstance().VolumeOn);
        Assert.True(Shown("BtnSoundOn"));
        Assert.False(Shown("BtnSoundOff"));
        Play("load BikeRacing", "wait 0.5", "tap Controller PauseFunc", "tap Controller ResumeFunc");
        Assert.Equal(1, AudioListener.volume);
        Assert.False(AudioListener.pause);
    }

    [Fact]
    public void M4_PlayShowsLoadingAndAnAdThenOpensTheStoreTwoSecondsLater()
    {
        // The loading panel and interstitial come at once. The scene is still MainMenu2 1.9 s
        // after the tap and StoreScene by 2.1 s.
        Play("wait 0.1", "tap Menu BtnPlayClick");
        Assert.True(Shown("LoadingPanel"));
        Assert.True(Printed("[ads] interstitial"));
        Play("wait 1.9");
        Assert.Equal("MainMenu2", Application.loadedLevelName);
        Play("wait 0.2");
        Assert.Equal("StoreScene", Application.loadedLevelName);

        // callgame must load build index 2, whose name is Level 2.
        Play("load MainMenu2", "tap Menu callgame", "wait 0.1");
        Assert.Equal(2, Application.loadedLevel);
        Assert.Equal("Level 2", Application.loadedLevelName);
    }

    [Fact]
    public void M5_LinksOpenTheirAddressesAndShareUsesTheShareSheet()
    {
        // The three link taps must print three different https addresses; Distinct fails if two
        // buttons open the same one. The share tap must print a share line that carries a link.
        Play("tap Menu BtnMoreClick", "tap Menu BtnRateClick", "tap Menu BtnfbClick", "tap Menu BtnShareClick");
        var urls = EngineHost.Printed.Where(l => l.StartsWith("[url] https://")).ToList();
        Assert.Equal(3, urls.Distinct().Count());
        Assert.Contains(EngineHost.Printed, l => l.StartsWith("[share] ") && l.Contains("https://"));
    }

    [Fact]
    public void M6_PanelsOpenAndBackClosesTheCoinStoreBeforeTheTrackDialog()
    {
        // activeSelf is read instead of Shown, so the markers are checked even if a parent panel
        // is hidden.
        Play("wait 0.1", "tap Menu HighwayFunc");
        Assert.True(Obj("HighwaySel").activeSelf);
        Assert.False(Obj("HighwayUnsel").activeSelf);
        // Opening the track panel hides both native ads.
        Play("tap Menu EnvoDiaActiveFunc");
        Assert.True(Shown("TrackPanel"));
        Assert.True(Printed("[ads] hide large native ad"));
        Assert.True(Printed("[ads] hide small native ad"));

        // With the coin store opened over the track panel, the first back closes only the store
        // and the second closes the track panel.
        Play("tap TrackSelect unlockCityFunc", "tap Menu backFunc");
        Assert.False(Shown("CoinsPanel"));
        Assert.True(Shown("TrackPanel"));
        Play("tap Menu backFunc");
        Assert.False(Shown("TrackPanel"));
    }

    [Fact]
    public void M7_ZoomOutTweensThePlayButtonForOneSecondAndTheGuiDrawsNothing()
    {
        Play("wait 0.1");
        var menu = Get<MainMenuScript>("Menu");
        var rect = Field<LTRect>(menu, "PlayBtnRect");
        float x = rect.rect.x, width = rect.rect.width;
        // The private flag is cleared by reflection so that its return to true marks the end of
        // the zoom tween.
        menu.GetType().GetField("AnimPlayBtn", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic).SetValue(menu, false);
        Play("tap Menu ZoomOutButton", "wait 0.5");
        Assert.False(Field<bool>(menu, "AnimPlayBtn"));
        // Halfway through, the flag is still false and the rect's x has moved.
        Assert.NotEqual(x, rect.rect.x);
        Play("wait 0.55");
        Assert.True(Field<bool>(menu, "AnimPlayBtn"));
        // After about 1.05 s, x ends 10% of the width to the right of its start (a width of 200
        // gives x + 20) and the width is back to its start value, both to three decimals.
        Assert.Equal(x + width * 0.1f, rect.rect.x, 3);
        Assert.Equal(width, rect.rect.width, 3);

        // These three handlers must not throw, open a link or load a level.
        Play("tap Menu MapMenu", "tap Menu ShowAboutWindow", "tap Menu ShowLoading");
        Assert.DoesNotContain(EngineHost.Printed, l => l.StartsWith("[exception]") || l.StartsWith("[url]") || l.StartsWith("[scene] Level"));
    }

    [Fact]
    public void T1_TrackChoiceSetsOneFlagAndStartShowsCoinsLocksAndTheReturnPanel()
    {
        Play("wait 0.1");
        // Coins are read from coinsGamePlay and shown as whole-number text; a city purchase flag
        // of 1 hides only the city lock.
        Saved(("coinsGamePlay", 1500f), ("CityPurchasedCheck", 1));
        Play("load MainMenu2", "wait 0.1");
        Assert.Equal("1500", Text("SavedCoins"));
        Assert.False(Obj("CityLocked").activeSelf);
        Assert.True(Obj("IslandLocked").activeSelf);
        Assert.False(Shown("TrackPanel"));

        // Each track tap sets exactly one of the three static flags and swaps its own selected and
        // unselected markers; tuples let one assert cover them all.
        Play("tap TrackSelect IslandCheckFunc");
        Assert.Equal((false, true, false), (EnvoCheckScript.cityCheck, EnvoCheckScript.islandCheck, EnvoCheckScript.oldCheck));
        Assert.Equal((true, false, false, true), (Obj("IslandSel").activeSelf, Obj("IslandUnsel").activeSelf, Obj("CitySel").activeSelf, Obj("CityUnsel").activeSelf));
        Play("tap TrackSelect CityCheckFunc");
        Assert.Equal((true, false, false), (EnvoCheckScript.cityCheck, EnvoCheckScript.islandCheck, EnvoCheckScript.oldCheck));
        Assert.Equal((true, false, false, true), (Obj("CitySel").activeSelf, Obj("CityUnsel").activeSelf, Obj("IslandSel").activeSelf, Obj("IslandUnsel").activeSelf));
        Play("tap TrackSelect HighWayFunc");
        Assert.Equal((false, false, true), (EnvoCheckScript.cityCheck, EnvoCheckScript.islandCheck, EnvoCheckScript.oldCheck));
        Assert.Equal((true, false, false), (Obj("HighwaySel").activeSelf, Obj("HighwayUnsel").activeSelf, Obj("CitySel").activeSelf));

        // Two back taps in the store must return to MainMenu2 with the track panel already open.
        Play("load StoreScene", "wait 0.1", "tap Store backToMainMenu", "tap Store backToMainMenu", "wait 0.1");
        Assert.Equal("MainMenu2", Application.loadedLevelName);
        Assert.True(Shown("TrackPanel"));
    }

    [Fact]
    public void T2_UnlockingATrackSpendsItsPriceOnceAndAShortBalanceOpensTheCoinsPanel()
    {
        // 9999 coins is short of the city price: nothing is spent, no purchase is saved, and the
        // coins panel opens.
        Play("wait 0.1");
        Saved(("coinsGamePlay", 9999f));
        Play("load MainMenu2", "wait 0.1", "tap TrackSelect unlockCityFunc");
        Assert.Equal(9999f, PlayerPrefs.GetFloat("coinsGamePlay"));
        Assert.Equal(0, PlayerPrefs.GetInt("CityPurchasedCheck"));
        Assert.True(Shown("CoinsPanel"));
        Play("tap TrackSelect cancelCoins");
        Assert.False(Shown("CoinsPanel"));
        // buyCoins prints a rewarded-video request; the shown balance is still 9999 a second
        // later, so no coins are credited here.
        Play("tap TrackSelect buyCoins", "wait 1");
        Assert.Contains(EngineHost.Printed, l => l.StartsWith("[ads] rewarded video"));
        Assert.Equal("9999", Text("SavedCoins"));

        Saved(("coinsGamePlay", 40000f));
        // From 40000, two taps leave 30000 and the city bought, so the price is taken only once.
        // Then 30000 less the island's price leaves 0, so the island costs 30000.
        Play("load MainMenu2", "wait 0.1", "tap TrackSelect unlockCityFunc", "tap TrackSelect unlockCityFunc");
        Assert.Equal(30000f, PlayerPrefs.GetFloat("coinsGamePlay"));
        Assert.Equal(1, PlayerPrefs.GetInt("CityPurchasedCheck"));
        Assert.False(Obj("CityLocked").activeSelf);
        Play("tap TrackSelect UnlockIslandFunc", "tap TrackSelect UnlockIslandFunc", "wait 0.1");
        Assert.Equal(0f, PlayerPrefs.GetFloat("coinsGamePlay"));
        Assert.Equal(1, PlayerPrefs.GetInt("islandPerchasedCheck"));
        Assert.False(Obj("IslandLocked").activeSelf);
        Assert.False(Shown("CoinsPanel"));
        Assert.Equal("0", Text("SavedCoins"));
    }

    [Fact]
    public void T3_SettingsOpenAndCloseWithNativeAdsAndMoreGamesPlaysTheButtonSound()
    {
        // Settings replace OtherCanvas and show the large native ad; going back hides that ad and
        // brings OtherCanvas back.
        Play("wait 0.1", "tap TrackSelect SettingFunc");
        Assert.True(Shown("SettingsPanel"));
        Assert.False(Shown("OtherCanvas"));
        Assert.True(Printed("[ads] native ad large"));
        Play("tap TrackSelect SettingBackFunc");
        Assert.False(Shown("SettingsPanel"));
        Assert.True(Shown("OtherCanvas"));
        Assert.True(Printed("[ads] hide large native ad"));

        // Printed is cleared so the exact list check sees only this tap's output: one button sound
        // and nothing else.
        EngineHost.Printed.Clear();
        Play("tap TrackSelect moreGamesSound");
        Assert.Equal(new[] { "[sound] button" }, EngineHost.Printed);
    }
}
