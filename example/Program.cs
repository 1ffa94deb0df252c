using System;

/// <summary>Starts the game and plays it from the commands typed on standard input, one a line.</summary>
public static class Program
{
    public static void Main()
    {
        var host = new Host(Scene.Build(), Console.Out);
        Console.WriteLine(Host.Help);
        string line;
        while ((line = Console.ReadLine()) != null)
            host.Execute(line);
    }
}
