using UnityEngine;
using Xunit;

public class MenuTests : GameTest
{
    [Fact]
    public void M1_FirstRunSeedsTheSaveOnceAndShowsTheBestScore()
    {
        Play("wait 0.1");
        Assert.Equal("true", PlayerPrefs.GetString(GameControl.HAYABUSA_BLUE_LOCKED_KEY));
        Assert.Equal("true", PlayerPrefs.GetString(GameControl.HARLEY_DEF_LOCKED_KEY));
        Assert.Equal("true", PlayerPrefs.GetString(GameControl.HARLEY_RED_LOCKED_KEY));
        Assert.Equal("false", PlayerPrefs.GetString(GameControl.FIRST_START_KEY));
        Assert.Equal("0", Text("Highscore"));

        Saved((GameControl.COINS_KEY, 700f), (GameControl.HARLEY_DEF_LOCKED_KEY, "false"), (GameControl.BEST_SCORE_KEY, 12));
        Play("load MainMenu2", "wait 0.1");
        Assert.Equal(700f, PlayerPrefs.GetFloat(GameControl.COINS_KEY));
        Assert.Equal("false", PlayerPrefs.GetString(GameControl.HARLEY_DEF_LOCKED_KEY));
        Assert.Equal("12", Text("Highscore"));
    }
}
