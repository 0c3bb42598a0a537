using System;
using UnityEngine;

/// <summary>
/// The start program: builds the scenes and plays the engine's part on typed commands read from
/// standard input. An optional argument seeds the random numbers.
/// </summary>
public static class Program
{
    public static void Main(string[] args)
    {
        PlayerPrefs.KeepIn("playerprefs.txt");
        var shell = new Shell(args.Length > 0 ? int.Parse(args[0]) : Environment.TickCount);
        string line;
        while (!Engine.quit && (line = Console.ReadLine()) != null) shell.Do(line);
    }
}
