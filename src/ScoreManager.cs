/*
 * Owns the static score and shows it on its Text at each physics step. When the score reaches
 * scoreForNextLevel, it ends the level by freezing time, showing the win canvas and saving the
 * score. Above scoreForWeaponReset it calls the player's WeaponsManager.ResetRights.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

public class ScoreManager : MonoBehaviour
{
    public static int score;
    Text text;
    Canvas winCanvas;
    Text winCanvasScoreText;
    private WeaponsManager weaponsManager;
    public int scoreForWeaponReset = 50000;
    public int scoreForNextLevel = 12000;
    void Awake()
    {
        weaponsManager = GameObject.Find("Player").GetComponent<WeaponsManager>();
        text = GetComponent<Text>();
        winCanvas = GameObject.Find("WinCanvas").GetComponent<Canvas>();
        winCanvasScoreText = GameObject.Find("WinScoreText").GetComponent<Text>();
        // Reset on every scene load. GameManager.Start runs after all Awake calls and may put back
        // a saved score.
        score = 0;
    }

    void Start()
    {
        SetScoreForNextLevel();
    }

    /// <summary>
    /// Raises the target when the average saved score already meets it, adding a fifth of the base
    /// target with integer division. An average of 15000 with target 12000 gives 15000 + 2400 =
    /// 17400, while an average of 9000 leaves 12000.
    /// </summary>
    private void SetScoreForNextLevel()
    {
        if (PersistenceManager.HasScore())
        {
            ScoreCollection collection = PersistenceManager.Load();
            int avarageScore = collection.CalculateAverage();
            if (avarageScore >= scoreForNextLevel)
            {
                scoreForNextLevel = avarageScore + scoreForNextLevel / 5;
            }
        }
    }

    void FixedUpdate()
    {
        text.text = "SCORE: " + score;
        if (score > scoreForWeaponReset)
        {
            // Called at every physics step while the score stays above the threshold.
            weaponsManager.ResetRights();
        }

        if (score >= scoreForNextLevel)
        {
            winCanvasScoreText.text = "Your Score: " + score;
            Time.timeScale = 0;
            winCanvas.enabled = true;

            PersistenceManager.Persist(new Score(DateTime.Now.ToUniversalTime(), score));
        }
    }

    /// <summary>
    /// Disables the win canvas.
    /// </summary>
    public void DisableWinCanvas()
    {
        winCanvas.enabled = false;
    }
}
