/*
 * xUnit tests that drive the example host through Program.Run and Program.Frames, then read the
 * shared engine state that the scripts leave behind. The constructor runs before each test. It
 * sends console output to a fresh writer, from which Played counts sound lines. It resets the
 * static time scale, arrow count and quit flag, then calls Program.Start to rebuild the menu
 * scene. Parallel runs are turned off because every test shares Engine.objects, Input and these
 * statics.
 */
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class Tests
{
    readonly StringWriter console = new();

    public Tests()
    {
        Console.SetOut(console);
        Time.timeScale = 1;
        PlayerController.arrows = 0;
        Application.quitting = false;
        Program.Start();
    }

    /// <summary>
    /// Finds only an active object tagged Player, so a test must load the cave first, or this
    /// throws on null.
    /// </summary>
    static Transform Player => GameObject.FindGameObjectWithTag("Player").transform;

    static GameObject Tagged(string tag) => GameObject.FindGameObjectWithTag(tag);

    static Text Label(string name) => GameObject.Find(name).GetComponent<Text>();

    /// <summary>
    /// Counts the lines that the stub AudioSource.Play writes, so each play of the sound is counted
    /// once.
    /// </summary>
    int Played(string sound) => console.ToString().Split('\n').Count(line => line.Trim() == "sound: " + sound);

    [Fact]
    public void RoomsAreTwentyWideWithEdgesAtFive()
    {
        Assert.Equal(new Vector2(20, 0), RoomScript.CurrantRoom(new Vector2(27, 8)));
        Assert.Equal(6, RoomScript.RoomNumber(new Vector2(27, 8)));
        Assert.Equal(new Vector2(-20, -20), RoomScript.CurrantRoom(new Vector2(4, 4)));
        Assert.Equal(1, RoomScript.RoomNumber(new Vector2(4, 4)));
    }

    [Fact]
    public void WalkingMovesBySpeedAndMirrorsOnlyPastATenth()
    {
        Program.Run("level 1");
        Program.Run("right 10");
        // Ten frames of 0.02 seconds at the speed this expects, 4 units a second, give 0.8, so x
        // goes from 15 to 15.8.
        Assert.Equal(15 + 10 * 4 * 0.02f, Player.position.x, 3);
        Assert.Equal(new Vector3(-1, 1, 0), Player.localScale);
        // An axis of exactly 0.1 leaves the scale at (1, 1, 0) after the next frame, the value
        // seen before any walking.
        Input.axes["Horizontal"] = 0.1f;
        Program.Frames(1);
        Input.axes.Clear();
        Assert.Equal(new Vector3(1, 1, 0), Player.localScale);
    }

    [Fact]
    public void DoorTakesThePlayerToItsPointAndTheCameraFollows()
    {
        Program.Run("level 1");
        // The door at 23 has a box 2 wide and the player's box is 1 wide, so they overlap once |22
        // - 23| * 2 = 2 is below 3, and the landing is at 29.
        Player.position = new Vector3(22, 15, 0);
        Program.Frames(1);
        Assert.Equal(new Vector3(29, 15, 0), Player.position);
        Assert.Equal(new Vector3(42, 20, -10), GameObject.Find("Camera").transform.position);
    }

    [Fact]
    public void PickingUpAnArrowCountsItOnce()
    {
        Program.Run("level 1");
        // After 30 frames x is 17.4, which already overlaps the pickup at 18 (1.2 < 2), and later
        // frames must not count it again.
        Program.Run("right 30");
        Assert.Equal(1, PlayerController.arrows);
        Assert.Equal("Arrows = 1", Label("ArrowsText").text);
        Assert.Null(Tagged("Arrow"));
        Assert.Equal(1, Played("PickUp"));
    }

    [Theory]
    [InlineData("left", -20, 0, 180)]
    [InlineData("up", 0, 20, 90)]
    [InlineData("right", 20, 0, 0)]
    public void ShotNeedsAnArrowAndFliesTheChosenWay(string way, float x, float y, float angle)
    {
        Program.Run("level 1");
        Program.Run("shoot " + way);
        // With no arrows, a shot leaves no active FiredArrow.
        Assert.Null(Tagged("FiredArrow"));
        PlayerController.arrows = 1;
        Input.buttonsDown.Add("Fire");
        Program.Frames(1);
        Input.buttonsUp.Add("Fire");
        Program.Frames(1);
        // All three direction releases come after Fire is already up, an order that must fire
        // nothing.
        Input.buttonsUp.UnionWith(new[] { "FireLeft", "FireUp", "FireRight" });
        Program.Frames(1);
        Assert.Null(Tagged("FiredArrow"));
        Program.Run("shoot " + way);
        var arrow = Tagged("FiredArrow");
        Assert.Equal(new Vector2(x, y), arrow.GetComponent<Rigidbody2D>().velocity);
        Assert.Equal(angle, arrow.transform.localRotation.eulerAngles.z);
        Assert.Equal("Arrows = 0", Label("ArrowsText").text);
        Assert.Equal(1, Played("Shoot"));
    }

    [Fact]
    public void ArrowThroughADoorWinsOnlyIntoTheWumpusRoomAndTheWinScreenFadesIn()
    {
        Program.Run("level 1");
        // The left shot, at 20 units a second for 30 frames, flies 12 units away from the wumpus
        // room and must not win; the right shot must win.
        PlayerController.arrows = 2;
        Program.Run("shoot left");
        Program.Run("wait 30");
        Assert.Null(Tagged("FiredArrow"));
        Assert.Null(Tagged("WinScreen"));
        Program.Run("shoot right");
        Program.Run("wait 30");
        Assert.Null(Tagged("FiredArrow"));
        Assert.Null(Tagged("Enemy"));
        Assert.Null(Tagged("GameCanvas"));
        var text = Label("WinText");
        var before = text.color;
        Program.Frames(1);
        Assert.True(text.color.a > before.a);
        Assert.Equal((before.r, before.g, before.b), (text.color.r, text.color.g, text.color.b));
    }

    [Fact]
    public void TouchingAHintShowsItsMessage()
    {
        Program.Run("level 1");
        // At 0.08 a frame the player passes y = 17.5 on about frame 31 and touches the Smell box
        // centred at 19.
        Program.Run("up 40");
        Assert.Equal("You Smell a wumpus", Label("Post").text);
    }

    [Fact]
    public void MeetingTheWumpusKillsAndPauses()
    {
        Program.Run("level 1");
        // The player crosses x = 21.5 on about frame 82 and lands at 29 inside the wumpus room.
        // About 56 frames later it meets the wumpus body at 35, and from then on a time scale of 0
        // stops any movement.
        Program.Run("right 150");
        var position = Player.position;
        Program.Run("right 50");
        Assert.Equal(position, Player.position);
        Assert.Equal(0, Time.timeScale);
        Assert.NotNull(GameObject.Find("DeathPanel"));
        Assert.Equal(1, Played("Death"));
    }

    [Fact]
    public void WumpusIsShownOnlyWhileThePlayerIsInItsRoom()
    {
        Program.Run("level 1");
        var wumpus = Tagged("Enemy").GetComponent<SpriteRenderer>();
        Assert.Null(wumpus.sprite);
        // Ninety frames reach the landing at 29. Thirty frames left bring x below 28.5, into the
        // back door at 27, which returns the player to 21 in room 5.
        Program.Run("right 90");
        Assert.NotNull(wumpus.sprite);
        Program.Run("left 30");
        Assert.Null(wumpus.sprite);
    }

    [Fact]
    public void RefreshShowsAPostFromTheListItsSignNames()
    {
        var posts = GameObject.Find("PostPanel").GetComponent<BoxCreator>();
        for (int i = 0; i < 20; i++)
        {
            Program.Run("refresh");
            Assert.Contains(posts.Post.text, posts.Positive ? posts.PositiveValues : posts.NegativeValue);
        }
    }

    [Fact]
    public void MenuButtonsLoadLevels()
    {
        // After add, both the menu's PostPanel and the cave's Player are present.
        Program.Run("add 1");
        Assert.NotNull(GameObject.Find("PostPanel"));
        Assert.NotNull(Tagged("Player"));
        Program.Run("level 1");
        Assert.Null(GameObject.Find("PostPanel"));
        Program.Run("right 150");
        // Retry after the death must restore the time scale and the starting position.
        Program.Run("retry");
        Assert.Equal(1, Time.timeScale);
        Assert.Equal(new Vector3(15, 15, 0), Player.position);
    }

    [Fact]
    public void EscapeQuits()
    {
        Program.Run("level 1");
        Program.Run("esc");
        Assert.True(Application.quitting);
    }
}
