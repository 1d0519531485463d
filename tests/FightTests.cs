/*
 * Checks the sword attack and one skeleton fight on level 1 after Game.Start. The space key spends
 * stamina and swings the sword toward the side the player faces, too little stamina blocks the
 * attack, and a skeleton chases the player, knocks it back and dies after sword hits that score
 * points.
 */
using UnityEngine;
using Xunit;
using static Game;

public class FightTests
{
    /// <summary>
    /// Sword is read from the current player each time, so it always belongs to the player Start
    /// just created.
    /// </summary>
    static weaponScript Sword => Player.weaponScript;

    [Fact]
    public void AttackCostsStaminaAndSwingsTheSwordToTheFacingSide()
    {
        playerController player = Start();
        Vector3 p = player.transform.position;
        // At rest the sword sits 0.363 right of and 0.27 above the player.
        Assert.Equal((p.x + 0.363f, p.y + 0.27f), (Sword.transform.position.x, Sword.transform.position.y));
        Run("key space");
        // Stamina starts at 100, so one attack costs 25.
        Assert.Equal(75, player.stamina);
        Assert.True(player.GetComponent<Animator>().GetBool("Attack"));
        Assert.True(Sword.swing);
        Assert.Equal((p.x + 0.75f, p.y + 0.05f, -90f), (Sword.transform.position.x, Sword.transform.position.y, Sword.transform.eulerAngles.z));
        // The second line holds up and left ctrl together; Input.GetButton counts left ctrl as
        // Fire1, so this attacks while facing up.
        Run("key up", "key up+left ctrl");
        p = player.transform.position;
        Assert.Equal((p.x, p.y + 0.75f), (Sword.transform.position.x, Sword.transform.position.y));
        Run("wait 1");
        Assert.False(Sword.swing);
    }

    [Fact]
    public void AttackNeedsMoreThan20Stamina()
    {
        playerController player = Start();
        Run("key left shift 40", "key left shift+space");
        // Sprinting has drained stamina to 18, which is not above 20, so the space press neither
        // swings the sword nor sets the Attack flag.
        Assert.Equal(18, player.stamina);
        Assert.False(Sword.swing);
        Assert.False(player.GetComponent<Animator>().GetBool("Attack"));
    }

    [Fact]
    public void SkeletonChasesHurtsAndDiesBySword()
    {
        playerController player = Start();
        skeletonScript skeleton = Tagged("Enemy")[0].GetComponent<skeletonScript>();
        Put(skeleton.gameObject, player, 2.5f);
        Run("wait 1");
        // At 2.5 away the skeleton does not move within a frame.
        Assert.Equal(player.transform.position.x + 2.5f, skeleton.transform.position.x, 3);
        Put(skeleton.gameObject, player, 1.5f);
        Run("wait 1");
        // At 1.5 away it moves 0.02 toward the player in one frame, from +1.5 to +1.48.
        Assert.Equal(player.transform.position.x + 1.48f, skeleton.transform.position.x, 3);

        Put(skeleton.gameObject, player, 0.3f);
        Run("wait 1");
        // A Normal player starts with 20 health, and one touch at 0.3 costs 1.
        Assert.Equal(19f, player.health);
        // The skeleton stands to the right, so the knockback leaves the player moving left.
        Assert.True(player.GetComponent<Rigidbody2D>().velocity.x < 0);

        Put(skeleton.gameObject, player, 0.75f, 0.05f);
        Run("wait 1", "key space");
        // One hit at the sword's swing offset leaves the skeleton with 2 health.
        Assert.Equal(2f, skeleton.health);
        skeleton.health = 1;
        Put(skeleton.gameObject, player, 0.75f, 0.05f);
        Run("wait 1", "key space", "wait 1");
        Assert.DoesNotContain(skeleton.gameObject, Tagged("Enemy"));
        // The kill takes the score from 0 to 10.
        Assert.Equal(10, player.score);
    }
}
