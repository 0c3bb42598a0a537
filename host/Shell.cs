using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Plays the engine's part on typed commands, one a line, and prints what the engine would show
/// or play. It starts in the scene "Start".
/// </summary>
public class Shell
{
    const string Usage = "commands: wait S | press X Y | release X Y | click X Y | key escape | button NAME | "
        + "touch A B | part A B | state NAME STATE | look [NAME] | gizmos | quit";

    readonly HashSet<GameObject> landed = new HashSet<GameObject>();

    public Shell(int seed)
    {
        Engine.Reset(seed);
        Scenes.Register();
        Engine.Load("Start");
    }

    public void Do(string line)
    {
        string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        if (words.Length == 0) return;
        try
        {
            switch (words[0])
            {
                case "wait":
                    for (int i = 0; i < Math.Round(Number(words[1]) / Engine.frameLength) && !Engine.quit; i++) Step();
                    break;
                case "press":
                case "release":
                    Engine.Pointer(Number(words[1]), Number(words[2]), words[0] == "press", words[0] == "release");
                    Step();
                    break;
                case "click":
                    Do("press " + words[1] + " " + words[2]);
                    Do("release " + words[1] + " " + words[2]);
                    break;
                case "key" when words[1] == "escape":
                    Engine.Escape();
                    Step();
                    break;
                case "button":
                    Button button = Named(words[1]).GetComponent<Button>();
                    if (button == null) throw new ArgumentException("no button " + words[1]);
                    button.onClick();
                    Step();
                    break;
                case "touch":
                    Engine.Touch(Named(words[1]), Named(words[2]));
                    Step();
                    break;
                case "part":
                    Engine.Part(Named(words[1]), Named(words[2]));
                    Step();
                    break;
                case "state":
                    Engine.SetState(Named(words[1]), words[2]);
                    break;
                case "look":
                    Look(words.Length > 1 ? Named(words[1]) : null);
                    break;
                case "gizmos":
                    Engine.DrawGizmos();
                    break;
                case "quit":
                    Engine.quit = true;
                    break;
                default:
                    Console.WriteLine(Usage);
                    break;
            }
        }
        catch (Exception e)
        {
            Console.WriteLine(e is FormatException || e is IndexOutOfRangeException ? Usage : e.Message);
        }
    }

    static float Number(string word) => float.Parse(word, CultureInfo.InvariantCulture);

    static GameObject Named(string name) => Engine.Find(name) ?? throw new ArgumentException("no object " + name);

    // A frame, then the engine's gravity in short: an item made over the belt lands on it, and one
    // carried past the belt's end falls to the floor.
    void Step()
    {
        Engine.Frame();
        GameObject belt = GameObject.Find("Conveyor");
        if (belt == null) return;
        BoxCollider2D box = belt.GetComponent<BoxCollider2D>();
        foreach (ItemMoverScript mover in UnityEngine.Object.FindObjectsOfType<ItemMoverScript>())
        {
            GameObject item = mover.gameObject;
            bool over = box.OverlapPoint(item.transform.position);
            if (over && landed.Add(item)) Engine.Touch(item, belt);
            else if (!over && Engine.Touching(item, belt))
            {
                Engine.Part(item, belt);
                GameObject floor = GameObject.Find("Floor");
                if (floor) Engine.Touch(item, floor);
            }
        }
    }

    void Look(GameObject only)
    {
        Console.WriteLine($"scene {Engine.scene}" + (Time.timeScale == 0 ? ", time paused" : "") + (AudioListener.pause ? ", audio paused" : ""));
        Print(only ? new List<GameObject> { only } : Engine.Live().Where(g => g.transform.parent == null).ToList(), "");
    }

    // Siblings stacked on one spot with the same name and no children show once, with their count.
    static void Print(List<GameObject> objects, string indent)
    {
        for (int i = 0; i < objects.Count; i++)
        {
            GameObject g = objects[i];
            int same = 1;
            while (g.transform.childCount == 0 && i + same < objects.Count && objects[i + same].name == g.name
                && objects[i + same].transform.childCount == 0
                && objects[i + same].transform.position.ToString() == g.transform.position.ToString()) same++;
            string line = $"{indent}#{g.id} {g.name} {g.transform.position}";
            Text text = g.GetComponent<Text>();
            if (text) line += $" text \"{text.text}\"";
            SpriteRenderer sprite = g.GetComponent<SpriteRenderer>();
            if (sprite && sprite.sprite) line += $" sprite {sprite.sprite.name}";
            if (sprite && sprite.color.a == 0) line += " hidden";
            Rigidbody2D body = g.GetComponent<Rigidbody2D>();
            if (body && (body.velocity.x != 0 || body.velocity.y != 0)) line += $" velocity {body.velocity}";
            Console.WriteLine(same > 1 ? $"{line} (and {same - 1} more)" : line);
            Print(g.transform.Cast<Transform>().Select(t => t.gameObject).Where(c => c.activeSelf).ToList(), indent + "  ");
            i += same - 1;
        }
    }
}
