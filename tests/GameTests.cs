/*
 * Drives the example through Engine.Run commands and checks the state its scripts leave behind.
 * xUnit builds a fresh instance for each test, so the constructor zeroes the static score and
 * creates a new Engine, whose loading clears the shared object list. Helpers turn panel, tile and
 * slot numbers into drag commands. Assertions read objects back through GameObject.Find, which
 * sees only the active objects of the most recently built scene.
 */
using System;
using System.IO;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

// Every test plays the example's scenes through its engine part; the scripts share static state, so one class runs them in turn.
public class GameTests
{
    readonly Engine game;

    public GameTests()
    {
        // Engine.Load leaves Slot.increment alone, so it is zeroed before the engine is built.
        Slot.increment = 0;
        game = new Engine();
    }

    /// <summary>
    /// Find gives null for missing or hidden objects, so Of then throws and the test fails.
    /// </summary>
    static Transform Of(string name) => GameObject.Find(name).transform;

    void Play(params string[] commands)
    {
        foreach (string command in commands)
            game.Run(command);
    }

    void Drop(int panel, int tile, int slot) => Play($"drag Q{panel}T{tile} 0 0 Q{panel}S{slot}");

    /// <summary>
    /// Enters the light, drops every tile on its own slot, then leaves, so each drop is a right
    /// one.
    /// </summary>
    void Solve(int panel, int tiles)
    {
        Play("enter Light->Q" + panel);
        for (int i = 1; i <= tiles; i++)
            Drop(panel, i, i);
        Play("exit Light->Q" + panel);
    }

    static void AssertOnlyPlaying(int music)
    {
        for (int i = 1; i <= 5; i++)
            Assert.Equal(i == music, GameObject.Find("Music" + i).GetComponent<AudioSource>().isPlaying);
    }

    static bool Flag(string name, string flag) => GameObject.Find(name).GetComponent<Animator>().GetBool(flag);

    [Fact]
    public void MainMenuPlayLoadsTheLevel()
    {
        Play("play");
        Assert.Equal(1, game.scene);
        Assert.NotNull(GameObject.Find("Player"));
    }

    [Theory]
    [InlineData("key W 10", 0f, 1f)]
    [InlineData("key D 10", 1f, 0f)]
    [InlineData("key W LeftShift 10", 0f, 2f)]
    [InlineData("key W D 10", 0.7071f, 0.7071f)]
    public void WalkingRunningAndDiagonals(string keys, float x, float z)
    {
        // Ten frames of held keys; the expected moves are one unit forward, two with LeftShift,
        // and 1/√2 ≈ 0.7071 on each axis when diagonal, to three decimals.
        Play("play", keys);
        Vector3 p = Of("Player").position;
        Assert.Equal(x, p.x, 3);
        Assert.Equal(z, p.z, 3);
    }

    [Fact]
    public void JumpStartsOnTheFloorAndLandsBackOnIt()
    {
        Play("play", "key Space", "frames 10");
        Assert.True(Of("Player").position.y > 0.5f);
        Play("frames 100");
        Assert.Equal(0f, Of("Player").position.y);
    }

    [Fact]
    public void SpaceInTheAirDoesNothing()
    {
        // Both runs take 17 frames after play: 1 + 10 + 1 + 5 here with a second Space in the air,
        // and 1 + 16 below with one, so equal heights mean the second press did nothing.
        Play("play", "key Space", "frames 10", "key Space", "frames 5");
        float again = Of("Player").position.y;
        Slot.increment = 0;
        // A new Engine clears the shared object list, so Of below reads this run's player, while
        // again holds the first run's height.
        Engine once = new Engine();
        foreach (string command in new[] { "play", "key Space", "frames 16" })
            once.Run(command);
        Assert.Equal(Of("Player").position.y, again);
    }

    [Fact]
    public void MouseLookTurnsTheBodyAndTiltsTheCameraWithinLimits()
    {
        Play("play");
        Assert.Equal(CursorLockMode.Locked, Cursor.lockState);
        Assert.False(Cursor.visible);
        // Expected: 30 mouse units turn the body 90 degrees and 10 tilt the camera to -30; pitch
        // then stays within -70 and 50 however far the mouse goes.
        Play("mouse 30 0", "mouse 0 10");
        Assert.Equal(90f, Of("Player").localRotation.eulerAngles.y, 3);
        Assert.Equal(-30f, Of("Camera").localRotation.eulerAngles.x, 3);
        Play("mouse 0 100");
        Assert.Equal(-70f, Of("Camera").localRotation.eulerAngles.x, 3);
        Play("mouse 0 -300");
        Assert.Equal(50f, Of("Camera").localRotation.eulerAngles.x, 3);
        Play("key W 10");
        Assert.Equal(1f, Of("Player").position.x, 3);
        Assert.Equal(0f, Of("Player").position.z, 3);
    }

    [Fact]
    public void LightOpensItsPanelAndFreesTheCursorUntilLeft()
    {
        Play("play", "enter Light->Q2");
        Assert.Equal(CursorLockMode.None, Cursor.lockState);
        Assert.True(Cursor.visible);
        Assert.NotNull(GameObject.Find("Q2"));
        Play("exit Light->Q2");
        Assert.Equal(CursorLockMode.Locked, Cursor.lockState);
        Assert.False(Cursor.visible);
        Assert.Null(GameObject.Find("Q2"));
    }

