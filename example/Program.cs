// Starts the game's host, runs it until the main screen is up and reads one command a line from
// standard input (see README); quit ends the process as a phone ends the app.
using System;

public static class ExampleMain
{
    public static int Main(string[] args)
    {
        Host.Start();
        if (!Host.Boot())
        {
            Console.WriteLine("the main screen did not open");
            return 1;
        }
        Console.WriteLine("ready: click NAME, type NAME TEXT, wait SECONDS, pause SECONDS, show, quit");
        string line;
        while ((line = Console.ReadLine()) != null)
        {
            string output = Host.Run(line);
            if (output.Length > 0) Console.WriteLine(output);
            if (line.Trim() == "quit") break;
        }
        return 0;
    }
}
