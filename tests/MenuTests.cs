using UnityEngine;
using UnityEngine.UI;
using Xunit;

// The start, choosing a level, moving between levels, quitting.
public class MenuTests : GameTest
{
    [Fact]
    public void StartShowsTheLevelMenuHidesTheSplashAndKeepsTheSettings()
    {
        Scenes.Launch();

        Assert.Equal(0, Scene);
        Assert.True(Shown("SelectLevelCanvas"));
        Assert.NotNull(GameObject.Find("Level9"));
        Assert.False(SplashScreen.isVisible);
        // With nothing saved, the launch is expected to leave gyroactive at -1 and the
        // accelerometer off.
        Assert.Equal(-1, PlayerPrefs.GetInt("gyroactive"));
        Assert.False(GameSysInfo.current.IsAccelerometerActivated());

        // The world is cleared first, so the gyroactive value of 1 written next is what the second
        // launch reads and turns the accelerometer on from.
        Host.Reset();
        PlayerPrefs.SetInt("gyroactive", 1);
        Scenes.Launch();
        Assert.True(GameSysInfo.current.IsAccelerometerActivated());
    }

    [Fact]
    public void ChoosingALevelLoadsItBehindTheLoadingBarWithTheSavedMedal()
    {
        PlayerPrefs.SetInt("medal", 2);
        Scenes.Launch();

        Host.Click("Level3");
        // 0.06 s into the load the level's objects do not exist yet and the bar stands part way,
        // between 0.2 and 0.9; the full second then finishes the load.
        Host.Wait(0.06f);
        Assert.Null(GameObject.Find("LevelObjs"));
        Assert.InRange(Get<Slider>("LoadingBar").value, 0.2f, 0.9f);
        Host.Wait(1);
        Assert.Equal(3, Scene);
        Assert.False(Shown("SelectLevelCanvas"));
        // A saved medal of 2 is expected to show as the sprite Medal3, one above the stored
        // number.
        Assert.Equal("Medal3", Get<Image>("CurrentMedalImage").sprite.name);
    }

    [Fact]
    public void RestartReloadsTheLevelAndTheLevelMenuOpensFromTheGame()
    {
        PlayLevel(5);
        // Held across the restart: a destroyed Object compares equal to null through the stub's ==
        // operator, so the check below proves this scene's GameManager was destroyed.
        GameObject gameManager = GameObject.Find("GameManager");

        Host.Press(KeyCode.Escape);
        Host.Click("Restart");
        Host.Wait(1);
        Assert.Equal(5, Scene);
        Assert.True(gameManager == null);
        // Escape had frozen time at 0, so the restart must set the scale back to 1.
        Assert.Equal(1f, Time.timeScale);

        Host.Click("Pause");
        Host.Click("LevelMenu");
        Assert.True(Shown("SelectLevelCanvas"));
        Host.Wait(1);
        Assert.Equal(1, Scene);
        Host.Click("Level6");
        Host.Wait(1);
        Assert.Equal(6, Scene);
        Assert.Equal(1f, Time.timeScale);
    }

    [Fact]
    public void TheNextLevelAfterNineIsTwo()
    {
        PlayLevel(9);
        // The score is set directly, and one Step lets the game react to it before NextLevel is
        // clicked; Click must report success.
        ScoreManager.score = 12000;
        Host.Step();

        Assert.True(Host.Click("NextLevel"));
        Host.Wait(1);
        // After level 9 the game wraps to scene 2, not to the level menu at 1.
        Assert.Equal(2, Scene);
        Assert.Equal(1f, Time.timeScale);
    }

    [Fact]
    public void QuitAndSaveResumesLevelHealthAndScoreOnceAtTheNextLaunch()
    {
        PlayLevel(4);
        // 30 damage is expected to leave 70 on the health slider once the saved game resumes.
        Get<DinasourHealth>("Player").TakeDamage(30);
        ScoreManager.score = 700;
        Host.Click("Pause");
        Host.Click("QuitAndSave");
        Assert.True(Host.quit);

        Host.Reset();
        Scenes.Launch();
        Host.Wait(1);
        Assert.Equal(4, Scene);
        Assert.Equal(70f, Get<Slider>("HealthSlider").value);
        Assert.Equal("SCORE: 700", Get<Text>("ScoreText").text);

        // A second relaunch lands on scene 0 again, so the saved game resumes only once.
        Host.Reset();
        Scenes.Launch();
        Host.Wait(1);
        Assert.Equal(0, Scene);
    }

    [Fact]
    public void QuitFromThePausePanelAndFromTheMenusShutDownDialog()
    {
        PlayLevel();
        Host.Press(KeyCode.Escape);
        Host.Click("Quit");
        Assert.True(Host.quit);

        Host.Reset();
        Scenes.Launch();
        Host.Click("Exit");
        Assert.True(Shown("ShutDownCanvas"));
        Host.Click("Resume");
        Assert.False(Shown("ShutDownCanvas"));
        Assert.False(Host.quit);
        Host.Click("Exit");
        Host.Click("ShutDown");
        Assert.True(Host.quit);
        // After ShutDown has been clicked, its button is expected to be no longer interactable.
        Assert.False(Get<Button>("ShutDown").interactable);
    }
}
