using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

/// <summary>
/// Plays the Unity host's part: lays out the game's scene in code, runs frames of 0.5 s, prints what a
/// player would see and feeds the clicks typed on each line.
/// </summary>
public static class Program
{
    /// <summary>
    /// In fruit-index order, the tags that Click compares.
    /// </summary>
    public static readonly string[] Fruits = { "apple", "pineapple", "kiwi", "banana", "cherry", "grapes", "lemon" };
    private static readonly List<SpriteRenderer> s_Sprites = new List<SpriteRenderer>();
    private static float s_Seconds;
    private static string s_Seen;

    /// <summary>
    /// Makes the marker prefabs, which belong to no scene, and returns what scene 0 builds.
    /// </summary>
    public static Action Scene()
    {
        var markers = new[] { "Btn1", "Btn2", "Btn3" }.Select(name => new GameObject(name) { tag = "Btn" }).ToArray();
        return () =>
        {
            // Each load starts a round.
            s_Sprites.Clear();
            s_Seconds = 0;
            var camera = new GameObject("Main Camera") { tag = "MainCamera" };
            camera.AddComponent<Camera>();
            camera.transform.position = new Vector3(0, 0, -10);
            var twinkle = new GameObject("Twinkle").AddComponent<Twinkle>();
            var rows = Enumerable.Range(1, 3).Select(row => Fruits.Select(fruit => Sprite($"{fruit} {row}", Color.black)).ToArray()).ToArray();
            twinkle.point1 = rows[0];
            twinkle.point2 = rows[1];
            twinkle.point3 = rows[2];
            // The buttons to click, side by side.
            var buttons = Fruits.Append("reset").ToArray();
            for (int i = 0; i < buttons.Length; i++)
            {
                var button = new GameObject(buttons[i]) { tag = buttons[i] };
                button.transform.position = new Vector3(2 * i, -5, 0);
                button.AddComponent<BoxCollider>();
            }
            foreach (var mark in new[] { "correct", "correct (1)", "correct (2)", "wrong", "wrong (1)", "wrong (2)" })
                Sprite(mark, default);
            var click = new GameObject("Click").AddComponent<Click>();
            click.Btn1 = markers[0];
            click.Btn2 = markers[1];
            click.Btn3 = markers[2];
        };
    }

    private static GameObject Sprite(string name, Color color)
    {
        var sprite = new GameObject(name).AddComponent<SpriteRenderer>();
        sprite.color = color;
        s_Sprites.Add(sprite);
        return sprite.gameObject;
    }

    /// <summary>
    /// The middle of the button of that name, or empty space for any other word.
    /// </summary>
    public static Vector3 PointAt(string word)
    {
        var button = GameObject.Find(word);
        return button?.GetComponent<BoxCollider>() != null ? button.transform.position : new Vector3(0, 5, 0);
    }

    /// <summary>
    /// Seven seconds into each round, after the flashes, reads one line of buttons to click, one a
    /// frame. At the end of input the game ends.
    /// </summary>
    public static void Main()
    {
        Engine.Load(Scene());
        while (true)
        {
            Frame(null);
            if (s_Seconds != 7)
                continue;
            Console.Write("clicks\n? ");
            string line = Console.ReadLine();
            if (line == null)
                return;
            foreach (var word in line.Split(' ', StringSplitOptions.RemoveEmptyEntries))
                Frame(PointAt(word));
        }
    }

    /// <summary>
    /// Runs a frame and prints, when it changed, the sprites drawn white and the markers.
    /// </summary>
    private static void Frame(Vector3? click)
    {
        s_Seconds += 0.5f;
        Engine.Frame(0.5f, click);
        var white = s_Sprites.Where(s => s.color.Equals(Color.white)).Select(s => s.gameObject.name);
        var markers = GameObject.FindGameObjectsWithTag("Btn").Select(m => $"{m.name} at {m.transform.position}");
        string view = $"white [{string.Join(", ", white)}], markers [{string.Join(", ", markers)}]";
        if (view != s_Seen)
            Console.WriteLine($"{s_Seconds} s: {view}");
        s_Seen = view;
    }
}
