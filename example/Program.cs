// The example host: starts the game and reads one command a line from standard input.
using System;
using System.IO;

public static class Program
{
    public static int Main(string[] args)
    {
        // The save defaults to a file named .game.prefs in the user's home folder; --prefs
        // replaces it.
        string prefs = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.UserProfile), ".game.prefs");
        string server = null, language = null;
        bool development = false;
        for (int i = 0; i < args.Length; i++)
        {
            // Each option that takes a value consumes the next argument by advancing i; any
            // unrecognised argument prints the usage and ends the program with exit code 2.
            switch (args[i])
            {
                case "--prefs": prefs = args[++i]; break;
                case "--server": server = args[++i]; break;
                case "--language": language = args[++i]; break;
                case "--development": development = true; break;
                default:
                    Console.Error.WriteLine("usage: example [--prefs FILE] [--server URL] [--language Russian|English] [--development]");
                    return 2;
            }
        }
        var host = new Host(prefs, server, language, development);
        string line;
        // Reading stops when the game has quit or when standard input ends.
        while (!host.Quit && (line = Console.ReadLine()) != null)
        {
            try
            {
                Console.Write(host.Run(line));
            }
            catch (Exception e) when (e is FormatException || e is ArgumentNullException)
            {
                // A bad number for tap or wait arrives here as a FormatException, and wait with no
                // seconds as an ArgumentNullException from double.Parse; the loop then goes on to
                // the next line.
                Console.WriteLine("usage: tap [N] | wait S | click NAME | type NAME TEXT | key escape | pause | resume | show [TEXT] | quit");
            }
        }
        // At the end of input this runs the quit path, so the save is written. If the game has
        // already quit, Run returns at once and does nothing.
        host.Run("quit");
        return 0;
    }
}
