/*
 * Plays whole rounds through Program.Start and Program.Play and checks what is printed, which
 * scenes are loaded and where objects are. xUnit builds a new instance for each test, so the
 * constructor gives every test a fresh start: it captures console output, sets the shared score to
 * 0 and loads Menu. Play returns only the lines a single input line printed. PlayMain brings a
 * test to a running Main scene. Hold keeps the score fixed while Main stays loaded.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Assets.Scripts.Helpers;
using UnityEngine;
using Xunit;

/// <summary>
/// One test a job, through the scenes that Program builds, played frame by frame as the start plays them.
/// </summary>
public class JobTests
{
    private readonly StringWriter _output = new StringWriter();

    public JobTests()
    {
        Console.SetOut(_output);
        ScoreHelper.points = 0;
        Program.Start();
    }

    /// <summary>Plays a line of input and returns the lines printed meanwhile.</summary>
    private string[] Play(string line)
    {
        // Output builds up over the whole test, so the text's length before the call marks where
        // this line's lines begin.
        var before = _output.ToString().Length;
        Program.Play(line);
        return _output.ToString().Substring(before).Split('\n', StringSplitOptions.RemoveEmptyEntries);
    }

    /// <summary>Clicks through the menu and plays Main's first frame, which starts its scripts.</summary>
    private void PlayMain()
    {
        Play("click");
        // The click frame only queues Main's load for the end of that frame, so Main's scripts
        // first get Start on this extra frame.
        Play("");
    }

    /// <summary>Plays frames in Main with the score held, as a round that stays at that score.</summary>
    private void Hold(int score, int frames)
    {
        // Stops once Main is gone, for example after game over, so the score is not reset while
        // GameOver is loaded.
        for (var i = 0; i < frames && Scenes.Contains("Main"); i++)
        {
            ScoreHelper.points = score;
            Play("");
        }
    }

    private static string[] Scenes => Engine.loaded.Select(s => s.name).ToArray();

    private static List<GameObject> Tagged(string tag) => Engine.Objects.Where(o => o.tag == tag).ToList();

    private static GameObject Named(string name) => Engine.Objects.First(o => o.name == name);

    /// <summary>
    /// Distance from the origin, where the core sits, since its position is never set.
    /// </summary>
    private static float Distance(GameObject o) => (float)Math.Sqrt(o.transform.position.x * o.transform.position.x + o.transform.position.y * o.transform.position.y);

    [Fact]
    public void MenuClickLoadsMainAndEscapeQuits()
    {
        Assert.Equal(new[] { "Scene Main loaded" }, Play("click"));
        Assert.Equal(new[] { "Main" }, Scenes);

        // Restarting clears quit and reloads Menu, so escape is tried from a fresh menu.
        Program.Start();
        Assert.Equal(new[] { "Quit" }, Play("esc"));
        Assert.True(Engine.quit);
    }

    [Fact]
    public void AlliesAndEnemiesFlyInScoreOnArrivalAndGoBackToASpawnPoint()
    {
        PlayMain();
        Assert.Equal(4, Tagged("AllyG").Count);
        Assert.Equal(2, Tagged("AllyY").Count);
        Assert.Equal(4, Tagged("Enemy").Count);
        var points = new Dictionary<string, int> { ["AllyG"] = 1, ["AllyY"] = 2, ["Enemy"] = -3 };
        var arrived = new HashSet<string>();
        // At most 3600 frames, which is 60 s at 1/60 s a frame.
        for (var frame = 0; frame < 3600 && arrived.Count < 3; frame++)
        {
            // Held at 10: no level up, no deadly enemy and no game over.
            ScoreHelper.points = 10;
            var atCore = Engine.Objects.Where(o => points.ContainsKey(o.tag) && Distance(o) < 1.5).ToList();
            Play("");
            // Other coroutines may move a respawned object on a little in the same frame.
            var back = atCore.Where(o => Distance(o) > 10).ToList();
            Assert.All(back, o => Assert.True(Math.Abs(o.transform.position.x) is > 11 and <= 30 && Math.Abs(o.transform.position.y) <= 13));
            // The score must move by the points of exactly the objects sent back, e.g. one green
            // ally and one enemy give 10 + 1 - 3 = 8.
            Assert.Equal(10 + back.Sum(o => points[o.tag]), ScoreHelper.points);
            arrived.UnionWith(back.Select(o => o.tag));
        }
        Assert.Equal(3, arrived.Count);
    }

    [Fact]
    public void EnemiesWaitASecondThenTwoMoreJoinPastTen()
    {
        PlayMain();
        var start = Tagged("Enemy").Select(o => o.transform.position).ToList();
        // Counting PlayMain's frame, this makes 60 Main frames, one second at 1/60 s, with the
        // enemies still unmoved.
        Hold(10, 59);
        Assert.Equal(start, Tagged("Enemy").Select(o => o.transform.position));

        Hold(11, 30);
        Assert.Equal(6, Tagged("Enemy").Count);
        // Instantiate appends copies, so the first four tagged objects are still the original
        // enemies.
        Assert.NotEqual(start, Tagged("Enemy").Take(4).Select(o => o.transform.position));
    }

    [Fact]
    public void DeadlyEnemyWaitsUntilPastTwentyAndEndsTheRoundWhateverTheScore()
    {
        PlayMain();
        var start = Named("Deadly enemy").transform.position;
        Hold(20, 120);
        Assert.Equal(start, Named("Deadly enemy").transform.position);

        // Past 30, a second object named Deadly enemy appears.
        Hold(31, 1);
        Assert.Equal(2, Engine.Objects.Count(o => o.name == "Deadly enemy"));
        Hold(31, 1200);
        Assert.Equal(new[] { "GameOver" }, Scenes);
        // The score is still above zero, so the round did not end by the score dropping below
        // zero.
        Assert.True(ScoreHelper.points > 0);
    }

    [Fact]
    public void CoreSoundsForAnyToucherAndAnimatesByTag()
    {
        PlayMain();
        foreach (var (tag, trigger) in new[] { ("AllyG", "RunGreen"), ("AllyY", "RunYellow"), ("Enemy", "RunRed") })
        {
            // At distance 1.4 this is inside the core's reach of 1 + 0.5. Its bearing gives -90 -
            // 90 = -180, which is 180 away from the shield's facing, beyond its 45, so only the
            // core is touched.
            Tagged(tag)[0].transform.position = new Vector3(0, -1.4f);
            Assert.Equal(new[] { "Core plays sound", "Core animates " + trigger }, Play(""));
        }

        var stranger = Tagged("AllyG")[1];
        stranger.tag = "Other";
        // Its bearing is 180 - 90 = 90, outside the shield's arc, so only the core reacts: it
        // plays a sound but has no animation for this tag.
        stranger.transform.position = new Vector3(-1.4f, 0);
        Assert.Equal(new[] { "Core plays sound" }, Play(""));
    }

    [Fact]
    public void ShieldTurnsBothWaysAndPushesAwayWhatItTouches()
    {
        PlayMain();
        Play("10 right");
        // Ten frames at -9 degrees each give -90.
        Assert.Equal(-90, Named("Shield").transform.angle);

        var enemy = Tagged("Enemy")[0];
        // At 3.2 it is inside the shield's reach of 3 + 0.5 and outside the core's 1.5. Its
        // bearing is 0 - 90 - (-90) = 0, straight ahead of the turned shield.
        enemy.transform.position = new Vector3(3.2f, 0);
        Assert.Equal(new[] { "Shield plays sound", "Shield animates RunRed" }, Play(""));
        Assert.True(Distance(enemy) > 9);

        Play("5 left");
        Assert.Equal(-45, Named("Shield").transform.angle);

        // At 30 frames a second it turns as far in half the frames.
        Time.deltaTime = 1 / 30f;
        Play("5 right");
        Time.deltaTime = 1 / 60f;
        // Five frames at -18 degrees each take -45 to -135.
        Assert.Equal(-135, Named("Shield").transform.angle);
    }

    [Fact]
    public void ScoreShowsThreeDigitsAndBelowZeroEndsTheRound()
    {
        PlayMain();
        ScoreHelper.points = 7;
        Assert.Contains("Score: 007", Play(""));

        ScoreHelper.points = -3;
        Assert.Contains("Scene GameOver loaded", Play(""));
        // The text is printed only when it changes, so 60 frames give a single line.
        Assert.Equal(new[] { "Game over. Score: -003" }, Play("60"));
        Assert.Equal(new[] { "GameOver" }, Scenes);
    }

    [Fact]
    public void GameOverClickStartsANewRoundAtZeroAndEscapeQuits()
    {
        PlayMain();
        ScoreHelper.points = -3;
        // The first frame asks for GameOver and loads it at that frame's end; the second starts
        // GameOver's scripts.
        Play("2");
        Assert.Contains("Scene Main loaded", Play("click"));
        Assert.Equal(0, ScoreHelper.points);
        Assert.Equal(new[] { "Main" }, Scenes);

        ScoreHelper.points = -3;
        Play("2");
        Assert.Equal(new[] { "Quit" }, Play("esc"));
    }

    [Fact]
    public void MainIgnoresAClickAndAnUnknownModeLoadsAsSingle()
    {
        PlayMain();
        // The Keys handler in Main has no scene set, so a click loads nothing.
        Assert.DoesNotContain("Scene Main loaded", Play("click"));
        Assert.Equal(new[] { "Main" }, Scenes);

        Program.Start();
        var menu = Engine.Objects.Select(o => o.GetComponent<SceneHandler>()).Single(h => h != null);
        menu.UnloadScene = "GameOver";
        // The mode is lowercase and GameOver is not loaded, yet only Main remains afterwards.
        menu.Mode = "single";
        Play("click");
        Assert.Equal(new[] { "Main" }, Scenes);
    }
}
