// The host, playing the Unity engine's part: the scenes, a frame a line of input, the screen.
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

public static class Program
{
    // A frame lasts one step of the snake.
    public const float MoveTime = 0.2f;

    public static void Main()
    {
        Console.WriteLine(Start());
        string line;
        while (!Application.hasQuit && (line = Console.ReadLine()) != null)
        {
            Console.WriteLine(Step(line));
        }
    }

    public static string Start()
    {
        // Load clears the objects before running a builder, so what a builder creates is the whole
        // scene.
        Engine.scenes["MenuScene"] = MenuScene;
        Engine.scenes["GameScene"] = GameScene;
        Engine.scenes["EndScene"] = EndScene;
        Engine.Load("MenuScene");
        return Screen();
    }

    // A line holds the keys pressed in the frame, or buttons to click.
    public static string Step(string line)
    {
        // Split() cuts on whitespace, so "up start" presses two keys at once, and each word is
        // also tried as a button name.
        Input.keys = line.Split();
        foreach (var word in Input.keys)
        {
            // Clicks run before the frame, so a click that loads a scene takes effect at the end
            // of this frame and the new scene's screen is the one returned.
            GameObject.Find(word)?.GetComponent<Button>()?.onClick.listeners?.Invoke();
        }
        Engine.Frame(MoveTime);
        return Screen();
    }

    static string Screen()
    {
        // Each component of each active object gives one entry, in creation order, so the head
        // shows as "head 0,0" through its collider; other components give null and are dropped.
        var shown = Engine.objects.Where(o => o.activeSelf && o.name != "border").SelectMany(o => o.components, (o, c) => c switch
        {
            Text t => o.name + ": " + t.text,
            Button => "[" + o.name + "]",
            Collider2D => $"{o.name} {o.transform.position.x},{o.transform.position.y}",
            _ => null
        }).Append(AudioSource.played == null ? null : "sound: " + AudioSource.played.name).Where(s => s != null).ToList();
        // Cleared so that a sound appears only on the screen of the frame it played in.
        AudioSource.played = null;
        return string.Join("  ", shown);
    }

    static void MenuScene()
    {
        var menu = new GameObject("menu").AddComponent<MenuScript>();
        menu.StartButton = new GameObject("start").AddComponent<Button>();
        menu.QuitButton = new GameObject("quit").AddComponent<Button>();
    }

    static void GameScene()
    {
        var snake = Cell("head", 0, 0, 1, 1, "Player").AddComponent<Snake>();
        snake.gameObject.AddComponent<AudioSource>();
        var food = new GameObject("camera").AddComponent<SpawnFood>();
        // Each border is 21 cells long and centred ten cells out, so under the strict overlap test
        // the open cells run from -9 to 9 on both axes.
        food.borderTop = snake.borderTop = Cell("border", 0, 10, 21, 1).transform;
        food.borderBottom = snake.borderBottom = Cell("border", 0, -10, 21, 1).transform;
        food.borderLeft = snake.borderLeft = Cell("border", -10, 0, 1, 21).transform;
        food.borderRight = snake.borderRight = Cell("border", 10, 0, 1, 21).transform;
        food.foodPrefab = Cell("food", 0, 0, 1, 1, "food");
        snake.tailPrefab = Cell("tail", 0, 0, 1, 1);
        snake.WallPrefab = Cell("wall", 0, 0, 1, 1);
        // Prefabs are assets, not in play.
        Engine.objects.RemoveAll(o => o.name is "food" or "tail" or "wall");
        snake.MoveTime = MoveTime;
        snake.WallCountIncreaseInterval = 3;
        snake.txt = new GameObject("score").AddComponent<Text>();
        snake.txt.text = "0";
        snake.Food = new() { name = "Food" };
        snake.Death = new() { name = "Death" };
        snake.Movement = new() { name = "Movement" };
        var prompt = new GameObject("prompt").AddComponent<Text>();
        prompt.text = "press space";
        new GameObject("game").AddComponent<SpaceStart>().Text = prompt.gameObject;
    }

    static void EndScene()
    {
        var show = new GameObject("end").AddComponent<ShowScore>();
        show.score = new GameObject("score").AddComponent<Text>();
        show.highscore = new GameObject("highscore").AddComponent<Text>();
    }

    /// <summary>
    /// Position is the centre of the box, so a 1 by 1 cell at (3, 0) covers 2.5 to 3.5 across.
    /// </summary>
    static GameObject Cell(string name, float x, float y, float width, float height, string tag = "kill_trigger")
    {
        var cell = new GameObject(name) { tag = tag };
        cell.AddComponent<Collider2D>().size = new(width, height);
        cell.transform.position = new(x, y);
        return cell;
    }
}
