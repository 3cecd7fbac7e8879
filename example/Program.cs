// Host example: does Unity's part for the game's scripts. Usage: dotnet run --project example [SAVEFOLDER], then commands on standard input.
using System;
using UnityEngine;

public static class Program
{
    public static void Main(string[] args)
    {
        Console.OutputEncoding = System.Text.Encoding.UTF8;
        Host.Start(args.Length > 0 ? args[0] : "save");
        string line;
        while (!Engine.QuitRequested && (line = Console.ReadLine()) != null && line.Trim() != "quit")
        {
            if (Console.IsInputRedirected)
                Console.WriteLine("> " + line);
            Host.Execute(line);
        }
    }
}
