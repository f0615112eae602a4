/*
 * Drives the home menu in three stages. Start shows the play button and the saved best score and
 * hides the three player choices and the loading object. Play hides the logo, button and score and
 * shows the choices. Each PlayerN handler hides the choices, shows loading, stores a sprite index
 * in the static playerSprite and loads MapScene. Because playerSprite is static, the choice
 * outlives the scene change.
 */
using TMPro;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;
using UnityEngine;

public class Home : MonoBehaviour
{
    /// <summary>
    /// Player1 stores 1, Player2 stores 0 and Player3 stores 2, so the index does not follow button
    /// order.
    /// </summary>
    public static int playerSprite = 1;
    [SerializeField] public GameObject logo;
    [SerializeField] public TextMeshProUGUI scoreText;
    [SerializeField] public TextMeshProUGUI titleScoreText;
    [SerializeField] public GameObject play;
    [SerializeField] public GameObject player1;
    [SerializeField] public GameObject player2;
    [SerializeField] public GameObject player3;
    [SerializeField] public GameObject loading;
    private EventSystem eventSystem;

    public void Start()
    {
        play.SetActive(true);
        scoreText.gameObject.SetActive(true);
        titleScoreText.gameObject.SetActive(true);
        player1.SetActive(false);
        player2.SetActive(false);
        player3.SetActive(false);
        loading.SetActive(false);
        // Shows 0 when no best score has been saved yet.
        scoreText.SetText(PlayerPrefs.GetInt("bestScore", 0).ToString());
    }

    public void Play()
    {
        Debug.Log("Play");
        player1.SetActive(true);
        player2.SetActive(true);
        player3.SetActive(true);
        play.SetActive(false);
        logo.SetActive(false);
        scoreText.gameObject.SetActive(false);
        titleScoreText.gameObject.SetActive(false);
        // Focusing the middle choice gives keyboard or gamepad navigation a starting point once
        // the buttons appear.
        EventSystem.current.SetSelectedGameObject(player2);
    }

    public void Quit()
    {
        Debug.Log("Quit");
        Application.Quit();
    }

    public void Player1()
    {
        loading.SetActive(true);
        player1.SetActive(false);
        player2.SetActive(false);
        player3.SetActive(false);
        Debug.Log("Player1");
        playerSprite = 1;
        SceneManager.LoadScene("MapScene");
    }

    public void Player2()
    {
        loading.SetActive(true);
        player1.SetActive(false);
        player2.SetActive(false);
        player3.SetActive(false);
        Debug.Log("Player2");
        playerSprite = 0;
        SceneManager.LoadScene("MapScene");
    }

    public void Player3()
    {
        loading.SetActive(true);
        player1.SetActive(false);
        player2.SetActive(false);
        player3.SetActive(false);
        Debug.Log("Player3");
        playerSprite = 2;
        SceneManager.LoadScene("MapScene");
    }
}
