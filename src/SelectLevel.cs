/*
 * Keeps one persistent level-select and loading canvas, reached through current, that loads scenes
 * asynchronously while a slider shows progress. Start reloads a level saved by
 * GameManager.QuitAndSaveGame, and the loaded level's GameManager later calls HideLoadingBar. It
 * also drives a shut-down confirmation canvas.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class SelectLevel : MonoBehaviour {

    public static SelectLevel current;
    public Slider slider;
    public GameObject levelObjs;
    public GameObject loadingObjs;
    public Canvas shutDownCanvas;
    public Button closeBtn;
    private Canvas selectLevelCanvas;

    /// <summary>
    /// Only the first instance survives scene loads and duplicates destroy themselves, so current
    /// and its canvas stay valid in every level.
    /// </summary>
    void Awake(){
        if (current == null)
        {
            DontDestroyOnLoad(gameObject);
            selectLevelCanvas = gameObject.GetComponent<Canvas>();
            current = this;
        }
        else if(current != this){
            Destroy(gameObject);
        }
    }

    /// <summary>
    /// current_level is 0 unless a saved session is waiting: GetInt returns 0 for a missing key,
    /// and GameManager.Start sets it back to 0 after restoring.
    /// </summary>
    void Start(){
        int current_level = PlayerPrefs.GetInt("current_level");
        if (current_level != 0)
        {
            LoadScene(current_level);
        }
           
        SplashScreen.Hide();
    }

    public void Select(int level)
    {
        levelObjs.SetActive(false);
        loadingObjs.SetActive(true);
        StartCoroutine(AsyncLoad(level));
    }

    /// <summary>
    /// Shows the level buttons while build index 1 loads behind them.
    /// </summary>
    public void OpenSelectLevelMenu(){

        selectLevelCanvas.enabled = true;
        levelObjs.SetActive(true);
        loadingObjs.SetActive(false);
        StartCoroutine(AsyncLoad(1));
    }

    public void LoadCurrentScene()
    {
        LoadScene(SceneManager.GetActiveScene().buildIndex);
    }

    public void LoadScene(int scene)
    {
        selectLevelCanvas.enabled = true;
        levelObjs.SetActive(false);
        loadingObjs.SetActive(true);
        StartCoroutine(AsyncLoad(scene));
    }

    /// <summary>
    /// Wraps past build index 9 back to index 2, so from index 9 the next would be 10, which
    /// becomes 2.
    /// </summary>
    public void LoadNextScene()
    {
        int nextLevel = SceneManager.GetActiveScene().buildIndex + 1;
        if (nextLevel > 9)
        {
            nextLevel = 2;
        }
        LoadScene(nextLevel);
    }

    public void OpenShutDownCnvs()
    {
        shutDownCanvas.enabled = true;
    }

    public void Resume()
    {
        shutDownCanvas.enabled = false;
    }

    public void ShutDown()
    {
        closeBtn.interactable = false;
        Time.timeScale = 1;
        Application.Quit();
    }

    /// <summary>
    /// Waits one frame so the canvas changes draw first. While activation is held back, Unity stops
    /// progress at 0.9, so the slider shows progress / 0.9 (0.45 shows as 0.5) and activation is
    /// allowed once 0.9 is reached.
    /// </summary>
    IEnumerator AsyncLoad(int scene)
    {
        yield return null;

        AsyncOperation ao = SceneManager.LoadSceneAsync(scene);
        ao.allowSceneActivation = false;

        while (!ao.isDone)
        {
            slider.value = Mathf.Clamp01(ao.progress / 0.9f);

            if(Mathf.Approximately(ao.progress, 0.9f))
            {
                ao.allowSceneActivation = true;
            }
            yield return null;
        }
    }

    /// <summary>
    /// Called by GameManager.Start once the new scene is running.
    /// </summary>
    public void HideLoadingBar()
    {
        selectLevelCanvas.enabled = false;
    }
}
