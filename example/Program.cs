// The start: builds the game's two scenes, loads the main menu and reads taps from standard input
// until it ends or the game quits; the saved values are kept for the next start.
using System;
using UnityEngine;

public static class Program
{
    public static void Main()
    {
        Game.Start();
        Engine.Run(1);
        string line;
        while (!Engine.quit && (line = Console.ReadLine()) != null)
        {
            Game.Command(line);
        }
        PlayerPrefs.Save();
    }
}
