// The start of Fruit Run outside Unity: loads the start screen, runs frames and plays the typed commands.
using System;
using System.Linq;
using UnityEngine;

Scenes.Open();
string line;
// Reading ends at end of input or as soon as Host.quit turns true, so a quit stops the commands
// that follow.
while (!Host.quit && (line = Console.ReadLine()) != null)
{
    Console.WriteLine("> " + line);
    // RemoveEmptyEntries lets extra spaces pass, while a blank line gives no words, so
    // FirstOrDefault yields null and the line is reported as unknown.
    string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
    try
    {
        switch (words.FirstOrDefault())
        {
            case "wait":
                Host.Run(float.Parse(words[1]));
                break;
            case "key":
                // The key name must match a KeyCode member exactly, for example "key Z"; any other
                // name throws ArgumentException.
                Input.Press(Enum.Parse<KeyCode>(words[1]));
                Host.Frame();
                break;
            case "touch":
                Input.Touch(float.Parse(words[1]), float.Parse(words[2]));
                Host.Frame();
                break;
            case "click":
                Scenes.Click(words[1]);
                break;
            case "show":
                Scenes.Show();
                break;
            default:
                Console.WriteLine("unknown command: " + line);
                break;
        }
    }
    catch (Exception e) when (e is FormatException || e is IndexOutOfRangeException || e is ArgumentException)
    {
        // A missing argument or an unparsable number also lands here, and the loop goes on with
        // the next line.
        Console.WriteLine("bad command: " + line);
    }
}
