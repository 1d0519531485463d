using System.Linq;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Starts the example from its menu and reaches into the game it builds.</summary>
static class Game
{
    /// <summary>Clicks the difficulty and waits out the 2 s banner of level 1.</summary>
    public static playerController Start(string difficulty = "Normal", int seed = 1, int wait = 110)
    {
        Host.Start(seed);
        Run("click " + difficulty, "wait " + wait);
        return Player;
    }

    public static void Run(params string[] lines)
    {
        foreach (string line in lines) Assert.True(Host.Run(line), line);
    }

    public static playerController Player => GameObject.Find("Player(Clone)").GetComponent<playerController>();
    public static mapCreator Map => GameObject.Find("gameManager").GetComponent<mapCreator>();
    public static GameObject[] Tagged(string tag) => GameObject.FindGameObjectsWithTag(tag);
    public static GameObject Named(string name) => Engine.Objects.FirstOrDefault(o => o.name == name);

    public static void Put(Component thing, float x, float y) => thing.transform.position = new Vector3(x, y, 0);
    public static void Put(GameObject thing, Component at, float dx = 0, float dy = 0) => thing.transform.position = new Vector3(at.transform.position.x + dx, at.transform.position.y + dy, 0);

    /// <summary>Steps frames until the condition holds, at most the given number.</summary>
    public static void Until(System.Func<bool> done, int most)
    {
        for (int i = 0; i < most && !done(); i++) Engine.Step();
        Assert.True(done());
    }
}
