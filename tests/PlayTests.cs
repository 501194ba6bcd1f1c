using System;
using System.IO;
using UnityEngine;
using UnityEngine.Advertisements;
using UnityEngine.UI;
using UnityStandardAssets.CrossPlatformInput;
using Xunit;

// Panels, game over, score and settings.
public class PlayTests : GameTest
{
    [Fact]
    public void PanelsFreezePlayAndResumeClosesThemAll()
    {
        PlayLevel();
        // Each of the three keys opens the same pause panel and freezes time, and Resume has to
        // undo both before the next key is pressed.
        foreach (KeyCode key in new[] { KeyCode.Escape, KeyCode.Menu, KeyCode.Home })
        {
            Host.Press(key);
            Assert.True(Shown("PauseCanvas"));
            Assert.Equal(0f, Time.timeScale);
            Host.Click("Resume");
            Assert.False(Shown("PauseCanvas"));
            Assert.Equal(1f, Time.timeScale);
        }

        Host.Click("Info");
        Host.Click("Settings");
        Assert.True(Shown("InfoCanvas") && Shown("SettingsCanvas"));
        Assert.Equal(0f, Time.timeScale);
        // The GameManager's music is expected to stop while Info and Settings are open and to play
        // again after Resume.
        Assert.False(Get<AudioSource>("GameManager").isPlaying);
        Host.Click("Resume");
        Assert.False(Shown("InfoCanvas") || Shown("SettingsCanvas"));
        Assert.True(Get<AudioSource>("GameManager").isPlaying);
        Assert.Equal(1f, Time.timeScale);
    }

    static void Die()
    {
        Get<DinasourHealth>("Player").TakeDamage(100);
        // One Step lets the game see the death before a test reads its effects.
        Host.Step();
    }

    [Fact]
    public void DeathSavesTheScoreAndThreeSecondsLaterShowsTheGameOverPanel()
    {
        PlayLevel();
        ScoreManager.score = 300;

        Die();
        // The score is persisted at the moment of death, well before the panel, so list[0] already
        // holds it.
        Assert.Equal(300, PersistenceManager.Load().list[0].point);
        Assert.True(Get<Camera>("Camera2").enabled);
        // 2.9 s leaves the panel hidden and 0.2 s more, 3.1 s in all, shows it, so the delay lies
        // between those two times.
        Host.Wait(2.9f);
        Assert.False(Shown("GameOverCanvas"));
        Host.Wait(0.2f);
        Assert.True(Shown("GameOverCanvas"));
        Assert.Equal(0f, Time.timeScale);
        Assert.True(Get<Camera>("Camera1").enabled);
        Assert.Equal("Score :300", Get<Text>("CurrentScoreText").text);
        Assert.Equal("Max Score :300", Get<Text>("MaxScoreText").text);
        Assert.Equal(300, PlayerPrefs.GetInt("max_score"));
        // With no saved playcount, the first death is expected to give Bronze with the sprite
        // Medal1.
        Assert.Equal("Bronze", Get<Text>("MedalText").text);
        Assert.Equal("Medal1", Get<Image>("MedalImage").sprite.name);
        Assert.Null(GameObject.Find("GOcontainer"));
        // One ad is expected for this game over.
        Assert.Equal(1, Advertisement.shownCount);
    }

    /// <summary>
    /// Two plays before give Silver; three give no medal, and then MedalText is not found, since
    /// GameObject.Find skips inactive objects, while GOcontainer stays, the reverse of a run with a
    /// medal.
    /// </summary>
    [Theory]
    [InlineData(2, "Silver")]
    [InlineData(3, null)]
    public void AMedalOnlyAtAnExactPlayCount(int playsBefore, string medal)
    {
        PlayerPrefs.SetInt("playcount", playsBefore);
        PlayLevel();

        Die();
        Host.Wait(3.1f);
        Assert.Equal(medal, GameObject.Find("MedalText")?.GetComponent<Text>().text);
        Assert.Equal(medal == null, GameObject.Find("GOcontainer") != null);
    }

    /// <summary>
    /// The shown and kept max is the larger of the saved max and the score, and a tie keeps it: 500
    /// and 300 give 500 either way, 400 and 400 give 400.
    /// </summary>
    [Theory]
    [InlineData(500, 300, "Max Score :500", 500)]
    [InlineData(300, 500, "Max Score :500", 500)]
    [InlineData(400, 400, "Max Score :400", 400)]
    public void TheMaxScoreIsKeptOrRaised(int maxScore, int score, string shown, int kept)
    {
        PlayerPrefs.SetInt("max_score", maxScore);
        PlayLevel();
        ScoreManager.score = score;

        Die();
        Host.Wait(3.1f);
        Assert.Equal(shown, Get<Text>("MaxScoreText").text);
        Assert.Equal(kept, PlayerPrefs.GetInt("max_score"));
    }

    [Fact]
    public void TheHudShowsTheScoreAndTheTargetScoreWins()
    {
        PlayLevel();
        WeaponsManager weapons = Get<WeaponsManager>("Player");
        // Rights are emptied so the refill to maxRights at the win can be seen; a score of 500 is
        // below the target and leaves them at 0.
        weapons.rights = 0;

        ScoreManager.score = 500;
        Host.Step();
        Assert.Equal("SCORE: 500", Get<Text>("ScoreText").text);
        Assert.False(Shown("WinCanvas"));
        Assert.Equal(0, weapons.rights);

        ScoreManager.score = 50001;
        Host.Step();
        Assert.True(Shown("WinCanvas"));
        Assert.Equal("Your Score: 50001", Get<Text>("WinScoreText").text);
        Assert.Equal(0f, Time.timeScale);
        // Winning persists the score, as a death does.
        Assert.Equal(50001, PersistenceManager.Load().list[0].point);
        Assert.Equal(weapons.maxRights, weapons.rights);
    }

    [Fact]
    public void TheTargetIsRaisedOverTheSavedAverage()
    {
        // A single saved score of 13000 moves the target up: 15399 does not win, while 15400 does.
        PersistenceManager.Persist(new Score(DateTime.UtcNow, 13000));
        PlayLevel();

        ScoreManager.score = 15399;
        Host.Step();
        Assert.False(Shown("WinCanvas"));
        ScoreManager.score = 15400;
        Host.Step();
        Assert.True(Shown("WinCanvas"));
    }

    [Fact]
    public void TheAccelerometerIsRefusedWithoutOneAndReplacesTheStickWithOne()
    {
        PlayLevel();
        Image stick = Get<Image>("MobileSingleStickControl");
        Host.Click("Settings");

        // Without an accelerometer the click is expected to leave gyroactive at -1 and the stick
        // enabled.
        Host.Click("GyroSwitch");
        Assert.Equal(-1, PlayerPrefs.GetInt("gyroactive"));
        Assert.True(stick.enabled);

        SystemInfo.supportsAccelerometer = true;
        // Once the stub reports an accelerometer, two more clicks are expected to end with
        // gyroactive at 1 and both the stick image and its Joystick disabled.
        Host.Click("GyroSwitch");
        Host.Click("GyroSwitch");
        Assert.Equal(1, PlayerPrefs.GetInt("gyroactive"));
        Assert.False(stick.enabled || Get<Joystick>("MobileSingleStickControl").enabled);

        // Log swaps Console.Error for a StringWriter, so the Debug.Log output of the SoundSwitch
        // click can be read back.
        StringWriter log = Log();
        Host.Click("SoundSwitch");
        Assert.Contains("sound  True", log.ToString());
    }
}
