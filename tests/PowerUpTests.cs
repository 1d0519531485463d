/*
 * Checks the three power-up balls: purple gives a larger sword with a longer reach, blue makes the
 * player spectral with its collider off, and yellow raises speed, each for a limited time shown by
 * a shrinking bar. Touch skips levels until the named ball exists, waits out the banner, and steps
 * the player onto the ball; each test then counts frames to the moment the effect ends.
 */
using UnityEngine;
using Xunit;
using static Game;

public class PowerUpTests
{
    /// <summary>Skips levels by cheat until the ball is on the map, then steps the player onto it after the banner, with the
    /// health cheat against the skeletons around.</summary>
    static GameObject Touch(string ball)
    {
        Start();
        // At most nine n presses are made; the Named lookup below fails if no level up to 10 had
        // the ball.
        for (int level = 1; Named(ball + "(Clone)") == null && level < 10; level++) Run("key n", "wait 15");
        GameObject found = Named(ball + "(Clone)");
        // The health cheat keeps the skeletons around from killing the player during the 100-frame
        // wait.
        Run("key h", "wait 100");
        Put(Player.gameObject, found.transform);
        Run("wait 1");
        // The ball is deactivated on touch but stays among the objects until the effect ends.
        Assert.False(found.activeSelf);
        return found;
    }

    [Fact]
    public void PurpleBallGivesTheBigSwordFor10Seconds()
    {
        GameObject ball = Touch("purpleBall");
        weaponScript sword = Player.weaponScript;
        Assert.True(sword.bigSword);
        Assert.Equal(2f, sword.transform.localScale.x);
        Assert.True(Player.purpleBar.activeSelf);
        Assert.Equal(10f / 3, Player.purpleBar.transform.localScale.x, 3);
        Run("wait 50");
        // After 50 frames the bar has shrunk from 10/3, about 3.333, to 3.
        Assert.Equal(3f, Player.purpleBar.transform.localScale.x, 3);

        skeletonScript skeleton = Tagged("Enemy")[0].GetComponent<skeletonScript>();
        // At 1.1 the skeleton is beyond the 0.75 swing offset that a normal sword reaches, so this
        // hit needs the larger sword.
        Put(skeleton.gameObject, Player, 1.1f, 0.05f);
        Run("wait 1", "key space");
        Assert.Equal(1f, skeleton.health);

        Run("wait 447");
        Assert.True(sword.bigSword);
        Run("wait 1");
        // Counting from the touch, the sword is still large 499 frames on and back to normal on
        // the 500th.
        Assert.False(sword.bigSword);
        Assert.Equal(1f, sword.transform.localScale.x);
        Assert.False(Player.purpleBar.activeSelf);
        Assert.DoesNotContain(ball, Engine.Objects);
    }

    [Fact]
    public void BlueBallMakesThePlayerSpectralFor10Seconds()
    {
        GameObject ball = Touch("blueBall");
        BoxCollider2D box = Player.GetComponent<BoxCollider2D>();
        Assert.True(Player.spectral);
        Assert.False(box.enabled);
        Assert.True(Player.blueBar.activeSelf);
        Run("wait 499");
        Assert.True(Player.spectral);
        Run("wait 1");
        // Spectral ends exactly on the 500th frame after the touch, like the purple effect.
        Assert.False(Player.spectral);
        Assert.True(box.enabled);
        Assert.False(Player.blueBar.activeSelf);
        Assert.DoesNotContain(ball, Engine.Objects);
    }

    [Fact]
    public void YellowBallSpeedsThePlayerUpFor10Seconds()
    {
        Touch("yellowBall");
        float y = Player.transform.position.y;
        Run("key up");
        // At speed 5 one frame of up moves 0.1; at the normal speed 3 it moves 0.06, the 0.6 over
        // ten frames seen in LevelTests.
        Assert.Equal((5f, y + 0.1f), (Player.speed, Player.transform.position.y));
        Assert.True(Player.yellowBar.activeSelf);
        Run("wait 498");
        Assert.True(Player.speedboost);
        Run("wait 2");
        // The wait of 2 crosses the end of the boost, so the speed returns to 3 and the bar hides.
        Assert.Equal(3f, Player.speed);
        Assert.False(Player.yellowBar.activeSelf);
    }
}
