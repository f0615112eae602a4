using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>
/// Plays Unity's part: loads "Home" and steps the frame loop until Application.Quit or the frame
/// limit. For the player it does only what reaching each screen takes: Play and a character on
/// Home, nothing while the waves run, Menu on End, and Quit back on Home.
/// </summary>
public static class Program
{
    private const int FrameLimit = 20000;

    public static void Main()
    {
        Scenes.Register();
        // The scripts log every frame; the console shows each message once.
        Debug.collapse = true;
        SceneManager.LoadScene("Home");
        string shown = null;
        int homeVisits = 0;
        for (int frame = 0; frame < FrameLimit && !Engine.QuitRequested; frame++)
        {
            Engine.Step();
            string scene = SceneManager.GetActiveScene().name;
            if (scene == shown)
            {
                continue;
            }
            shown = scene;
            // One frame in the new scene, so that its scripts have started.
            Engine.Step();
            if (scene == "Home" && homeVisits++ == 0)
            {
                Home home = Object.FindObjectOfType<Home>();
                home.Play();
                home.Player1();
            }
            else if (scene == "Home")
            {
                Object.FindObjectOfType<Home>().Quit();
            }
            else if (scene == "End")
            {
                Object.FindObjectOfType<End>().Menu();
            }
        }
        Debug.Log($"Ran to {Time.time:F2} s");
    }
}
