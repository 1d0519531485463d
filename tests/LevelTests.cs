/*
 * Checks how levels are built and played: cell and object counts for levels 1 and 2, the banner
 * that holds the player still, walking, sprinting and stamina regain within the map's edges,
 * stairs, enemy and power-up placement on floor tiles, and the health, stamina and level-skip
 * cheat keys. Cells counts tagged floor, wall and stairs objects, and Hud reads a HUD Text by its
 * object name.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using static Game;

public class LevelTests
{
    static int Cells => Tagged("floor").Length + Tagged("wall").Length + Tagged("stairs").Length;
    static string Hud(string name) => GameObject.Find(name).GetComponent<Text>().text;

    [Fact]
    public void LevelOneIsBuiltAndItsBannerHoldsThePlayerFor2Seconds()
    {
        // A wait of 1 stops while the level banner is still up.
        playerController player = Start("Hard", wait: 1);
        Assert.Equal((0.8f, 0.8f), (player.transform.position.x, player.transform.position.y));
        // Level 1 has 100 cells; level 2 below has 400.
        Assert.Equal(100, Cells);
        Assert.Single(Tagged("stairs"));
        Assert.Equal(3, Tagged("Enemy").Length);
        Assert.Single(Tagged("chest"));
        Assert.Empty(Tagged("powerUp"));
        Assert.Equal("Level 1", Map.levelText.text);
        Assert.False(Map.minimap.enabled);
        Run("key up 98");
        Assert.True(Map.levelImage.activeSelf);
        // Holding up during the banner leaves the player at its start height of 0.8.
        Assert.Equal(0.8f, player.transform.position.y);
        Run("wait 2");
        Assert.False(Map.levelImage.activeSelf);
        Assert.True(Map.minimap.enabled);
        Assert.Equal(("Level: 1", "Score: 0", "x 0"), (Hud("levelText"), Hud("scoreText"), Hud("potionText")));
        // On Hard the player starts with 13 of 18 health and 100 stamina.
        Assert.Equal((13f, 18f, 100), (player.health, player.maxHealth, player.stamina));
    }

    [Fact]
    public void MovingAndSprintingSpendAndRegainStaminaWithinTheMap()
    {
        playerController player = Start();
        Run("key up 10");
        // Ten frames of up at normal speed move 0.6, from 0.8 to 1.4.
        Assert.Equal(1.4f, player.transform.position.y, 3);
        Run("key w+left shift 10");
        Assert.Equal(2.4f, player.transform.position.y, 3);
        // Ten sprinting frames move a full 1.0 and cost 20 stamina: 100 to 80, with the bar at a
        // scale of 3.2.
        Assert.Equal(80, player.stamina);
        Assert.Equal(3.2f, player.staminaBar.transform.localScale.x, 3);
        Run("wait 5");
        // Five idle frames restore 5 stamina, and 30 more would give 115 but it stays at 100.
        Assert.Equal(85, player.stamina);
        Run("wait 30");
        Assert.Equal(100, player.stamina);
        Run("key up 100", "key left 5", "wait 1");
        // Walls stop the player at y 6.4 going up and at x 0.8 going left.
        Assert.Equal((0.8f, 6.4f), (player.transform.position.x, player.transform.position.y));
    }

    [Fact]
    public void StairsBuildTheNextLevel()
    {
        playerController player = Start();
        Put(player.gameObject, Tagged("stairs")[0].transform);
        // The first frame registers the stairs; the next three let level 2 be built.
        Run("wait 1");
        Run("wait 3");
        Assert.Equal(2, Map.level);
        Assert.Equal(400, Cells);
        Assert.Single(Tagged("stairs"));
        Assert.Equal(6, Tagged("Enemy").Length);
        Assert.Equal(3, Tagged("chest").Length);
        Assert.Empty(Tagged("powerUp"));
        Assert.Equal(("Level 2", "Level: 2"), (Map.levelText.text, Hud("levelText")));
        Assert.True(Map.levelImage.activeSelf);
        // A level reached by stairs starts the player at 1, 1, while the n cheat below leaves it
        // at 0.8, 0.8.
        Assert.Equal((1f, 1f), (player.transform.position.x, player.transform.position.y));
    }

    [Fact]
    public void SkeletonsAndPowerUpsStandOnFloor()
    {
        Start("Easy", seed: 4, wait: 20);
        for (int level = 2; level <= 4; level++)
        {
            // Each n press skips one level, so the loop checks levels 2, 3 and 4.
            Run("key n", "wait 16");
            // Each enemy and power-up must share its exact x, y with some floor tile.
            Assert.All(Tagged("Enemy").Concat(Tagged("powerUp")), thing => Assert.Contains(Tagged("floor"),
                floor => (floor.transform.position.x, floor.transform.position.y) == (thing.transform.position.x, thing.transform.position.y)));
        }
        // After the loop the game is on level 4, which holds at least one power-up.
        Assert.NotEmpty(Tagged("powerUp"));
    }

    [Fact]
    public void CheatsRaiseHealthAndStaminaAndSkipLevelsOncePerPress()
    {
        playerController player = Start();
        // The second h comes one frame after the first and adds nothing, so health rises only
        // once.
        Run("key h", "wait 1", "key h");
        Assert.Equal((125f, 125f), (player.maxHealth, player.health));
        // After 15 more frames another press adds 100 to the maximum, from 125 to 225.
        Run("wait 15", "key h");
        Assert.Equal(225f, player.maxHealth);
        Run("key m");
        Assert.Equal((200, 200), (player.maxStamina, player.stamina));
        Run("key up 5", "key n", "wait 1");
        Assert.Equal(2, Map.level);
        Assert.Equal((0.8f, 0.8f), (player.transform.position.x, player.transform.position.y));
        Run("key b", "wait 1");
        Assert.Equal(11, Map.level);
        Run("wait 15", "key b", "wait 1");
        // A second b, pressed 15 frames later, keeps the game on level 11 and builds no second
        // tombstone.
        Assert.Equal(11, Map.level);
        Assert.Single(Tagged("tombstone"));
    }
}
