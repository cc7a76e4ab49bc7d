// The start: does the Unity host's part (scenes, prefabs, the frame loop, touches) and reads the player's commands.
using System;
using UnityEngine;

public static class Program
{
    public static void Main()
    {
        Scenes.Register();
        Host.LoadScene(Levels.Menu.ToString());
        string line;
        while ((line = Console.ReadLine()) != null)
        {
            if (!Commands.Run(line, Console.Out)) return;
        }
        Commands.Run("quit", Console.Out);
    }
}
