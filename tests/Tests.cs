/*
 * Checks that the player opens in the StartUp scene and reaches MainMenu after one frame.
 */
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Runs the tests one at a time, because they share static Player and Game state.
/// </summary>
public class BootTests
{
    [Fact]
    public void StartUpLeavesForMainMenuOnItsFirstFrame()
    {
        Player.Start();
        Assert.Equal("StartUp", Host.scene);
        Assert.StartsWith("scene=MainMenu", Player.Run("wait 1"));
    }
}
