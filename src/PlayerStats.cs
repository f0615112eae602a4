/*
 * Holds the player's score, ammunition, highest score, shotgun flag and lives, and pushes changes
 * to the HUD. Score and munitions setters refresh their text labels, while score and lives setters
 * also fire animator triggers, and score is copied into WaveController's static field.
 */
using TMPro;
using UnityEngine;

public class PlayerStats : MonoBehaviour
{

    private int score;
    private int munitions;
    private int highestScore;
    private bool shotgunMode;
    private int lives;

    [SerializeField] private TextMeshProUGUI munitionText;
    [SerializeField] private TextMeshProUGUI scoreText;
    [SerializeField] GameObject lifeObject;

    private Animator scoreAnimator;
    private Animator lifeAnimator;
    // Start is called before the first frame update
    void Start()
    {
        // Animators must be fetched before the setters below run, since SetScore and SetLives call
        // SetTrigger on them.
        scoreAnimator = scoreText.GetComponent<Animator>();
        lifeAnimator = lifeObject.GetComponent<Animator>();
        SetMunitions(100);
        SetScore(0);
        SetHighestScore(0);
        SetShotgunMode(false);
        SetLives(3);

    }
    public int GetScore() { 
        return score;
    }
    public void SetScore(int newScore) { 
        score = newScore;
        WaveController.currentScore = newScore;
        scoreText.SetText(score.ToString());
        scoreAnimator.SetTrigger("SCORE_UP");
    }
    public int GetHighestScore()
    {
        return highestScore;
    }
    public void SetHighestScore(int newHighestScore)
    {
        // Stored as given; this setter makes no comparison with the current score.
        highestScore = newHighestScore;
    }
    public int GetMunitions()
    {
        return munitions;
    }
    public void SetMunitions(int newMunitions)
    {
        munitions = newMunitions;
        munitionText.SetText(munitions.ToString());
    }
    public bool GetShotgunMode()
    {
        return shotgunMode;
    }
    public void SetShotgunMode(bool mode)
    {
        shotgunMode = mode;
    }
    public int GetLives()
    {
        return lives;
    }
    public void SetLives(int newLives)
    {
        lives = newLives;
        // Fires on every call, including the initial SetLives(3) in Start.
        lifeAnimator.SetTrigger("LIFE_HIT");
    }
}
