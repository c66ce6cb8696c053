/*
 * Opens the main menu with the Level 2 pref cleared, then checks the level picker, the background
 * load with its progress bar, the Back button and the menu camera's orbit. Menu starts the player,
 * sets the pref to 0 and Game.level_name to null, and returns the reply to "wait 1". The one test
 * that unlocks level 2 sets the pref back to 0 at its end.
 */
using UnityEngine;
using Xunit;

public class MainMenuTests
{
    static string Menu()
    {
        Player.Start();
        Player.Run("pref Level 2 0");
        Game.level_name = null;
        return Player.Run("wait 1");
    }

    [Fact]
    public void LevelSelectLoadsLevel1InTheBackgroundWithTheLoadingBar()
    {
        Assert.Contains("gui=[level1Btn,levelLockedBtn*14,backBtn] level=\"\"", Menu());
        Assert.Contains("gui=[level1Btn,levelLockedBtn*14,backBtn,progressBar] level=\"Level 1\"", Player.Run("tap 249 627"));
        Assert.StartsWith("scene=Level 1 ", Player.Run("wait 1"));
    }

    [Fact]
    public void LockedLevelIgnoresItsTapUntilItsPrefIsSet()
    {
        Menu();
        Assert.StartsWith("scene=MainMenu gui=[level1Btn,levelLockedBtn*14,backBtn] level=\"\"", Player.Run("tap 399 627"));
        Assert.StartsWith("scene=MainMenu ", Player.Run("wait 1"));
        Player.Run("pref Level 2 1");
        Assert.Contains("gui=[level1Btn,level2Btn,levelLockedBtn*13,backBtn,progressBar] level=\"Level 2\"", Player.Run("tap 399 627"));
        Assert.StartsWith("scene=Level 2 ", Player.Run("wait 1"));
        // Locks level 2 again so the other tests see the picker as Menu expects it.
        Player.Run("pref Level 2 0");
    }

    [Fact]
    public void BackHidesThePickerAndShowsTheMainButtons()
    {
        Menu();
        Assert.Contains("gui=[] level=\"\" levelSelect=off mainButtons=on", Player.Run("tap 875 176"));
        Assert.StartsWith("scene=MainMenu gui=[]", Player.Run("wait 1"));
    }

    [Fact]
    public void MenuCameraOrbitsTheTargetAtAFixedDistance()
    {
        Assert.Contains("camera=(0.00,3.86,-4.60)", Menu());
        Player.Run("drag 640 400 10 0");
        // The start point (0,3.86,-4.60) is 6 units away at a pitch of 40 degrees: 6·sin40 ≈ 3.86
        // and 6·cos40 ≈ 4.60. A 10-pixel drag is expected to add 4 degrees of yaw.
        Vector3 expected = Quaternion.Euler(40f, 4f, 0f) * new Vector3(0f, 0f, -6f);
        Assert.True(Vector3.Distance(expected, GameObject.Find("Main Camera").transform.position) < 1e-4f);
    }

    [Fact]
    public void MenuCameraPitchStopsAtYMaxLimit()
    {
        Menu();
        // (0,6,0) is straight above at distance 6, where the pitch stops.
        Assert.Contains("camera=(0.00,6.00,0.00)", Player.Run("drag 640 400 0 -1000"));
    }
}
