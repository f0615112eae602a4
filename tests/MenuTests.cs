/*
 * Plays the Home and End screens, quitting from the map and the dropdown sample by calling their
 * handlers or pressing input, then reads shown texts, active objects, the selected object,
 * PlayerPrefs, the active scene and Engine.QuitRequested. A scene change asked for by a handler is
 * checked only after one more frame.
 */
using TMPro;
using UnityEngine;
using UnityEngine.EventSystems;
using Xunit;

/// <summary>
/// Jobs 1, 17, 18, 20: the Home and End screens, quitting in the map, the dropdown sample.
/// </summary>
public class MenuTests : GameTest
{
    [Fact]
    public void HomeShowsBestScoreThenCharactersThenLoadsTheMap()
    {
        // Saved before the load so Home shows it when it starts.
        PlayerPrefs.SetInt("bestScore", 42);
        Load("Home");
        Home home = Find<Home>();
        Assert.Equal("42", home.scoreText.text);
        Assert.False(home.player1.activeSelf || home.player2.activeSelf || home.player3.activeSelf || home.loading.activeSelf);

        home.Play();
        Assert.True(home.player1.activeSelf && home.player2.activeSelf && home.player3.activeSelf);
        Assert.False(home.play.activeSelf || home.logo.activeSelf || home.scoreText.gameObject.activeSelf);
        // Play hands the selection to the second character.
        Assert.Same(home.player2, EventSystem.current.currentSelectedGameObject);

        // Player3 stores sprite 2 and shows loading; the map becomes active one frame later.
        home.Player3();
        Assert.True(home.loading.activeSelf);
        Assert.False(home.player1.activeSelf || home.player2.activeSelf || home.player3.activeSelf);
        Assert.Equal(2, Home.playerSprite);
        Frames(1);
        Assert.Equal("MapScene", Scene);
    }

    [Fact]
    public void HomeButtonsMapToSpriteIndicesAndQuitEndsTheLoop()
    {
        Load("Home");
        Home home = Find<Home>();
        // The buttons don't follow their order: Player1 gives 1 and Player2 gives 0.
        home.Player1();
        Assert.Equal(1, Home.playerSprite);
        home.Player2();
        Assert.Equal(0, Home.playerSprite);
        home.Quit();
        Assert.True(Engine.QuitRequested);
    }

    [Fact]
    public void EndShowsTheRunAndMenuKeepsANewBestScore()
    {
        // victorious 1 picks the win text; the run's 50 beats the saved 40.
        PlayerPrefs.SetInt("victorious", 1);
        PlayerPrefs.SetInt("currentScore", 50);
        PlayerPrefs.SetInt("bestScore", 40);
        Load("End");
        End end = Find<End>();
        Assert.Equal("You win !", end.victoryText.text);
        Assert.Equal("50", end.scoreText.text);
        Assert.Equal("40", end.lastBestScoreText.text);

        // Menu saves 50 as best, clears the run's score and result, and returns Home after a
        // frame.
        end.Menu();
        Assert.Equal(50, PlayerPrefs.GetInt("bestScore"));
        Assert.Equal(0, PlayerPrefs.GetInt("currentScore"));
        Assert.Equal(0, PlayerPrefs.GetInt("victorious"));
        Frames(1);
        Assert.Equal("Home", Scene);
    }

    [Fact]
    public void EndKeepsTheBestAgainstALowerScoreAndRestartsOrQuits()
    {
        PlayerPrefs.SetInt("currentScore", 10);
        PlayerPrefs.SetInt("bestScore", 40);
        Load("End");
        End end = Find<End>();
        Assert.Equal("Game over !", end.victoryText.text);
        // A lower score leaves the best at 40; Restart still clears the current score.
        end.Restart();
        Assert.Equal(40, PlayerPrefs.GetInt("bestScore"));
        Assert.Equal(0, PlayerPrefs.GetInt("currentScore"));
        Frames(1);
        Assert.Equal("MapScene", Scene);

        // A score equal to the best still prints the new-high-score line when End quits.
        PlayerPrefs.SetInt("currentScore", 40);
        Load("End");
        Find<End>().Quit();
        Assert.Contains("New high score!", Output);
        Assert.True(Engine.QuitRequested);
    }

    [Fact]
    public void QuitButtonOrPKeyQuitsTheMap()
    {
        Load("MapScene");
        Input.Press("Quit");
        Frames(1);
        Assert.True(Engine.QuitRequested);

        // Engine.Reset clears the quit flag; the idle frame shows nothing quits without input,
        // since a press lasts one frame.
        Engine.Reset();
        Load("MapScene");
        Frames(1);
        Assert.False(Engine.QuitRequested);
        Input.Press("p");
        Frames(1);
        Assert.True(Engine.QuitRequested);
    }

    [Fact]
    public void DropdownSampleShowsBothValuesOrTheError()
    {
        GameObject sample = new GameObject("Sample");
        DropdownSample dropdowns = sample.AddComponent<DropdownSample>();
        TextMeshProUGUI text = sample.AddComponent<TextMeshProUGUI>();
        TMP_Dropdown plain = new GameObject("Plain").AddComponent<TMP_Dropdown>();
        TMP_Dropdown withPlaceholder = new GameObject("WithPlaceholder").AddComponent<TMP_Dropdown>();
        // Scenes.Set fills the sample's fields by name.
        Scenes.Set(dropdowns, "text", text);
        Scenes.Set(dropdowns, "dropdownWithoutPlaceholder", plain);
        Scenes.Set(dropdowns, "dropdownWithPlaceholder", withPlaceholder);
        plain.value = 2;
        withPlaceholder.value = 3;
        dropdowns.OnButtonClick();
        Assert.Equal("Selected values:\n2 - 3", text.text);

        // A value of -1 on the dropdown with placeholder gives the error instead.
        withPlaceholder.value = -1;
        dropdowns.OnButtonClick();
        Assert.Equal("Error: Please make a selection", text.text);
    }
}
