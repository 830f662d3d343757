using System;
using System.Globalization;
using UnityEngine;

/// <summary>
/// Unity's part: builds the scene named (MainMenu when none), then reads commands on standard
/// input, one a line: wait S, click X Y, look, gui N VALUE.
/// </summary>
public static class Program
{
    public static void Main(string[] args)
    {
        Scenes.Register();
        Engine.LoadLevel(args.Length > 0 ? args[0] : "MainMenu");
        string line;
        while ((line = Console.ReadLine()) != null)
            Run(line);
    }

    public static void Run(string line)
    {
        string[] words = line.Split(new[] { ' ', '\t' }, StringSplitOptions.RemoveEmptyEntries);
        if (words.Length == 0)
            return;
        try
        {
            if (words[0] == "wait" && words.Length == 2)
                Engine.Wait(Number(words[1]));
            else if (words[0] == "click" && words.Length == 3)
                Engine.Click(Number(words[1]), Number(words[2]));
            else if (words[0] == "look" && words.Length == 1)
                Console.Write(Engine.Look());
            else if (words[0] == "gui" && words.Length == 3)
            {
                Engine.SetGui((int)Number(words[1]), words[2]);
                Engine.Frame();
            }
            else
                Console.Error.WriteLine("error: unknown command: " + line);
        }
        catch (FormatException)
        {
            Console.Error.WriteLine("error: not a number in: " + line);
        }
    }

    static float Number(string word)
    {
        return float.Parse(word, CultureInfo.InvariantCulture);
    }
}
