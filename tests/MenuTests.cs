using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class MenuTests
{
    [Fact]
    public void PlayMovesTheCameraToTheDifficultyScreen()
    {
        Host.Start(1);
        Assert.True(Host.Run("click Play"));
        Assert.Equal(20.885f, GameObject.Find("Main Camera").transform.position.y);
    }
}
