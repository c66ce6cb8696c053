/*
 * Drives a level through Player command strings and checks the status text each command returns,
 * along with a few component fields read directly. Almost every test first calls Level, which
 * starts the player, taps once and sends "wait 5". Run sends several commands in order and keeps
 * only the last reply. Tests that change static state such as Game.joystickX or Console output
 * restore it in a finally block so later tests start clean.
 */
using System;
using System.Linq;
using UnityEngine;
using Xunit;

public class LevelTests
{
    static string Level()
    {
        Player.Start();
        Player.Run("tap 249 627");
        return Player.Run("wait 5");
    }

    /// <summary>
    /// Select runs every command, in order, and [^1] keeps only the reply to the final one.
    /// </summary>
    static string Run(params string[] commands) => commands.Select(Player.Run).ToArray()[^1];

    static TouchSteering Steering => Player.Find("steeringWheel").GetComponent<TouchSteering>();

    [Fact]
    public void FollowCameraOrbitsTheBus()
    {
        Assert.Contains(" camera=(0.00,3.86,-4.60) ", Level());
        Assert.Contains(" camera=(-0.32,3.86,-4.59) ", Run("drag 640 400 10 0"));
    }

    [Fact]
    public void CabCameraOrbitsTheCab()
    {
        Assert.Contains(" cab=(0.00,5.86,-2.60) ", Level());
        Assert.Contains(" cab=(-0.32,5.86,-2.59) ", Run("drag 640 400 10 0"));
    }

    [Fact]
    public void PivotCameraOrbitsThePivotAndLooksAtIt()
    {
        Level();
        Transform orbit = Player.Find("orbitCamera").transform;
        Assert.Contains(" orbit=(-0.63,4.00,-5.97) ", Run("drag 640 400 10 0"));
        // 7.2111 is the length of (0,4,-6), the square root of 52. The check passes only if the
        // camera still sits that far from the origin and its forward axis points straight at it.
        Assert.True(Vector3.Distance(orbit.rotation * new Vector3(0f, 0f, 1f) * 7.2111f, Vector3.zero - orbit.position) < 1e-3f);
    }

    [Fact]
    public void PivotCameraUndoesAStepThatLeavesItsHeightBand()
    {
        Level();
        // Dragging 100 upward would carry the camera out of its height band, so it must still be
        // at its starting point.
        Assert.Contains(" orbit=(0.00,4.00,-6.00) ", Run("drag 640 400 0 -100"));
    }

    [Fact]
    public void DragsOnThePedalsTheWheelOrWithTheJoystickDoNotOrbit()
    {
        // Keeps the camera, cab and orbit readings between " camera=" and " wheel=", so later
        // replies can be checked for any change.
        string still = Level().Split(" wheel=")[0].Split(" camera=")[1];
        Assert.Contains(still, Run("drag 1220 100 10 0"));
        Assert.Contains(still, Run("drag 200 200 10 0"));
        // Set while the joystick is held: the follow and cab cameras must not move, but the orbit
        // camera still turns.
        Game.joystickX = 1f;
        try { Assert.Contains(" camera=(0.00,3.86,-4.60) cab=(0.00,5.86,-2.60) orbit=(-0.63,", Run("drag 640 400 10 0")); }
        finally { Game.joystickX = 0f; }
        // Something else before the wheel's camera, away from the wheel, does not stop the orbit.
        Player.Box(new GameObject("crate", typeof(Collider)), new Vector3(1000f, 0f, 10f), new Vector3(2f, 2f, 0f));
        Assert.Contains(" camera=(-0.32,3.86,-4.59) ", Run("drag 640 400 10 0"));
    }

