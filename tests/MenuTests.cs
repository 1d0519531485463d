/*
 * Checks the main menu: Play and How To Play move the main camera to their screens and Back
 * returns it, only an object named Quit quits the application, and each difficulty button loads
 * scene1 while the same menuManager keeps the chosen difficulty. Camera reads the camera's
 * position again on each use.
 */
using UnityEngine;
using Xunit;
using static Game;

public class MenuTests
{
    static Vector3 Camera => GameObject.Find("Main Camera").transform.position;

    [Fact]
    public void PlayShowsTheDifficultyScreen()
    {
        Host.Start(1);
        Run("click Play");
        Assert.Equal((0f, 20.885f, -5f), (Camera.x, Camera.y, Camera.z));
    }

    [Fact]
    public void HowToPlayShowsItsScreen()
    {
        Host.Start(1);
        Run("click How To Play");
        Assert.Equal((-38.2f, 0f, -5f), (Camera.x, Camera.y, Camera.z));
    }

    [Fact]
    public void BackReturnsToTheMenu()
    {
        Host.Start(1);
        Run("click Play", "click Back");
        Assert.Equal((0f, 0f, -5f), (Camera.x, Camera.y, Camera.z));
    }

    [Fact]
    public void QuitQuitsOnlyFromTheObjectNamedQuit()
    {
        Host.Start(1);
        // The extra object carries the quit component but is named Exit; after a frame to draw its
        // button, clicking it must not quit.
        new GameObject("Exit").AddComponent<quit>();
        Run("wait 1", "click Exit");
        Assert.False(Engine.Quitted);
        Run("click Quit");
        // Engine.Quitted is set by Application.Quit.
        Assert.True(Engine.Quitted);
    }

    [Theory]
    [InlineData("Easy", 1)]
    [InlineData("Normal", 2)]
    [InlineData("Hard", 3)]
    public void DifficultyLoadsTheGameAndKeepsTheMenuManager(string button, int difficulty)
    {
        Host.Start(1);
        menuManager manager = GameObject.Find("menuManager").GetComponent<menuManager>();
        Run("click Play", "click " + button, "wait 1");
        Assert.Equal("scene1", Engine.Scene);
        // Assert.Same shows the manager object survives the scene load rather than being rebuilt.
        Assert.Same(manager, GameObject.Find("menuManager").GetComponent<menuManager>());
        Assert.Equal(difficulty, manager.difficulty);
        // The menu's own music is muted once the game scene is loaded.
        Assert.True(manager.GetComponent<AudioSource>().mute);
        // The map's difficulty is the menu's halved: Easy 1 gives 0.5, Normal 2 gives 1, Hard 3
        // gives 1.5.
        Assert.Equal(difficulty / 2f, Map.difficulty);
    }
}
