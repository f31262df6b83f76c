using System;
using System.Globalization;
using System.Text;
using UnityEngine;

/// <summary>Starts the game and reads the host's commands from standard input, one a line.</summary>
public static class Program
{
    public static void Main()
    {
        Console.OutputEncoding = Encoding.UTF8;
        CultureInfo.CurrentCulture = CultureInfo.InvariantCulture;
        var host = new Host();
        host.Boot();
        for (string line; !Engine.quit && (line = Console.ReadLine()) != null;)
        {
            string output = host.Run(line);
            if (output != null) Console.WriteLine(output);
        }
    }
}