    [Fact]
    public void EscapeFreesTheCursorAndAClickLocksItOnlyOutsideALight()
    {
        Play("play", "key Escape");
        Assert.Equal(CursorLockMode.None, Cursor.lockState);
        Assert.True(Cursor.visible);
        Play("key Mouse0");
        Assert.Equal(CursorLockMode.Locked, Cursor.lockState);
        Play("enter Light->Q1", "key Escape", "key Mouse0");
        Assert.Equal(CursorLockMode.None, Cursor.lockState);
    }

    [Fact]
    public void RightDropSnapsGreensLocksAndScores()
    {
        // A drag of (40, 10) still ends on the slot's position, because the right drop snaps the
        // tile there.
        Play("play", "enter Light->Q1", "drag Q1T1 40 10 Q1S1");
        Assert.Equal(Of("Q1S1").GetComponent<RectTransform>().anchoredPosition, Of("Q1T1").GetComponent<RectTransform>().anchoredPosition);
        Assert.Equal(new Color32(0, 255, 0, 255), Of("Q1T1").GetComponent<Image>().color);
        Assert.True(Of("Q1T1").GetComponent<DragDrop>().locked);
        Assert.Equal(1, Slot.increment);
        // The tile is locked now, so this drag is refused and neither position nor score changes.
        Play("drag Q1T1 40 10 Q1S2");
        Assert.Equal(Of("Q1S1").GetComponent<RectTransform>().anchoredPosition, Of("Q1T1").GetComponent<RectTransform>().anchoredPosition);
        Assert.Equal(1, Slot.increment);
    }

    [Fact]
    public void WrongDropSnapsAndGreysWithoutScore()
    {
        Play("play", "enter Light->Q1", "drag Q1T1 0 0 Q1S2");
        Assert.Equal(Of("Q1S2").GetComponent<RectTransform>().anchoredPosition, Of("Q1T1").GetComponent<RectTransform>().anchoredPosition);
        Assert.Equal(new Color32(144, 149, 144, 255), Of("Q1T1").GetComponent<Image>().color);
        Assert.False(Of("Q1T1").GetComponent<DragDrop>().locked);
        Assert.Equal(0, Slot.increment);
    }

    [Fact]
    public void DragDimsAndMovesByTheCanvasScaleThenRestores()
    {
        // Console output is captured to read the line Drag prints mid-drag: Q1T2 goes from (200,
        // 0) by half of (60, 20) to (230, 10), dimmed to alpha 0.6.
        StringWriter output = new StringWriter();
        TextWriter console = Console.Out;
        Console.SetOut(output);
        Play("play", "enter Light->Q1", "drag Q1T2 60 20");
        Console.SetOut(console);
        Assert.Contains("Q1T2 dragged to (230, 10), alpha 0.6", output.ToString());
        // With no slot named, nothing is dropped, yet ending the drag restores alpha and raycast
        // blocking.
        CanvasGroup group = Of("Q1T2").GetComponent<CanvasGroup>();
        Assert.Equal(1f, group.alpha);
        Assert.True(group.blocksRaycasts);
    }

    [Fact]
    public void ScoreThresholdsOpenTheLevelAndSwitchTheMusicOnce()
    {
        Play("play");
        AssertOnlyPlaying(1);
        // Cumulative right drops cross thresholds at 2, 11 and 17 after panels 1 to 3, then at 18,
        // 20 and 21 within panel 4; 19 moves nothing, as the plat2 check shows.
        Solve(1, 2);
        Assert.True(Flag("lv1Door", "OpenDoor"));
        AssertOnlyPlaying(2);
        Solve(2, 9);
        Assert.True(Flag("lv2Platform", "StartRamp"));
        AssertOnlyPlaying(3);
        Solve(3, 6);
        Assert.True(Flag("lv3Elevator", "StartElevator"));
        AssertOnlyPlaying(4);
        Play("enter Light->Q4");
        Drop(4, 1, 1);
        Assert.True(Flag("plat1", "move1"));
        Drop(4, 2, 2);
        Assert.False(Flag("plat2", "move2"));
        Drop(4, 3, 3);
        Assert.True(Flag("plat2", "move2"));
        Assert.False(Flag("plat3", "move3"));
        Drop(4, 4, 4);
        Assert.True(Flag("plat3", "move3"));
        AssertOnlyPlaying(5);
    }

    [Fact]
    public void CrossingAllThresholdsInOneFrameFiresThemInOrder()
    {
        Play("play");
        // Jumping straight to 21 must still fire every threshold within one frame and leave only
        // Music5 playing.
        Slot.increment = 21;
        Play("frames 1");
        foreach (var (name, flag) in new[] { ("lv1Door", "OpenDoor"), ("lv2Platform", "StartRamp"), ("lv3Elevator", "StartElevator"), ("plat1", "move1"), ("plat2", "move2"), ("plat3", "move3") })
            Assert.True(Flag(name, flag));
        AssertOnlyPlaying(5);
    }

    [Theory]
    [InlineData("plat1")]
    [InlineData("lv2Platform")]
    [InlineData("lv3Elevator")]
    public void PlatformsCarryThePlayerOnlyWhileInside(string platform)
    {
        // A crate entering the platform leaves the player unparented; only the player's own entry
        // parents it.
        Play("play", $"enter {platform} Crate");
        Assert.Null(Of("Player").parent);
        Play($"enter {platform}");
        Assert.Equal(Of(platform), Of("Player").parent);
        Play($"exit {platform}");
        Assert.Null(Of("Player").parent);
    }

    [Fact]
    public void FinishLoadsSceneTwo()
    {
        Play("play", "enter Finish");
        Assert.Equal(2, game.scene);
    }
}
