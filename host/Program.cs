using System;
using UnityEngine;

/// <summary>
/// The start: loads the game, prints the screen, then runs one command a line from standard input
/// until quit, the end of input or the game's own quit.
/// </summary>
public static class Program
{
    public static int Main(string[] args)
    {
        Game.Start();
        Console.Write(Game.Show());

        string line;
        while (!EngineHost.QuitRequested && (line = Console.ReadLine()) != null && line.Trim() != "quit")
        {
            Console.Write(Game.Run(line));
        }

        Game.Quit();
        return 0;
    }
}
