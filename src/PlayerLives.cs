/*
 * Tracks the player's three lives and the matching heart icons. Each DecreaseLife hides one heart,
 * then either sends the player back to the spawn point or ends the game by saving the score and
 * loading the "End" scene. Each call also plays a random hurt sound, trying not to repeat the last
 * one.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;


public class PlayerLives : MonoBehaviour
{
    public int lives = 3;
    public GameObject heart1;
    public GameObject heart2;
    public GameObject heart3;
    public List<AudioSource> soundEffects;
    private int previousAudio;

    
    private CharacterController _characterController;
    private Vector3 _startPosition;
    private PlayerStats playerStats;
    
    // Start is called before the first frame update
    void Start()
    {
        _characterController = GetComponent<CharacterController>();
        playerStats= GetComponent<PlayerStats>();
        _startPosition = transform.position;
        lives = 3;
        // Count is not a valid index, so the first pick can never count as a repeat.
        previousAudio = soundEffects.Count;
    }

    public void DecreaseLife()
    {
        lives -= 1;
        switch (lives)
        {
            case 2:
                heart3.SetActive(false);
                break;
            case 1:
                heart2.SetActive(false);
                break;
            // Covers zero and anything below it, hiding the last heart.
            default:
                heart1.SetActive(false);
                break;
        }
        
        if(lives > 0)
        {
            TeleportToStart();
        } else
        {
            Die();
        }

        // Sound effect
        int newIndex = UnityEngine.Random.Range(0, soundEffects.Count - 1); // pour entendre la mort ! Mais on peut pas entendre le dernier cri !
        if (newIndex == previousAudio)
        {
            if(newIndex != 0)
            {
                // Rerolls below the repeated index. Example: previous 2 gives Range(0,2), so 0 or
                // 1.
                newIndex = UnityEngine.Random.Range(0, previousAudio);
            }
            else
            {
                // Here previousAudio is 0, so this picks from 1 to Count-2. Example: with 4
                // sounds, Range(1,3) gives 1 or 2.
                newIndex = UnityEngine.Random.Range(previousAudio + 1, soundEffects.Count - 1);
            }

        }
        soundEffects[newIndex].PlayOneShot(soundEffects[newIndex].clip,1f);
        previousAudio = newIndex;
        
    }

    private void TeleportToStart()
    {
        // An enabled CharacterController would override a direct position write, so it is turned
        // off around the move.
        _characterController.enabled = false;
        transform.position = _startPosition;
        _characterController.enabled = true;
    }
    
    private void Die()
    {
        // The End scene can read the score from PlayerPrefs under "currentScore".
        PlayerPrefs.SetInt("currentScore", playerStats.GetScore());
        SceneManager.LoadScene("End");
    }
}
