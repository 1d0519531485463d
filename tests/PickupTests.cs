/*
 * Checks chest loot on level 1: the first touch opens the chest and drops coins and potions beside
 * it, coins add score, and potions are carried, drunk with e, and limited by a cooldown. OpenChest
 * touches the first chest for one frame and then moves the player back to the start, so later
 * touches happen only where a test places the player.
 */
using System.Linq;
using UnityEngine;
using Xunit;
using static Game;

public class PickupTests
{
    /// <summary>Opens the level's first chest, then steps the player back to the start.</summary>
    static GameObject OpenChest(playerController player)
    {
        GameObject chest = Tagged("chest")[0];
        // Put with zero offsets places the player exactly on the chest.
        Put(player.gameObject, chest.transform);
        Run("wait 1");
        Put(player, 0.8f, 0.8f);
        return chest;
    }

    [Fact]
    public void ChestDropsLootOnTheFirstTouchOnly()
    {
        playerController player = Start();
        GameObject chest = OpenChest(player);
        Assert.True(chest.GetComponent<Animator>().GetBool("open"));
        Assert.InRange(Tagged("coin").Length, 1, 5);
        Assert.InRange(Tagged("potion").Length, 1, 2);
        // Loot lands within 0.6 of the chest in x.
        Assert.All(Tagged("coin").Concat(Tagged("potion")), o => Assert.InRange(o.transform.position.x - chest.transform.position.x, -0.6f, 0.6f));
        int loot = Tagged("coin").Length + Tagged("potion").Length;
        Run("wait 1");
        Put(player.gameObject, chest.transform);
        Run("wait 2");
        // Every dropped item must be still on the ground, counted in the score at 5 per coin, or
        // carried as a potion; equality shows the second touch dropped nothing new.
        Assert.Equal(loot, Tagged("coin").Length + player.score / 5 + Tagged("potion").Length + player.potions);
    }

    [Fact]
    public void CoinGivesFivePointsAndIsGone()
    {
        playerController player = Start();
        OpenChest(player);
        Run("wait 1");
        GameObject[] coins = Tagged("coin");
        Put(player.gameObject, coins[0].transform);
        Run("wait 2");
        // Coins can lie close together, so one placement may collect more than one; the score is
        // checked against how many vanished.
        int taken = coins.Length - Tagged("coin").Length;
        Assert.DoesNotContain(coins[0], Tagged("coin"));
        Assert.Equal(5 * taken, player.score);
    }

    [Fact]
    public void PotionIsTakenAndDrunkOnceEvery3Seconds()
    {
        // Easy starts with 40 health, and e with no potions leaves it at 40.
        playerController player = Start("Easy", wait: 160);
        Run("key e");
        Assert.Equal(40f, player.health);
        OpenChest(player);
        Run("wait 1");
        foreach (GameObject potion in Tagged("potion"))
        {
            Put(player.gameObject, potion.transform);
            // One frame on each potion takes it, giving 2 carried potions.
            Run("wait 1");
        }
        Assert.Empty(Tagged("potion"));
        Assert.Equal(2, player.potions);
        Run("key h", "key e");
        // h raises health first, then e drinks one potion, leaving 1 potion and 150 health.
        Assert.Equal((1, 150f), (player.potions, player.health));
        Run("wait 1");
        Assert.Equal(145f, player.health);
        Run("key e");
        // The second e comes within the 3-second cooldown, so the potion count stays at 1.
        Assert.Equal(1, player.potions);
    }
}
