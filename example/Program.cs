/*
 * Runs the game without a player: it starts GameHost with a save folder beside the executable,
 * English and an optional start level, then reads one command per line from standard input until
 * input ends or a quit is requested.
 */
using System;
using System.IO;
using UnityEngine;

/// <summary>The host's part: starts the game as the Unity player would and reads commands from standard input.</summary>
public static class Program
{
    public static int Main(string[] args)
    {
        string save = Path.Combine(AppContext.BaseDirectory, "save");
        // Only the exact pair "--level N" sets a start level; any other arguments give 0, and a
        // non-numeric N makes int.Parse throw.
        int level = args.Length == 2 && args[0] == "--level" ? int.Parse(args[1]) : 0;
        GameHost.Start(save, Console.Out, SystemLanguage.English, level);
        string line;
        while (!Host.QuitRequested && (line = Console.ReadLine()) != null)
        {
            // Splitting into at most two parts keeps spaces inside the argument; "tap Play Button"
            // gives the command "tap" and the argument "Play Button".
            string[] parts = line.Trim().Split(new[] { ' ' }, 2);
            string arg = parts.Length > 1 ? parts[1].Trim() : "";
            switch (parts[0])
            {
                case "":
                    break;
                case "show":
                    Console.Write(GameHost.Show());
                    break;
                case "tap":
                    Console.WriteLine(GameHost.Tap(arg) ? "tapped " + arg : "no active button named " + arg);
                    break;
                case "wait":
                    float seconds;
                    // The invariant culture makes "0.5" parse the same whatever the system locale.
                    if (float.TryParse(arg, System.Globalization.NumberStyles.Float, System.Globalization.CultureInfo.InvariantCulture, out seconds))
                    {
                        GameHost.Wait(seconds);
                    }
                    else
                    {
                        Console.WriteLine("wait SECONDS");
                    }
                    break;
                case "back":
                    GameHost.Back();
                    break;
                case "quit":
                    Host.Quit();
                    break;
                default:
                    Console.WriteLine("commands: show, tap NAME, wait SECONDS, back, quit");
                    break;
            }
        }
        // Reached also when input ends, so closing standard input shuts the host down as quit
        // does.
        Host.Quit();
        return 0;
    }
}
