using System;
using System.Collections.Generic;

/// <summary>
/// Plays the game's scene: one command a line from standard input, then what the player sees.
/// </summary>
public static class Program
{
    public static void Main()
    {
        var scene = new Scene();
        Console.WriteLine(scene.Describe());
        string line;
        while ((line = Console.ReadLine()) != null && line.Trim() != "quit")
        {
            Console.WriteLine("> " + line);
            try
            {
                scene.Run(line);
            }
            catch (Exception e) when (e is FormatException || e is KeyNotFoundException || e is IndexOutOfRangeException || e is ArgumentOutOfRangeException)
            {
                Console.WriteLine("Unknown command: " + line);
            }
            Console.WriteLine(scene.Describe());
        }
    }
}
