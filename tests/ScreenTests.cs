/*
 * Checks the three screens that end or interrupt play, pause, death and the Main Menu, Restart and
 * Quit buttons they share, and what each hides, freezes or keeps on the HUD. HudShown is true only
 * when all five HUD elements are on.
 */
using UnityEngine;
using Xunit;
using static Game;

public class ScreenTests
{
    /// <summary>
    /// Order matters, since Engine.Buttons is compared as a sequence.
    /// </summary>
    static readonly string[] Buttons = { "Main Menu", "Restart", "Quit" };

    static bool HudShown(playerController p) => p.potionText.enabled && p.levelText.enabled && p.scoreText.enabled && p.healthPic.enabled && p.minimap.enabled;

    [Fact]
    public void PauseStopsTheGameAndShowsTheButtonsUntilEscapeAgain()
    {
        playerController player = Start();
        Rigidbody2D body = player.GetComponent<Rigidbody2D>();
        AudioSource music = Map.GetComponent<AudioSource>();
        GameObject skeleton = Tagged("Enemy")[0];
        Put(skeleton, player, 1.5f);
        // A near skeleton and a moving player show that pause freezes both and clears velocity.
        body.velocity = new Vector2(1, 0);
        Run("key escape");
        Assert.True(player.paused.enabled);
        Assert.False(player.potionText.enabled || player.levelText.enabled || player.scoreText.enabled || player.healthPic.enabled || player.minimap.enabled);
        Assert.False(player.healthBar.activeSelf || player.healthBar2.activeSelf || player.staminaBar.activeSelf);
        Assert.Equal(0f, body.velocity.x);
        Assert.Equal(Buttons, Engine.Buttons);
        Vector3 at = player.transform.position, skeletonAt = skeleton.transform.position;
        Run("key right 5", "wait 11");
        // Keys and frames during pause move neither the player nor the skeleton.
        Assert.Equal((at.x, skeletonAt.x), (player.transform.position.x, skeleton.transform.position.x));
        Assert.False(music.isPlaying);

        Run("key escape");
        Assert.False(player.paused.enabled);
        Assert.True(HudShown(player));
        Assert.True(player.staminaBar.activeSelf);
        Assert.False(player.purpleBar.activeSelf || player.blueBar.activeSelf || player.yellowBar.activeSelf || player.bossHealthBar.activeSelf);
        // Unpausing gives the player a velocity of 1 / 1.2, about 0.8333, checked to 4 decimals.
        Assert.Equal(1 / 1.2f, body.velocity.x, 4);
        Assert.Empty(Engine.Buttons);
        Run("wait 1");
        // Music restarts one frame after unpausing, not on the escape frame itself.
        Assert.True(music.isPlaying);
    }

    [Fact]
    public void DeathFreezesThePlayerAndLeavesTheScore()
    {
        playerController player = Start();
        player.health = 1;
        // With 1 health, one skeleton touch at 0.3 is fatal.
        Put(Tagged("Enemy")[0], player, 0.3f);
        Run("wait 3");
        Assert.True(player.dead);
        Assert.NotNull(Named("deadPic(Clone)"));
        Assert.Equal(RigidbodyConstraints2D.FreezeAll, player.GetComponent<Rigidbody2D>().constraints);
        Assert.Equal((0.8f, 0.8f), (player.transform.position.x, player.transform.position.y));
        // The level music keeps playing after death at a pitch of 0.1.
        Assert.Equal(0.1f, Map.GetComponent<AudioSource>().pitch);
        Assert.True(player.scoreText.enabled);
        Assert.False(player.levelText.enabled || player.potionText.enabled || player.healthPic.enabled || player.minimap.enabled);
        Assert.False(player.staminaBar.activeSelf || player.healthBar.activeSelf);
        // Screen.width is 800, so the score moves to x 310, y 32, as on the win screen.
        Assert.Equal((Screen.width / 2 - 90f, 32f), (player.scoreText.transform.position.x, player.scoreText.transform.position.y));
        Assert.Equal(Buttons, Engine.Buttons);
    }

    [Fact]
    public void ButtonsRestartGoToTheMenuAndQuit()
    {
        playerController first = Start("Hard");
        Run("key escape", "click Restart", "wait 1");
        Assert.Equal("scene1", Engine.Scene);
        Assert.NotSame(first, Player);
        // Restart keeps the Hard difficulty, so the rebuilt map again gets 1.5.
        Assert.Equal(1.5f, Map.difficulty);

        GameObject manager = GameObject.Find("menuManager");
        Run("wait 110", "key escape", "click Main Menu", "wait 1");
        Assert.Equal("mainMenu", Engine.Scene);
        // Main Menu removes the old manager, and the menu scene brings its own with difficulty 2.
        Assert.DoesNotContain(manager, Engine.Objects);
        Assert.Equal(2, GameObject.Find("menuManager").GetComponent<menuManager>().difficulty);

        // The wait of 110 clears the new level's banner before escape opens the pause buttons.
        Run("click Hard", "wait 110", "key escape", "click Quit");
        Assert.True(Engine.Quitted);
    }
}
