// The host example: does the engine's part for the game's scripts on the Unity stand-in. It opens
// the "loading" scene, then reads the player's input as typed commands from standard input.
using System;
using UnityEngine;

public static class Program
{
    public static void Main()
    {
        Console.OutputEncoding = System.Text.Encoding.UTF8;
        Host.SetPrefsFile("PlayerPrefs.prefs");
        Scenes.Register();
        Host.Open("loading");
        var shell = new Shell(Console.Out);
        shell.Run("frames 2");
        string line;
        while (!Host.QuitRequested && (line = Console.ReadLine()) != null && line.Trim() != "quit")
        {
            Console.WriteLine("> " + line);
            shell.Run(line);
        }
    }
}