    [Fact]
    public void FollowCameraDistanceDriftsTowardMaxAbovePitch60AndBackToMin()
    {
        Level();
        var follow = Player.Find("Main Camera").GetComponent<cameraRotation>();
        Assert.Equal(6f, follow.distance);
        // Dragging far upward pushes the pitch above 60, so over ten waits the distance grows from
        // 6 to 7.1.
        Run("drag 640 400 0 -1000", "wait 10");
        Assert.Equal(7.1f, follow.distance, 3);
        // The final zero-length drag only fetches a fresh reply after the twenty further waits.
        Assert.Contains(" camera=(0.00,8.00,0.00) ", Run("wait 20", "drag 640 400 0 0"));
        // Pulling back below 60 degrees lets the distance settle back at exactly 6.
        Run("drag 640 400 0 1000", "wait 30");
        Assert.Equal(6f, follow.distance);
    }

    [Fact]
    public void SteeringWheelTurnsWithTheFingerAroundItsCentre()
    {
        Level();
        // After the two touches at (300,300), the finger moves to (300,100), which reads as 270
        // degrees and a quarter turn.
        Assert.Contains(" wheel=270.00 turn=0.25 ", Run("drag 300 300 0 0", "drag 300 300 0 0", "drag 300 100 0 0"));
        // A touch at (200,200) leaves the angle and the turn as they were.
        Assert.Contains(" wheel=270.00 turn=0.25 ", Run("drag 200 200 0 0"));
    }

    [Fact]
    public void SteeringWrapsAt0And360AndStopsAtMaxRotation()
    {
        Level();
        Run("drag 190 300 0 0", "drag 210 300 0 0");
        // atan2(10,100) is about 5.71 degrees, so step is about 11.42 degrees, and the turn is
        // step/360, about 0.0317.
        float step = 2f * MathF.Atan2(10f, 100f) * Mathf.Rad2Deg;
        Assert.Equal(step / 360f, Steering.normalizedTurn, 4);
        // Moving back to (190,300) returns the angle to where it began, so the turn is zero again.
        Run("drag 190 300 0 0");
        Assert.Equal(0f, Steering.normalizedTurn, 4);
        // These touches circle the wheel more than once, and normalizedTurn must stop at 1 instead
        // of growing further.
        Run("drag 271 271 0 0", "drag 271 129 0 0", "drag 129 129 0 0", "drag 129 271 0 0", "drag 183 298 0 0", "drag 217 298 0 0", "drag 271 271 0 0", "drag 271 129 0 0");
        Assert.Equal(1f, Steering.normalizedTurn, 4);
    }

    [Fact]
    public void ReleasedWheelLosesATenthATickAndSnapsToZero()
    {
        Level();
        Run("drag 300 300 0 0", "drag 300 300 0 0", "drag 300 100 0 0");
        // One tick takes 0.25 down to 0.225, which the reply rounds to 0.23.
        Assert.Contains(" turn=0.23 ", Run("wait 1"));
        Assert.Equal(0.225f, Steering.normalizedTurn, 4);
        Assert.Contains(" wheel=0.00 turn=0.00 ", Run("wait 60"));
    }

    [Fact]
    public void CabWheelTurnsByNormalizedTurnAboutItsLocalY()
    {
        Level();
        // A turn of -0.25 is -90 degrees, which the reply prints as 270.
        Steering.normalizedTurn = -0.25f;
        Assert.Contains(" cabWheel=270.00 ", Run("wait 1"));
    }

    [Fact]
    public void HudSizesTheControlsFromTheScreenAtTheRightEdge()
    {
        Assert.Contains(" gas=(1166.08,10.00,113.92,224.00) brake=(1048.32,10.00,117.76,152.00) gear=(1172.48,400.00,107.52,216.00) ", Level());
    }

    [Fact]
    public void PauseStopsTimeAndResumeUnmutesMidPoint()
    {
        Assert.Contains("gui=[pauseTex]", Level());
        Assert.Contains("gui=[conBtn]", Run("tap 40 760"));
        Assert.Contains(" paused=true timeScale=0.00 mute=true", Run("wait 2"));
        string resumed = Run("tap 40 760");
        Assert.Contains("gui=[pauseTex]", resumed);
        Assert.Contains(" paused=false timeScale=1.00 mute=false", resumed);
    }

