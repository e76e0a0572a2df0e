// Starts the game's host and reads one command a line from standard input (see README).
using System;
using UnityEngine;

public static class ExampleMain
{
    public static void Main(string[] args)
    {
        Host.Start();
        Host.RunFor(10);
        Console.WriteLine("ready: click NAME, type NAME TEXT, wait SECONDS, show, quit");
        string line;
        while ((line = Console.ReadLine()) != null)
        {
            string output = Host.Run(line);
            if (output.Length > 0) Console.WriteLine(output);
            if (line.Trim() == "quit") break;
        }
    }
}
