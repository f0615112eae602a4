/*
 * Runs the end screen. Start reads the victory flag, the current score and the best score from
 * PlayerPrefs and shows them. Menu, Restart and Quit each call UpdateStats before leaving the
 * scene or app. UpdateStats stores the current score as the new best when it is at least as high,
 * then resets the stored victory flag and current score to 0.
 */
using TMPro;
using UnityEngine.SceneManagement;
using UnityEngine;

public class End : MonoBehaviour
{
    public static bool victorious;
    [SerializeField] public TextMeshProUGUI victoryText;
    [SerializeField] public TextMeshProUGUI scoreText;
    [SerializeField] public TextMeshProUGUI titleScoreText;
    [SerializeField] public TextMeshProUGUI lastBestScoreText;
    [SerializeField] public TextMeshProUGUI titleLastBestScoreText;

    public void Start()
    {
        // A missing key reads as 0, so the screen shows "Game over !" unless a 1 was stored.
        if (PlayerPrefs.GetInt("victorious", 0) == 1)
            victoryText.SetText("You win !");
        else
            victoryText.SetText("Game over !");
        victoryText.gameObject.SetActive(true);
        scoreText.SetText(PlayerPrefs.GetInt("currentScore").ToString());
        scoreText.gameObject.SetActive(true);
        titleScoreText.gameObject.SetActive(true);
        lastBestScoreText.SetText(PlayerPrefs.GetInt("bestScore").ToString());
        lastBestScoreText.gameObject.SetActive(true);
        titleLastBestScoreText.gameObject.SetActive(true);
    }

    public void Menu()
    {
        Debug.Log("Home");
        UpdateStats();
        SceneManager.LoadScene("Home");
    }

    public void Restart()
    {
        Debug.Log("Restart");
        UpdateStats();
        SceneManager.LoadScene("MapScene");
    }

    public void Quit()
    {
        Debug.Log("Quit");
        UpdateStats();
        Application.Quit();
    }

    public void UpdateStats()
    {
        // The comparison uses >=, so a tie also rewrites bestScore with the same value: current
        // 12, best 12 gives best 12.
        if (PlayerPrefs.GetInt("currentScore", 0) >= PlayerPrefs.GetInt("bestScore", 0))
        {
            Debug.Log("New high score!");
            PlayerPrefs.SetInt("bestScore", PlayerPrefs.GetInt("currentScore", 0));
        }
        // After these resets, the next Start reads a score of 0 and a loss unless something stores
        // new values first.
        PlayerPrefs.SetInt("victorious", 0);
        PlayerPrefs.SetInt("currentScore", 0);
    }
}
