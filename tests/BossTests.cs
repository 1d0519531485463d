/*
 * Drives the boss level through the boss cheat key and checks it from start to finish: an arena of
 * only floor and walls, the tombstone whose touch raises the boss with its music and health bar,
 * the boss's hands and minions, its fireballs, and the win screen. Boss brings a test to the frame
 * just after the boss appears, and Hit places the player where a space press lands the sword on
 * the boss. Every test begins with Game.Start, which calls Host.Start, so no state carries over
 * between tests.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using static Game;

public class BossTests
{
    /// <summary>
    /// The AudioSource is looked up again on each read, so the test sees whichever clip the level
    /// has most recently set.
    /// </summary>
    static AudioSource Music => Map.GetComponent<AudioSource>();

    /// <summary>Takes the boss cheat, waits out the banner and touches the tombstone; the boss has started.</summary>
    static bossScript Boss()
    {
        Start();
        // The wait of 110 is the same count Game.Start uses to clear the level banner, so the
        // player is free to move before the tombstone is touched.
        Run("key b", "wait 110");
        GameObject tombstone = Named("Tombstone(Clone)");
        Put(Player.gameObject, tombstone.transform);
        Run("wait 1");
        // The tombstone removes itself a number of frames after the touch; Until steps at most 300
        // frames and fails its assertion if the tombstone is still there.
        Until(() => Named("Tombstone(Clone)") == null, 300);
        Run("wait 1");
        // The extra frame above lets the boss's first update run before the fight tests read its
        // position and hands.
        return Named("skelBoss(Clone)").GetComponent<bossScript>();
    }

    static void Hit(bossScript boss)
    {
        // The player goes to the boss's position less 0.75 in x and 0.05 in y, so the boss sits at
        // +0.75, +0.05 from the player, the same offset where FightTests finds the sword during a
        // swing to the right.
        Put(Player.gameObject, boss, -0.75f, -0.05f);
        Run("key space");
    }

    [Fact]
    public void BossLevelOpensWithTheTombstoneAndItsTouchRaisesTheBoss()
    {
        Start();
        Run("key b", "wait 110");
        // The 625 cells hold no stairs, and the next line shows no chest or enemy either.
        Assert.Equal(625, Tagged("floor").Length + Tagged("wall").Length);
        Assert.Empty(Tagged("stairs").Concat(Tagged("chest")).Concat(Tagged("Enemy")));
        Assert.Equal("Boss Level", Map.levelText.text);
        Assert.False(Music.isPlaying);
        GameObject tombstone = Named("Tombstone(Clone)");
        // Tuple equality compares the floats exactly, so the spawn point must be exactly 9.8, 9.8.
        Assert.Equal((9.8f, 9.8f), (tombstone.transform.position.x, tombstone.transform.position.y));

        Put(Player, 9.8f, 9.8f);
        Run("wait 2");
        Assert.True(tombstone.GetComponent<Animator>().GetBool("active"));
        // Two frames plus 226 after the touch the tombstone is still present; one frame later it
        // is gone and the boss has appeared 1 unit right of and 1 unit above it, at 10.8, 10.8.
        Run("wait 226");
        Assert.Contains(tombstone, Engine.Objects);
        Run("wait 1");
        Assert.DoesNotContain(tombstone, Engine.Objects);
        GameObject boss = Named("skelBoss(Clone)");
        Assert.Equal((10.8f, 10.8f), (boss.transform.position.x, boss.transform.position.y));
        Assert.True(Music.isPlaying);
        Assert.Same(Map.bossMusic, Music.clip);
        Run("wait 2");
        Assert.Equal(8f, Player.bossHealthBar.transform.localScale.x);
        float[] drops = new[] { Player.staminaBar, Player.purpleBar, Player.blueBar, Player.yellowBar }
            .Select(bar => bar.transform.position.y - Player.transform.position.y).ToArray();
        // The stamina bar and the three power-up bars hang below the player in steps of 0.195, so
        // the fourth is at 4 × -0.195 = -0.78; the comparer allows 1e-4 of float error.
        Assert.Equal(new[] { -0.195f, -0.39f, -0.585f, -0.78f }, drops, (a, b) => System.Math.Abs(a - b) < 1e-4);
    }

    [Fact]
    public void BossChasesAttacksHurtsWithItsHandsAndTakesSwordHits()
    {
        bossScript boss = Boss();
        // Boss waits a few frames after the spawn, so by now the boss has moved left from its
        // spawn x of 10.8.
        Assert.True(boss.transform.position.x < 10.8f);
        GameObject[] minions = Engine.Objects.Where(o => o.name == "skeleton(Clone)" || o.name == "fireball(Clone)").ToArray();
        // This passes either when exactly two skeletons or fireballs are present or when the
        // boss's speed is 2.3, so both outcomes of the boss's opening are accepted.
        Assert.True(minions.Length == 2 || boss.speed == 2.3f);
        Assert.All(minions, m => Assert.InRange(m.transform.position.x - 10.8f, -2.8f, 2.8f));
        Assert.All(new[] { boss.LHand, boss.RHand }, h => Assert.InRange(h.transform.position.x - boss.transform.position.x, -1.6f, 1.6f));

        // Player and left hand both go to 30, 30, away from the arena, so within one frame the
        // hand is the only thing that can cost the player its single point of health.
        Put(Player, 30, 30);
        Put(boss.LHand.transform, 30, 30);
        float health = Player.health;
        Run("wait 1");
        Assert.Equal(health - 1, Player.health);

        Hit(boss);
        // One sword hit leaves the boss at 39 health.
        Assert.Equal(39f, boss.health);
    }

    [Fact]
    public void FireballsChaseAndBurnThePlayerAndDieBySword()
    {
        bossScript boss = Boss();
        // At 60, 60 the player is far from the boss, so the fireballs have to travel to it; Until
        // allows up to 3000 frames for the first to appear.
        Put(Player, 60, 60);
        Until(() => Named("fireball(Clone)") != null, 3000);
        Run("wait 1");
        fireballScript[] fireballs = Engine.Objects.Where(o => o.name == "fireball(Clone)").Select(o => o.GetComponent<fireballScript>()).ToArray();
        Assert.Equal(2f, fireballs[0].health);

        Put(fireballs[0], 62, 60);
        Run("wait 1");
        // Placed 2 units to the player's right, the fireball moves 0.05 toward it in one frame: 62
        // - 0.05 = 61.95, checked to 3 decimals.
        Assert.Equal(61.95f, fireballs[0].transform.position.x, 3);
        Put(fireballs[0], 60.2f, 60);
        float health = Player.health;
        Run("wait 1");
        Assert.DoesNotContain(fireballs[0].gameObject, Engine.Objects);
        // At 0.2 from the player the fireball is destroyed in that frame and costs the player 1
        // health.
        Assert.Equal(health - 1, Player.health);

        // With health set to 1, a single sword hit must kill the second fireball.
        fireballs[1].health = 1;
        Put(fireballs[1], 61, 60.05f);
        Run("wait 1", "key space", "wait 1");
        Assert.DoesNotContain(fireballs[1].gameObject, Engine.Objects);
        // The score starts at 0, so 5 shows the fireball kill is worth 5 points.
        Assert.Equal(5, Player.score);
    }

    [Fact]
    public void KillingTheBossWins()
    {
        bossScript boss = Boss();
        // Setting health to 1 makes the one Hit below fatal.
        boss.health = 1;
        Hit(boss);
        Run("wait 1");
        Assert.DoesNotContain(boss.gameObject, Engine.Objects);
        // A boss kill takes the score from 0 to 300.
        Assert.Equal(300, Player.score);
        Assert.False(Player.bossHealthBar.activeSelf);
        Run("wait 1");
        playerController player = Player;
        Assert.NotNull(Named("winPic(Clone)"));
        Assert.Equal(RigidbodyConstraints2D.FreezeAll, player.GetComponent<Rigidbody2D>().constraints);
        // On the win screen the player is frozen and moved back to 0.8, 0.8.
        Assert.Equal((0.8f, 0.8f), (player.transform.position.x, player.transform.position.y));
        Assert.False(Music.isPlaying);
        Assert.True(player.scoreText.enabled);
        Assert.False(player.levelText.enabled || player.potionText.enabled || player.healthPic.enabled || player.minimap.enabled || player.staminaBar.activeSelf);
        // Screen.width is 800, so the score text moves to x = 800 / 2 - 90 = 310 and y = 32.
        Assert.Equal((Screen.width / 2 - 90f, 32f), (player.scoreText.transform.position.x, player.scoreText.transform.position.y));
        // Engine.Buttons lists the labels GUI.Button recorded, in the order they were drawn.
        Assert.Equal(new[] { "Main Menu", "Restart", "Quit" }, Engine.Buttons);
    }
}
