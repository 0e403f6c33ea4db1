using System;
using System.IO;
using UnityEngine;
using Xunit;

// the engine's state is static: one test at a time, each on a freshly built level
[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class JobTests
{
    private readonly Level level = new();
    private readonly StringWriter output = new();

    public JobTests() => Console.SetOut(output);

    private Vector3 PlayerAt => level.Player.transform.position;

    [Fact]
    public void WalkMovesAtSpeedThreeAndFacesTheWay()
    {
        level.Run("A+W 25");
        Assert.Equal(-1.5f, PlayerAt.x, 3);
        Assert.Equal(1.5f, PlayerAt.y, 3);
        Assert.Equal(0.2f, level.Player.transform.localScale.x);
        Engine.Frame(KeyCode.D);
        Assert.Equal(-0.2f, level.Player.transform.localScale.x);
        Assert.Equal(3f, level.Player.GetComponent<Animator>().GetFloat("Speed"));
    }
}
