// The host's part: starts the game at scene 0, then plays one command a line from standard input,
// printing the screen after each. It ends at the end of input or when the game quits, sending
// OnApplicationQuit and saving the prefs. The player log goes to standard error.
using System;
using UnityEngine;

public static class Program
{
    public static void Main()
    {
        string seed = Environment.GetEnvironmentVariable("SLOT_SEED");
        UnityEngine.Random.seed = seed != null ? int.Parse(seed) : Environment.TickCount;
        Scenes.Register();
        Engine.Launch();
        Engine.Frame();
        Console.Write(Player.Screen());
        string line;
        while (!Engine.QuitRequested && (line = Console.ReadLine()) != null)
        {
            if (line.Trim().Length == 0 || line.TrimStart().StartsWith("#")) continue;
            Console.WriteLine("> " + line.Trim());
            string complaint = Player.Do(line);
            if (complaint != null) Console.WriteLine(complaint);
            Console.Write(Player.Screen());
        }
        Engine.Quit();
    }
}
