// Stand-in for the Unity player (the host program): starts the engine, creates GameFacade as the first scene would hold
// it, then reads a command a line from standard input: wait S, click NAME, key KEY, send OBJECT METHOD [ARG], show,
// prefs, quit. End of input or Application.Quit ends it.
using System;
using System.Globalization;
using UnityEngine;

static class Program
{
    static void Main()
    {
        Console.OutputEncoding = System.Text.Encoding.UTF8;
        new GameObject("GameFacade").AddComponent<GameFacade>();
        Engine.Frame();
        string line;
        while (!Engine.QuitRequested && (line = Console.ReadLine()) != null)
        {
            string[] p = line.Trim().Split(new[] { ' ' }, 4, StringSplitOptions.RemoveEmptyEntries);
            if (p.Length == 0) continue;
            Console.WriteLine("> " + line.Trim());
            switch (p[0])
            {
                case "wait":
                    Engine.Run(float.Parse(p[1], CultureInfo.InvariantCulture));
                    break;
                case "click":
                    string name = line.Trim().Substring(6).Trim();
                    if (!Engine.Click(name)) Console.WriteLine("nothing to click: " + name);
                    break;
                case "key":
                    Engine.PressKey((KeyCode)Enum.Parse(typeof(KeyCode), p[1], true));
                    Engine.Frame();
                    break;
                case "send":
                    if (p.Length < 3) Console.WriteLine("send OBJECT METHOD [ARG]");
                    else if (p[2] == "IsPayOkCallBack") Console.WriteLine("refused: only the billing SDK answers a payment");
                    else if (!Engine.Send(p[1], p[2], p.Length > 3 ? p[3] : null)) Console.WriteLine("no object " + p[1]);
                    break;
                case "show":
                    Console.Write(Engine.Show());
                    break;
                case "prefs":
                    Console.WriteLine(PlayerPrefs.Dump());
                    break;
                case "quit":
                    return;
                default:
                    Console.WriteLine("commands: wait S, click NAME, key KEY, send OBJECT METHOD [ARG], show, prefs, quit");
                    break;
            }
        }
    }
}
