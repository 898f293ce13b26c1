/*
 * Checks the bike store scene: browsing the three bikes, buying with the saved coin balance,
 * leaving the store, starting a ride, collecting coins and the spinning showroom bike. OpenStore
 * seeds PlayerPrefs with a balance and any purchase flags before StoreScene loads. Each scenario
 * therefore starts from a known save, and scenarios within one test reopen the store to reset it.
 * Visible UI state is read through Shown and Text on named objects.
 */
using UnityEngine;
using Xunit;

public class StoreTests : GameTest
{
    /// <summary>
    /// Writes coinsGamePlay first, then the extra key and value pairs, and only then loads
    /// StoreScene, so every value is in place before the scene starts.
    /// </summary>
    void OpenStore(float coins, params (string key, object value)[] saved)
    {
        Play("wait 0.1");
        Saved(("coinsGamePlay", coins));
        Saved(saved);
        Play("load StoreScene", "wait 0.1");
    }

    [Fact]
    public void S1_BrowsingShowsEachBikeWithBuyControlsWhenLockedAndSelectsOwnedOnes()
    {
        OpenStore(0);
        Assert.Equal((true, false, true), (Shown("Bike1"), Shown("LeftButton"), Shown("Available")));
        Play("tap Store Next");
        Assert.Equal((false, true, false), (Shown("Bike1"), Shown("Bike2"), Shown("Bike3")));
        Assert.Equal((true, true, true, false), (Shown("Price2"), Shown("Buy2"), Shown("Bike2Shield"), Shown("Available")));
        // Moving onto a locked bike leaves the selected bike at HayabusaBike.
        Assert.Equal("HayabusaBike", GameControl.PlayerBike);
        Play("tap Store Next");
        Assert.Equal((false, true), (Shown("Bike2"), Shown("Bike3")));
        // The third bike is the last one, so its right button is hidden.
        Assert.Equal((true, true, true, false, false), (Shown("Price3"), Shown("Buy3"), Shown("Bike3Shield"), Shown("Buy2"), Shown("RightButton")));
        Play("tap Store Back");
        Assert.Equal((true, false, true), (Shown("Bike2"), Shown("Bike3"), Shown("Buy2")));
        Play("tap Store Back");
        Assert.Equal((true, false, false, true), (Shown("Bike1"), Shown("Bike2"), Shown("Price2"), Shown("Available")));

        // With both purchase flags set, browsing selects each owned bike in turn, and going back
        // twice returns to HayabusaBike.
        OpenStore(0, ("bikePerchased2", 1), ("bikeperchased3", 1));
        Play("tap Store Next");
        Assert.Equal((false, false, true), (Shown("Buy2"), Shown("Price2"), Shown("Available")));
        Assert.Equal("HayabusaBikeBlue", GameControl.PlayerBike);
        Play("tap Store Next");
        Assert.Equal("HarleyVRodDef", GameControl.PlayerBike);
        Play("tap Store Back", "tap Store Back");
        Assert.Equal("HayabusaBike", GameControl.PlayerBike);

        // Only the third bike is owned. It still shows Available with no shield, even though the
        // second bike is locked.
        OpenStore(0, ("bikePerchased2", 0), ("bikeperchased3", 1));
        Play("tap Store Next", "tap Store Next");
        Assert.Equal((false, false, true), (Shown("Buy2"), Shown("Bike2Shield"), Shown("Available")));
    }

