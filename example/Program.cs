using System;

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
            scene.Run(line);
            Console.WriteLine(scene.Describe());
        }
    }
}
