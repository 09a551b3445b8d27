/*
 * Drives the game through Program.Start and Program.Step against the one static Engine, reading
 * results from the printed screen and from Engine.objects. The Step helper moves every food and
 * wall before each frame so that random spawns cannot decide a test. Play brings a fresh game to
 * its first moving frame: the menu, a click on start that loads the game at the end of that frame,
 * then space.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

// The game, played through the host's scenes. They share the engine, so they stay in one class.
public class GameTests
{
    static Vector2 Head => GameObject.Find("head").transform.position;

    static List<GameObject> All(string name) => Engine.objects.FindAll(o => o.name == name);

    // The random food and walls go out of the snake's way, or the food one cell ahead of it.
    static string Step(string keys = "", bool eat = false)
    {
        // With eat, the food goes to the cell that the head, heading right, enters this frame;
        // otherwise it goes to (-5, -5), off the head's path.
        All("food").ForEach(o => o.transform.position = eat ? new Vector2(Head.x + 1, Head.y) : new Vector2(-5, -5));
        All("wall").ForEach(o => o.transform.position = new Vector2(-5, 5));
        return Program.Step(keys);
    }

    static void Play()
    {
        Program.Start();
        Step("start");
        Step("space");
    }

    // A whole-number cell strictly inside the borders.
    static void AssertInside(GameObject o)
    {
        var p = o.transform.position;
        // The cast truncates, so 9.5 fails by becoming 9, and 10 fails by clamping to 9.
        Assert.Equal(new Vector2(Math.Clamp((int)p.x, -9, 9), Math.Clamp((int)p.y, -9, 9)), p);
    }

    [Fact]
    public void StartOpensTheGameWithFoodInside()
    {
        Program.Start();
        Program.Step("start");
        AssertInside(Assert.Single(All("food")));
    }

    [Fact]
    public void QuitQuits()
    {
        Application.hasQuit = false;
        Program.Start();
        Program.Step("quit");
        Assert.True(Application.hasQuit);
    }

    [Fact]
    public void SpaceHidesThePromptAndSetsTheSnakeSteppingOnce()
    {
        Play();
        Assert.Null(GameObject.Find("prompt"));
        Assert.Equal(0, Head.x);
        Step("space");
        Assert.Contains("sound: Movement", Step());
        Assert.Equal(new Vector2(2, 0), Head);
    }

    [Fact]
    public void ArrowsSteerButRefuseAReversal()
    {
        Play();
        // Up takes the head to (0, 1), down is refused so it goes on to (0, 2), and left then
        // gives (-1, 2).
        Step("up");
        Step("down");
        Step("left");
        Assert.Equal(new Vector2(-1, 2), Head);
    }

    [Fact]
    public void EatingScoresReplacesTheFoodAndGrowsATailThatFollows()
    {
        Play();
        var food = All("food")[0];
        var screen = Step(eat: true);
        Assert.Contains("score: 1", screen);
        Assert.Contains("sound: Food", screen);
        Assert.DoesNotContain(food, Engine.objects);
        Assert.Single(All("food"));
        Step(eat: true);
        Assert.Equal(new Vector2(1, 0), Assert.Single(All("tail")).transform.position);
        Step();
        Step();
        Assert.Equal(new float[] { 2, 3 }, All("tail").Select(t => t.transform.position.x).Order());
    }

    [Fact]
    public void EachFoodBringsWallsInsideOneMoreEveryInterval()
    {
        Play();
        foreach (var count in new[] { 1, 2, 3, 5 })
        {
            Step(eat: true);
            Assert.Equal(count, All("wall").Count);
            All("wall").ForEach(AssertInside);
        }
    }

    [Fact]
    public void ABorderEndsTheGameAndTheEndScreenShowsTheBestScore()
    {
        // The best score is kept in files from run to run, so they are cleared first for the
        // expected highscores to hold.
        PlayerPrefs.DeleteAll();
        foreach (var (eat, end) in new[] { (false, "score: 0  highscore: 0"), (true, "score: 1  highscore: 1"), (false, "score: 0  highscore: 1") })
        {
            Play();
            var screen = Step(eat: eat);
            // The head is at x 1 after the first frame, and nine more bring it to 10, where it
            // overlaps the right border and the end scene loads in that same frame.
            for (int i = 1; i < 10; i++)
            {
                screen = Step();
            }
            Assert.Equal(end + "  sound: Death", screen);
        }
    }
}