    [Fact]
    public void AntiRollBarPushesTheWheelsApartByTheirTravel()
    {
        Level();
        Assert.Contains(" force=(0.00,0.00,0.00) torque=(0.00,0.00,-3333.33) ", Run("wait 1"));
    }

    [Fact]
    public void AirborneWheelCountsAsFullyExtended()
    {
        Level();
        // Lifting FR above the ground leaves it in the air, and the expected force and torque
        // change to match.
        Player.Find("FR").transform.position = new Vector3(1f, 2f, 2f);
        Assert.Contains(" force=(0.00,3333.33,0.00) torque=(-6666.67,0.00,-3333.33) ", Run("wait 1"));
    }

    [Fact]
    public void TrailerWheelIsFlippedAndSpinsByRpm()
    {
        // Starts the level without Level's "wait 5", so the first two frames of the spin can be
        // seen: x goes from 0 to 2.
        Player.Start();
        Player.Run("tap 249 627");
        Assert.Contains(" trailerWheel=(0.00,5.00,180.00) ", Run("wait 1"));
        Assert.Contains(" trailerWheel=(2.00,5.00,180.00) ", Run("wait 1"));
    }

    [Fact]
    public void EngineSoundPitchFollowsRpmUpTo2()
    {
        Assert.Contains(" pitch=1.50 ", Level());
        // A negative RPM this large must still leave the pitch capped at 2.
        Player.Find("bus").GetComponent<Bus_Script>().EngineRPM = -4000f;
        Assert.Contains(" pitch=2.00 ", Run("wait 1"));
    }

    [Fact]
    public void CollisionsSetTheFlagButNotWithNoHitObjects()
    {
        Level();
        Assert.Contains(" hit=false ", Run("hit ground"));
        Assert.Contains(" hit=true ", Run("hit wall"));
        // A name with no matching object gets an error string instead of a status line.
        Assert.Equal("no object named nothing", Run("hit nothing"));
    }

    [Fact]
    public void CountdownShowsTheSecondsLeftThenDestroysItsParent()
    {
        Level();
        Assert.Contains("texts=[\" (2)\",", Run("wait 85"));
        // After the count runs out, the message object is gone, as well as its text.
        Assert.DoesNotContain(" (", Run("wait 150"));
        Assert.Null(GameObject.Find("message"));
    }

    [Fact]
    public void AnimationSpeedIsSetAtStart()
    {
        Assert.Contains(" speed=0.50 ", Level());
    }

    [Fact]
    public void ShowFpsShowsTheRateOncePerSecondAndRemovesItWhenDisabled()
    {
        Level();
        // 33.3 ms per frame is 1000/30, matching the 30 FPS shown.
        Assert.EndsWith(",\"33.3ms 30.00FPS\"]", Run("wait 85"));
        Player.Find("showFps").GetComponent<ShowFps>().enabled = false;
        Assert.Null(Player.Find("FPS Display"));
    }

    [Fact]
    public void FpsCounterWritesTheMeanRate()
    {
        Level();
        Assert.Contains(",\"30.00\",", Run("wait 85"));
    }

    [Fact]
    public void FpsCounterWithoutAGUITextSaysSoAndDisablesItself()
    {
        Level();
        var counter = new GameObject("bare", typeof(fps)).GetComponent<fps>();
        var output = new System.IO.StringWriter();
        // Captures standard output so the counter's warning can be read. It is put back
        // afterwards, or later tests would write into this writer.
        Console.SetOut(output);
        try { Run("wait 1"); }
        finally { Console.SetOut(new System.IO.StreamWriter(Console.OpenStandardOutput()) { AutoFlush = true }); }
        Assert.Equal("FramesPerSecond needs a GUIText component!", output.ToString().Trim());
        Assert.False(counter.enabled);
    }
}
