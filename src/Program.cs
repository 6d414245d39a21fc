using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The host's part: the scenes as Unity's scene files would hold them, the input and the frame loop.
/// Each input line is one frame, or N frames when it begins with a number N.
/// </summary>
public class Program
{
    static void Main()
    {
        Start();
        string line;
        while (!Engine.quit && (line = Console.ReadLine()) != null)
        {
            Play(line);
        }
    }

    public static void Start()
    {
        var scenes = new Dictionary<string, Func<List<GameObject>>>
        {
            ["Menu"] = MenuScene,
            ["Main"] = MainScene,
            ["GameOver"] = GameOverScene
        };
        Engine.Start(scenes, "Menu");
    }

    /// <summary>
    /// Words: left / right hold the Horizontal axis at -1 / 1, click releases mouse button 0, esc
    /// releases Escape.
    /// </summary>
    public static void Play(string line)
    {
        var words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        var frames = words.Length > 0 && int.TryParse(words[0], out var count) ? count : 1;
        var axis = words.Contains("right") ? 1 : words.Contains("left") ? -1 : 0;
        for (var i = 0; i < frames && !Engine.quit; i++)
        {
            Engine.Frame(axis, words.Contains("click"), words.Contains("esc"));
        }
    }

    static List<GameObject> MenuScene() => new List<GameObject>
    {
        new GameObject("Menu", new SceneHandler { LoadScene = "Main", UnloadScene = "Menu", Mode = "Single" })
    };

    static List<GameObject> MainScene()
    {
        var green = Prefab("Green ally", "AllyG");
        var yellow = Prefab("Yellow ally", "AllyY");
        var enemy = Prefab("Enemy", "Enemy");
        var deadly = Prefab("Deadly enemy", "Enemy");
        return new List<GameObject>
        {
            new GameObject("Core", new Collider2D(1), new Animator(), new AudioSource(), new CoreScript()),
            new GameObject("Shield", new Collider2D(3, 90), new Animator(), new AudioSource(), new ShieldScript()),
            new GameObject("Allies", new AlliesScript { Ally1 = green, Ally2 = green, Ally3 = green, Ally4 = green }),
            new GameObject("Yellow allies", new AlliesYellowScript { Ally1 = yellow, Ally2 = yellow }),
            new GameObject("Enemies", new EnemiesScript { Enemy1 = enemy, Enemy2 = enemy, Enemy3 = enemy }),
            new GameObject("Deadly enemies", new EnemyDeathScript { Enemy1 = deadly }),
            new GameObject("Keys", new SceneHandler()),
            new GameObject("Score", new Text(), new ScoreScript { FromMain = true, Prefix = "Score: " })
        };
    }

    static List<GameObject> GameOverScene() => new List<GameObject>
    {
        new GameObject("GameOver", new GameOverSceneHandlerScript()),
        new GameObject("Score", new Text(), new ScoreScript { FromMain = false, Prefix = "Game over. Score: " })
    };

    /// <summary>
    /// A prefab lies outside every scene; Instantiate puts its copies in.
    /// </summary>
    static Transform Prefab(string name, string tag) => new GameObject(name, new Collider2D(0.5f)) { tag = tag }.transform;
}
