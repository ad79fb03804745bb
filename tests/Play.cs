/*
 * Runs the example's game for the tests: one game for the whole run, since the engine's state is
 * global, so the tests run one at a time. Each test starts its level through the menu's buttons.
 */
using System;
using System.IO;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public static class Play
{
    static readonly Game game = new Game(false);

    public static void Start(string level)
    {
        SceneManager.LoadScene("Menu");
        Run(level == "Level-1" ? "click StartButton StartGame" : "click StartButton StartLevel2");
    }

    /// <summary>Runs the commands and returns all that the game printed meanwhile.</summary>
    public static string Run(params string[] commands)
    {
        StringWriter output = new StringWriter();
        TextWriter console = Console.Out;
        Console.SetOut(output);
        try
        {
            foreach (string command in commands)
            {
                game.Run(command);
            }
        }
        finally
        {
            Console.SetOut(console);
        }
        return output.ToString();
    }

    public static T Get<T>(string name)
    {
        return game.Scenes.Get<T>(name);
    }

    public static GameObject Object(string name)
    {
        return game.Scenes.Objects[name];
    }
}