    [Fact]
    public void S2_BuyingABikeSpendsItsPriceOnceAndAShortBalanceOpensTheCoinsPanel()
    {
        // 4999 is short of the second bike's price, so nothing is spent or flagged and the coins
        // panel opens.
        OpenStore(4999);
        Play("tap Store Next", "tap Store Bike2PerchasedFunc");
        Assert.Equal(4999f, PlayerPrefs.GetFloat("coinsGamePlay"));
        Assert.Equal(0, PlayerPrefs.GetInt("bikePerchased2"));
        Assert.True(Shown("CoinsPanel"));
        Assert.True(Shown("NotEnoughCoins"));

        OpenStore(25000);
        // The second tap finds the bike already owned, so 25000 drops by 5000 only once, to 20000.
        // The third bike then takes the remaining 20000.
        Play("tap Store Next", "tap Store Bike2PerchasedFunc", "tap Store Bike2PerchasedFunc");
        Assert.Equal(20000f, PlayerPrefs.GetFloat("coinsGamePlay"));
        Assert.Equal(1, PlayerPrefs.GetInt("bikePerchased2"));
        Assert.Equal("HayabusaBikeBlue", GameControl.PlayerBike);
        Play("tap Store Next", "tap Store Bike3OerchasedFunc", "tap Store Bike3OerchasedFunc");
        Assert.Equal(0f, PlayerPrefs.GetFloat("coinsGamePlay"));
        Assert.Equal(1, PlayerPrefs.GetInt("bikeperchased3"));
        Assert.Equal("HarleyVRodDef", GameControl.PlayerBike);
        Assert.False(Shown("CoinsPanel"));
    }

    [Fact]
    public void S3_BackClosesTheCoinsPanelFirstThenReturnsToTheTrackPanel()
    {
        OpenStore(0);
        // Escape with the coins panel open only closes the panel and stays in StoreScene.
        Play("tap Store Bike3OerchasedFunc", "key Escape");
        Assert.False(Shown("CoinsPanel"));
        Assert.Equal("StoreScene", Application.loadedLevelName);
        Play("key Escape", "wait 0.1");
        Assert.Equal("MainMenu2", Application.loadedLevelName);
        Assert.True(Shown("TrackPanel"));

        // backToMainMenu takes a second tap before MainMenu2 loads.
        Play("load StoreScene", "wait 0.1", "tap Store backToMainMenu", "wait 0.1");
        Assert.Equal("StoreScene", Application.loadedLevelName);
        Play("tap Store backToMainMenu", "wait 0.1");
        Assert.Equal("MainMenu2", Application.loadedLevelName);
        Assert.True(Shown("TrackPanel"));
    }

    [Fact]
    public void S4_PlayLoadsTheRideFourSecondsLaterWithTheSelectedBike()
    {
        OpenStore(0, ("bikePerchased2", 1));
        // Play delays the load by about four seconds: the scene is still StoreScene at 3.9 and
        // BikeRacing by 4.1.
        Play("tap Store Next", "tap Store playFunc", "wait 3.9");
        Assert.Equal("StoreScene", Application.loadedLevelName);
        Play("wait 0.2");
        Assert.Equal("BikeRacing", Application.loadedLevelName);
        Play("wait 0.1");
        // Only the selected bike's model is active in the ride.
        Assert.True(Shown("HayabusaBikeBlue"));
        Assert.False(Shown("HayabusaBike"));
        Assert.False(Shown("HarleyVRodDef"));
        Assert.False(Shown("HarleyVRodRed"));
    }

    [Fact]
    public void S5_CoinCollectionAddsAThousandAndBuyCoinsAsksForARewardedAd()
    {
        OpenStore(250);
        // Collection adds 1000, so 250 becomes 1250, and the Amount text shows it.
        Play("tap Store AmountCollectionfunc", "wait 0.1");
        Assert.Equal(1250f, PlayerPrefs.GetFloat("coinsGamePlay"));
        Assert.Equal("1250", Text("Amount"));
        Play("tap Store buyCoins", "wait 1");
        Assert.Contains(EngineHost.Printed, l => l.StartsWith("[ads] rewarded video"));
        // Asking for the rewarded ad leaves the balance unchanged within the one second waited.
        Assert.Equal("1250", Text("Amount"));
    }

    [Fact]
    public void S6_TheShowroomBikeSpins()
    {
        OpenStore(0);
        float before = Obj("Bike1").transform.eulerAngles.y;
        Play("wait 1");
        // Expects 0.45 degrees less per frame over 60 frames, wrapped into 0 to 360 and compared
        // to one decimal place. A start of 10 gives 343.
        Assert.Equal(Mathf.Repeat(before - 0.45f * 60, 360), Obj("Bike1").transform.eulerAngles.y, 1);
    }
}
