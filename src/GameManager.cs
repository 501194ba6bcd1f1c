/*
 * Runs one level around the player's health: Awake finds canvases, texts and helpers by scene
 * name, Start restores any saved session, and Update watches for pause keys and for health
 * reaching zero. A death sets isGameOver, saves the score through PersistenceManager and schedules
 * GameOver three seconds later. GameOver freezes time, fills the score texts and shows either a
 * medal panel or the plain game-over panel, chosen from the stored play count. The public methods
 * are button handlers that toggle canvases, Time.timeScale and music, or pass scene loading to
 * SelectLevel.current.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class GameManager : MonoBehaviour
{
    private Canvas canvas;
    private Canvas pauseCanvas;
    private Canvas infoCanvas;
    private Canvas settingsCanvas;
    private GameObject player;

    private DinasourHealth dinasourHealth;
    private ShowInterstitialAds interstitialAds;
    private Text maxScoreText;
    private Text currentScoreText;
    private AudioSource backGroundAudio;
    private bool isGameOver;

    /// <summary>
    /// Medal names. Entry i goes with medalSPrites[i] and is picked by the position of the matching
    /// count in playcountForNewMedal.
    /// </summary>
    private string[] medalValues = {"Bronze", "Silver", "Gold" ,"Platinium" 
                                    ,"Diamond" ,"Master" ,"Grandmaster" ,"Royality", "State"
                                    ,"Country"  ,"Empire"  ,"1st Cup"  ,"Golden Star"  ,"King"
                                    ,"Bronze", "Silver", "Gold" ,"Platinium" 
                                    ,"Diamond" ,"Master" ,"Grandmaster"
                                    ,"Bronze", "Silver", "Gold" ,"Platinium" 
                                    ,"Diamond" ,"Master" ,"Grandmaster"
                                    ,"Bronze","Star","Big Star"};


    /// <summary>
    /// Play counts that earn a medal. ShowMedalOrGameOver uses the position of the new count as the
    /// medal index, so count 5 at position 2 gives medal 2.
    /// </summary>
    private int[] playcountForNewMedal = {1, 3, 5, 7, 9, 12, 14, 16, 18, 20, 23
                                             ,25, 27, 29, 31, 33, 35, 37, 39, 41, 43, 45
                                             ,47,49,51,53,55};

    public Sprite[] medalSPrites;
    private Text medalText;
    private Image medalImage;
    private GameObject medalContainerObj;
    private GameObject goContainerObj;
    private Image hudCurrentMedalImage;

	private CameraSwitcher camSwitcher;

    /// <summary>
    /// Every lookup here is by GameObject name or the Player tag, so each named object must exist
    /// and be active in the scene. If one is missing, Find returns null and the GetComponent call
    /// throws.
    /// </summary>
    void Awake()
    {
        camSwitcher = GetComponent<CameraSwitcher>();
        player = GameObject.FindGameObjectWithTag("Player");
        canvas = GameObject.Find("GameOverCanvas").GetComponent<Canvas>();
        pauseCanvas = GameObject.Find("PauseCanvas").GetComponent<Canvas>();
        infoCanvas = GameObject.Find("InfoCanvas").GetComponent<Canvas>();
        settingsCanvas = GameObject.Find("SettingsCanvas").GetComponent<Canvas>();
        maxScoreText = GameObject.Find("MaxScoreText").GetComponent<Text>();
        currentScoreText = GameObject.Find("CurrentScoreText").GetComponent<Text>();
        Screen.orientation = ScreenOrientation.LandscapeLeft;
        interstitialAds = GameObject.Find("Ads").GetComponent<ShowInterstitialAds>();
        dinasourHealth = player.GetComponent<DinasourHealth>();
        backGroundAudio = GetComponent<AudioSource>();
        medalText = GameObject.Find("MedalText").GetComponent<Text>();
        medalImage = GameObject.Find("MedalImage").GetComponent<Image>();
        medalContainerObj = GameObject.Find("MedalContainer");
        goContainerObj = GameObject.Find("GOcontainer");
        hudCurrentMedalImage = GameObject.Find("CurrentMedalImage").GetComponent<Image>();
    }

    // Use this for initialization
    void Start()
    {
        // Hides the loading canvas that SelectLevel kept shown while this scene loaded
        // asynchronously, so SelectLevel.current must have survived from the earlier scene.
        SelectLevel.current.HideLoadingBar();
        // The level menu and the win panel freeze play, and Time.timeScale survives scene loads.
        Time.timeScale = 1;
            isGameOver = false;
            // The last medal earned is stored under "medal", with -1 when there is none. Only
            // indices 0 to 6 are shown on the HUD icon.
            int medalIndex = PlayerPrefs.GetInt("medal", -1);
            Debug.Log("medalIndex :" + medalIndex);
            if (medalIndex != -1 && medalIndex <= 6)
            {
                hudCurrentMedalImage.sprite = medalSPrites[medalIndex];
            }

            // QuitAndSaveGame sets this flag to 1. By now SelectLevel.Start has already reloaded
            // the saved level. This block restores health and score, then clears current_level and
            // the flag so the next launch starts normally.
            if (PlayerPrefs.GetInt("application_quited") == 1)
            {
                dinasourHealth.SetCurrentHealthByAidPack(PlayerPrefs.GetInt("current_health"));
                // ScoreManager.Awake resets the score to 0 before any Start runs, so this restored
                // value is not overwritten.
                ScoreManager.score = PlayerPrefs.GetInt("current_score");
                PlayerPrefs.SetInt("current_level", 0);
                PlayerPrefs.SetInt("application_quited", 0);
                PlayerPrefs.Save();
            }

            goContainerObj.SetActive(true);
            medalContainerObj.SetActive(true);
    }

    // Update is called once per frame
    void Update()
    {
        // Escape, Menu and Home each pause the game the same way.
        if (Input.GetKeyDown(KeyCode.Escape))
        {
            OpenPauseCanvas();
        }
        if (Input.GetKeyDown(KeyCode.Menu))
        {
            OpenPauseCanvas();
        }
        if (Input.GetKeyDown(KeyCode.Home))
        {
            OpenPauseCanvas();
        }

        Debug.Log("************************************************dh: " + dinasourHealth.currentHealth + "canvas.enabled" + canvas.enabled + "isGameOver " + isGameOver);
        // Health stays at or below zero on every frame of the three-second delay. isGameOver keeps
        // the score from being persisted, and the camera from being switched, on each of those
        // frames.
        if (dinasourHealth != null && dinasourHealth.currentHealth <= 0 && 
            !canvas.enabled && !isGameOver)
        {
            Debug.Log("***************************************Game Over**********************************************");
            isGameOver = true;
            PersistenceManager.Persist(new Score(DateTime.Now.ToUniversalTime(), ScoreManager.score));
            Debug.Log("-------------Game Over----------");
			camSwitcher.SwitchCamera();
			// Invoke counts scaled time, so the delay runs while timeScale is still 1. GameOver
			// then sets it to 0.
			Invoke("GameOver", 3);
        }

    }

    /// <summary>
    /// Sets the game over canvas's active statement, 
    /// freezes the game, and sets scores according to the current score of the player.
    /// </summary>
    void GameOver()
    {
        backGroundAudio.Stop();
        Time.timeScale = 0;
        // Filling the texts before the canvas is enabled means they are correct on its first
        // frame. This call also saves PlayerPrefs.
        SetScoreTexts();
        canvas.enabled = true;
        ShowMedalOrGameOver();
        // Second SwitchCamera call, paired with the one made at the moment of death in Update.
        camSwitcher.SwitchCamera();
        interstitialAds.ShowInterstitial();
    }

    /// <summary>
    /// Increments the stored play count and shows the medal panel instead of the game-over panel
    /// when the new count is listed. Example: a stored count of 4 becomes 5, which is found at
    /// index 2, so medalSPrites[2] and medalValues[2] are shown and "medal" becomes 2. A count of 6
    /// is not listed, so the plain panel shows.
    /// </summary>
    void ShowMedalOrGameOver()
    {
        Debug.Log("-------------ShowMedalOrGameOver----------");
        int playCount = PlayerPrefs.GetInt("playcount");
        PlayerPrefs.SetInt("playcount", ++playCount);
        Debug.Log("playCount  :" + playCount);

        int foundIndex = Array.FindIndex(playcountForNewMedal, p => p.Equals(playCount));
        if (foundIndex != -1)
        {
            Debug.Log("foundIndex :" + foundIndex);
            goContainerObj.SetActive(false);
            medalContainerObj.SetActive(true);

            medalImage.sprite = medalSPrites[foundIndex];
            medalText.text = medalValues[foundIndex];

            // Start reads this back to set the HUD medal icon the next time a level loads.
            PlayerPrefs.SetInt("medal", foundIndex);
        }
        else
        {
            goContainerObj.SetActive(true);
            medalContainerObj.SetActive(false);
        }
    }

    /// <summary>
    /// Set max scores when it is needed.
    /// Also save scores
    /// </summary>
    private void SetScoreTexts()
    {
        int playerScore = ScoreManager.score;
        int maxScore = PlayerPrefs.GetInt("max_score");
        currentScoreText.text = "Score :" + ScoreManager.score;

        if (maxScore > 0)
        {
            if (maxScore > playerScore)
            {
                SetMaxScoreText(maxScore);
            }
            else if (maxScore < playerScore)
            {
                SetMaxScoreText(playerScore);
                PlayerPrefs.SetInt("max_score", playerScore);
            }
            else{
                SetMaxScoreText(playerScore);
            }
        }
        else
        {
            SetMaxScoreText(playerScore);
            PlayerPrefs.SetInt("max_score", playerScore);
        }
        PlayerPrefs.Save();

    }

    private void SetMaxScoreText(int val)
    {
        maxScoreText.text = "Max Score :" + val;
    }

    /// <summary>
    /// Stops the music, freezes scaled time and shows the pause canvas. ResumeGame undoes all
    /// three.
    /// </summary>
    public void OpenPauseCanvas()
    {
        backGroundAudio.Stop();
        Time.timeScale = 0;
        pauseCanvas.enabled = true;
    }
    /// <summary>
    /// timeScale must be reset first because it carries over across scene loads. SelectLevel then
    /// reloads the active scene's build index.
    /// </summary>
    public void ReStartGame()
    {
        Time.timeScale = 1;
        isGameOver = false;
        SelectLevel.current.LoadCurrentScene();
    }

    /// <summary>
    /// Shared exit for the pause, info and settings canvases. It hides all three whichever was open
    /// and restarts the music only if it has stopped.
    /// </summary>
    public void ResumeGame()
    {
        if (!backGroundAudio.isPlaying)
        {
            backGroundAudio.Play();
        }
        Time.timeScale = 1;
        infoCanvas.enabled = false;
        pauseCanvas.enabled = false;
        settingsCanvas.enabled = false;
    }

    public void QuitGame()
    {
        backGroundAudio.Stop();
        Time.timeScale = 0;
        Application.Quit();
    }

    /// <summary>
    /// Freezes the game and shows SelectLevel's persistent menu. The next level's Start sets
    /// timeScale back to 1.
    /// </summary>
    public void OpenSelectLevel()
    {
        backGroundAudio.Stop();
        Time.timeScale = 0;
        SelectLevel.current.OpenSelectLevelMenu();
    }

    public void OpenNextLevel()
    {
        SelectLevel.current.LoadNextScene();
    }

    /// <summary>
    /// On the next launch, SelectLevel.Start loads the saved build index and GameManager.Start
    /// restores health and score from these keys.
    /// </summary>
    public void QuitAndSaveGame()
    {
        PlayerPrefs.SetInt("current_level", SceneManager.GetActiveScene().buildIndex);
        PlayerPrefs.SetInt("current_health", dinasourHealth.currentHealth);
        PlayerPrefs.SetInt("current_score", ScoreManager.score);
        PlayerPrefs.SetInt("application_quited", 1);
        PlayerPrefs.Save();

        Time.timeScale = 1;
        Application.Quit();
    }

    public void ShowInfoCanvas()
    {
        backGroundAudio.Stop();
        Time.timeScale = 0;
        infoCanvas.enabled = true;
    }

    public void OpenSettings()
    {
        backGroundAudio.Stop();
        Time.timeScale = 0;
        // SettingsCanvasManager must sit on the same GameObject as settingsCanvas.
        settingsCanvas.gameObject.GetComponent<SettingsCanvasManager>().Init();
        settingsCanvas.enabled = true;
    }
}
