using System;
using System.IO;
using UnityEngine;

/// <summary>
/// The start. Unity is the host of these scripts; this program does its part: it loads the boot scene and runs
/// frames, then tells where the game stands.
/// </summary>
public static class Program
{
    public static void Main(string[] args)
    {
        Console.WriteLine("Saved data: " + Application.persistentDataPath);
        BootScene.Build();
        Host.Seconds(2);
        Console.WriteLine("Screen: " + UIController.CurrState);
        Console.WriteLine("Progress file written: " + File.Exists(Path.Combine(Application.persistentDataPath, GameInfo.ProgressPath + ".txt")));
    }
}
