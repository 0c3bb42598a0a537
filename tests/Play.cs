using System;
using System.Collections.Generic;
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
    /// <summary>What the start printed.</summary>
    protected readonly string opening;

    protected Play()
    {
        Console.SetOut(output);
        PlayerPrefs.KeepIn(null);
        shell = new Shell(1);
        opening = Do();
    }

    /// <summary>Runs the commands and returns what was printed since the last call.</summary>
    protected string Do(params string[] commands)
    {
        foreach (string command in commands) shell.Do(command);
        string said = output.ToString();
        output.GetStringBuilder().Clear();
        return said;
    }

    protected static GameObject Find(string name) => GameObject.Find(name);

    /// <summary>Puts one of the factory's prefabs on the belt by name and returns its #id.</summary>
    protected static string Spawn(string prefab, float x = -7.5f)
    {
        ItemFactory factory = UnityEngine.Object.FindObjectOfType<ItemFactory>();
        GameObject original = factory.prefabs.Concat(factory.powerUpPrefabs).Concat(factory.binBags).First(p => p.name == prefab);
        return "#" + UnityEngine.Object.Instantiate(original, new Vector3(x, 0.5f, 0), Quaternion.identity).id;
    }

    protected static List<ItemController> Items() => UnityEngine.Object.FindObjectsOfType<ItemController>().ToList();

    /// <summary>Throws every item but the one named into its right bin.</summary>
    protected void Sort(string except = null)
    {
        foreach (ItemController item in Items().Where(i => "#" + i.gameObject.id != except))
            Do($"touch #{item.gameObject.id} " + (item.itemType == ItemController.ItemTypeEnum.recycling ? "RecyclingBin"
                : item.itemType == ItemController.ItemTypeEnum.food ? "FoodBin" : "GeneralWasteBin"));
    }

    /// <summary>The digits shown under an object, read from left to right.</summary>
    protected static string Shown(string holder) => string.Concat(Find(holder).transform.Cast<Transform>()
        .Where(t => t.gameObject.name.StartsWith("digit")).OrderBy(t => t.position.x).Select(t => t.gameObject.name[5]));

    protected static int Score => LevelManager.gameScore;
    protected static int Lives => 3 - LevelManager.hitCount;
}
