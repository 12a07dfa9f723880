// The start: does the Unity player's part and no more. It makes the scene's game object with
// Launch, steps the engine's frames eight times faster than real time, and between frames reads
// typed lines:
//   click PATH | type PATH TEXT | key escape | tap X Y | show | wait SECONDS | quit
// (`tap X Y` touches a fight's ground at the point (X, 0, Y): pressed one frame, then released).
// `show` prints the open windows' visible labels, buttons and inputs by path, then an empty line.
using System;
using System.Threading;
using UnityEngine;

public static class Program
{
    const float settleSeconds = 0.5f;
    // Game time runs this many times faster than real time; each frame still waits its share.
    const float speed = 8f;

    public static int Main(string[] args)
    {
        new GameObject("Launch").AddComponent<Launch>();
        Run(settleSeconds);
        string line;
        while (!PlayerLoop.quitRequested && (line = Console.ReadLine()) != null)
        {
            string[] words = line.Trim().Split(' ', 3, StringSplitOptions.RemoveEmptyEntries);
            if (words.Length == 0)
                continue;
            switch (words[0])
            {
                case "click":
                    if (words.Length < 2 || !UIScreen.Click(line.Trim().Substring(6)))
                        Console.WriteLine("no such object");
                    break;
                case "type":
                    if (!TypeInto(line.Trim().Substring(4).Trim()))
                        Console.WriteLine("no input there");
                    break;
                case "key":
                    if (words.Length == 2 && words[1] == "escape")
                    {
                        Input.SetKey(KeyCode.Escape, true);
                        PlayerLoop.Step();
                        Input.SetKey(KeyCode.Escape, false);
                    }
                    break;
                case "tap":
                    if (words.Length == 3 && float.TryParse(words[1], System.Globalization.NumberStyles.Float, System.Globalization.CultureInfo.InvariantCulture, out float x)
                        && float.TryParse(words[2], System.Globalization.NumberStyles.Float, System.Globalization.CultureInfo.InvariantCulture, out float y))
                    {
                        Input.mousePosition = new Vector3(x, 0, y);
                        Input.SetKey(KeyCode.Mouse0, true);
                        PlayerLoop.Step();
                        Input.SetKey(KeyCode.Mouse0, false);
                    }
                    break;
                case "show":
                    foreach (string entry in UIScreen.Describe())
                        Console.WriteLine(entry);
                    Console.WriteLine();
                    break;
                case "wait":
                    if (words.Length == 2 && float.TryParse(words[1], System.Globalization.NumberStyles.Float, System.Globalization.CultureInfo.InvariantCulture, out float seconds))
                        Run(seconds);
                    break;
                case "quit":
                    Application.Quit();
                    break;
                default:
                    Console.WriteLine("commands: click PATH, type PATH TEXT, key escape, tap X Y, show, wait SECONDS, quit");
                    break;
            }
            Run(settleSeconds);
        }
        Application.Quit();
        return 0;
    }

    /// <summary>"PATH TEXT", where the path may hold spaces ("UI Root/…"): the longest path that names
    /// an object takes the rest as the text.</summary>
    static bool TypeInto(string pathAndText)
    {
        for (int i = pathAndText.LastIndexOf(' '); i > 0; i = pathAndText.LastIndexOf(' ', i - 1))
        {
            if (UIScreen.Find(pathAndText.Substring(0, i)) != null)
                return UIScreen.Type(pathAndText.Substring(0, i), pathAndText.Substring(i + 1));
        }
        return false;
    }

    /// <summary>Steps frames for that much game time, each frame waiting an eighth of its time step in
    /// real time, so replies from the servers (a few milliseconds away) arrive between frames as they
    /// would on a device.</summary>
    static void Run(float seconds)
    {
        for (float t = 0; t < seconds && !PlayerLoop.quitRequested; t += PlayerLoop.timeStep)
        {
            PlayerLoop.Step();
            Thread.Sleep(TimeSpan.FromSeconds(PlayerLoop.timeStep / speed));
        }
    }
}
