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

    public static string Start(string level)
    {
        SceneManager.LoadScene("Menu");
        return Run(level == "Level-1" ? "click StartButton StartGame" : "click StartButton StartLevel2");
    }

    /// <summary>Runs the commands and returns all that the game printed meanwhile.</summary>
    public static string Run(params string[] commands)
    {
        return Output(() =>
        {
            foreach (string command in commands)
            {
                game.Run(command);
            }
        });
    }

    /// <summary>Returns all that the game printed while the action ran.</summary>
    public static string Output(Action action)
    {
        StringWriter output = new StringWriter();
        TextWriter console = Console.Out;
        Console.SetOut(output);
        try
        {
            action();
        }
        finally
        {
            Console.SetOut(console);
        }
        // A script's exception is logged as the engine would; in a test it is a failure.
        Assert.DoesNotContain("Error: ", output.ToString());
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
