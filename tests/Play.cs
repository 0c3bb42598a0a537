using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Drives the game through the start program's shell, as a player would, and reads what it prints.
/// </summary>
public abstract class Play
{
    readonly StringWriter output = new StringWriter();
    readonly Shell shell;

    protected Play()
    {
        Console.SetOut(output);
        PlayerPrefs.KeepIn(null);
        shell = new Shell(1);
    }

    /// <summary>Runs the commands and returns what they printed.</summary>
    protected string Do(params string[] commands)
    {
        output.GetStringBuilder().Clear();
        foreach (string command in commands) shell.Do(command);
        return output.ToString();
    }

    protected static GameObject Find(string name) => GameObject.Find(name);

    /// <summary>Puts one of the factory's prefabs on the belt by name and returns its #id.</summary>
    protected static string Spawn(string prefab, float x = -7.5f)
    {
        ItemFactory factory = UnityEngine.Object.FindObjectOfType<ItemFactory>();
        GameObject original = factory.prefabs.Concat(factory.powerUpPrefabs).Concat(factory.binBags).First(p => p.name == prefab);
        return "#" + UnityEngine.Object.Instantiate(original, new Vector3(x, 0.5f, 0), Quaternion.identity).id;
    }

    protected static int Score => LevelManager.gameScore;
    protected static int Lives => 3 - LevelManager.hitCount;
}
