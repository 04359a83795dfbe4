// Starts the game in the example host and reads commands from standard input, one a line.
using System;

public static class Program
{
    public static void Main()
    {
        var host = new Host(Console.Out);
        string line;
        while ((line = Console.ReadLine()) != null)
        {
            Console.WriteLine("> " + line);
            host.Run(line);
        }
    }
}
