/*
 * Gathers player behaviour that reacts to the world. Awake shows the sprite chosen through
 * Home.playerSprite. Update quits on the Quit button or the P key. The bar callbacks from
 * BarController switch enemy blindness on and off, and barrel touches from BarrelController only
 * log by type.
 */
using UnityEngine;

public class PlayerScript : MonoBehaviour, IBarInteraction, IBarrelInteraction
{
    [SerializeField] private PlayerController playerController;
    [SerializeField] private PlayerShooting playerShooting;
    [SerializeField] private PlayerLives playerLives;

    
    [SerializeField] private GameObject[] playerSprites;

    void Awake()
    {
        
        // Runs in Awake so the right sprite is shown before the first frame.
        SetActivePlayerSprite(Home.playerSprite);
    }

    public void Update()
    {
        if(Input.GetButtonDown("Quit") || Input.GetKeyDown("p")){
            Quit();
        }
    }
    public void EnterInBar()
    {
        Debug.Log("Je suis caché dans le bar");
        // Both flags are set together: AlcoholicController._blind stops enemies chasing and
        // SpawnersController spawning, and WaveController._blind halts wave spawns.
        AlcoholicController._blind = true;
        WaveController._blind = true;
    }

    public void StayInBar()
    {
        Debug.Log("Je joue au baby");

    }

    public void ExitBar()
    {
        Debug.Log("Marcel m'a foutu dehors");
        // Leaving the bar clears both flags, so chasing and spawning resume.
        AlcoholicController._blind = false;
        WaveController._blind = false;
    }

    public void TouchBarrel(int barrelType)
    {
        if(barrelType==0){
            Debug.Log("Je me sers de la kasteel");
        }
        else if(barrelType==1){
            Debug.Log("Je me sers de la triple");
        }
    }

    public void SetActivePlayerSprite(int index)
    {
        // Leaves exactly one sprite active. An index outside the array deactivates them all.
        for (int i=0;i<playerSprites.Length;i++)
            {
                if (i==index)
                {
                    playerSprites[i].SetActive(true);
                }
                else
                {
                    playerSprites[i].SetActive(false);
                }
            }
    }

    public void Quit()
    {
        Debug.Log("Quit");
        Application.Quit();
    }
}
