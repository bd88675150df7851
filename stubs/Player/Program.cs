// The start of the Unity player stand-in: `Player.exe [--data DIR]` reads the user's acts from
// standard input, one a line, until quit (see README.md for the commands).
using System;

static class Program
{
    static int Main(string[] args)
    {
        string data = "save";
        for (int i = 0; i + 1 < args.Length; i++)
            if (args[i] == "--data") data = args[i + 1];
        Host host = new Host(data, Console.Out);
        string line;
        while (!host.Quit && (line = Console.ReadLine()) != null)
        {
            if (Console.IsInputRedirected) Console.WriteLine("$ " + line);
            host.Run(line);
        }
        return 0;
    }
}
