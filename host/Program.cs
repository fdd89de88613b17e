// The start: plays the Unity player's part. It loads "Menu Scene" and reads commands from standard input.
using System;
using UnityEngine;

static class Program
{
    static void Main()
    {
        // Register fills the scene and prefab tables, so it has to run before "Menu Scene" is
        // loaded by name.
        Scenes.Register();
        Engine.LoadScene("Menu Scene");
        Engine.Frame();
        string line;
        while ((line = Console.ReadLine()) != null)
        {
            // A line that yields no words is skipped; the second word, or an empty string when
            // there is none, is the argument most commands take.
            string[] words = Player.Split(line.Trim());
            if (words.Length == 0) continue;
            string arg = words.Length > 1 ? words[1] : "";
            switch (words[0])
            {
                case "tap": Player.Tap(arg); break;
                case "press": Player.Press(arg, true); break;
                case "release": Player.Press(arg, false); break;
                case "type": Player.Write(arg, words.Length > 2 ? words[2] : ""); break;
                case "touch": Player.Touch(arg, words.Length > 2 ? words[2] : ""); break;
                // Missing coordinates fall back to zero, so "place ball 3" places at (3, 0).
                case "place": Player.Place(arg, Number(words, 2), Number(words, 3)); break;
                case "pause": Engine.ApplicationPause(true); Engine.Frame(); break;
                case "resume": Engine.ApplicationPause(false); Engine.Frame(); break;
                case "wait": Player.Wait(Number(words, 1)); break;
                case "show": Console.Write(Player.Show()); break;
                // Quit returns at once, so ApplicationQuit runs only once; when input simply ends,
                // the call after the loop runs instead.
                case "quit": Engine.ApplicationQuit(); return;
                default: Console.Error.WriteLine("unknown command: " + words[0]); break;
            }
        }
        Engine.ApplicationQuit();
    }

    /// <summary>
    /// The invariant culture makes "2.5" parse the same under every locale; text that is not a
    /// number throws FormatException.
    /// </summary>
    static float Number(string[] words, int index)
    {
        return words.Length > index ? float.Parse(words[index], System.Globalization.CultureInfo.InvariantCulture) : 0f;
    }
}
