// Stand-in for the Unity player: the host example. It starts the game, then reads one command a line
// on standard input (click, press, hold, release, drag, scroll, type, show, wait, quit), standing in for the touch screen and the display.
using System;
using System.Globalization;

namespace UnityPlayer
{
    static class Program
    {
        static int Main()
        {
            using (Player player = new Player())
            {
                player.Start();
                Console.WriteLine("ready");
                string line;
                while ((line = Console.ReadLine()) != null)
                {
                    line = line.Trim();
                    if (line.Length == 0)
                    {
                        continue;
                    }
                    string[] words = line.Split(new[] { ' ' }, 3, StringSplitOptions.RemoveEmptyEntries);
                    string argument = words.Length > 1 ? words[1] : null;
                    try
                    {
                        switch (words[0])
                        {
                            case "click":
                                player.Click(argument);
                                break;
                            case "press":
                                player.Press(argument, words.Length > 2 ? float.Parse(words[2], CultureInfo.InvariantCulture) : 1f);
                                break;
                            case "hold":
                                player.Hold(argument, words.Length > 2 ? float.Parse(words[2], CultureInfo.InvariantCulture) : 1f);
                                break;
                            case "release":
                                player.Release();
                                break;
                            case "drag":
                                player.Drag(argument, words[2]);
                                break;
                            case "scroll":
                                player.Scroll(argument, float.Parse(words[2], CultureInfo.InvariantCulture));
                                break;
                            case "type":
                                player.Type(argument, words.Length > 2 ? words[2] : string.Empty);
                                break;
                            case "show":
                                Console.Write(player.Show(argument));
                                break;
                            case "wait":
                                player.Wait(float.Parse(argument, CultureInfo.InvariantCulture));
                                break;
                            case "quit":
                                return 0;
                            default:
                                Console.WriteLine("commands: click <path> | press <path> [seconds] | hold <path> [seconds] | release | drag <path> <path> | scroll <path> <0..1> | type <path> <text> | show [path] | wait <seconds> | quit");
                                continue;
                        }
                        Console.WriteLine("ok");
                    }
                    catch (Exception e)
                    {
                        Console.WriteLine("error: " + e.Message);
                    }
                }
            }
            return 0;
        }
    }
}
