using System;
using System.IO;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

// The engine stand-in is static, so the tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

static class Play
{
    /// <summary>Loads Level1 afresh with the chosen hero and runs its first two frames.</summary>
    public static Level1 Level1(string bus = "bus1")
    {
        Engine.Reset();
        PlayerPrefs.SetString("selectedbus", bus);
        global::Level1.Register();
        SceneManager.LoadScene("Level1");
        Engine.Step(2);
        return global::Level1.Current;
    }

    /// <summary>What is logged while the action runs.</summary>
    public static string Logged(Action action)
    {
        TextWriter console = Console.Out;
        var log = new StringWriter();
        Console.SetOut(log);
        try { action(); }
        finally { Console.SetOut(console); }
        return log.ToString();
    }

    public static bool InState(this Animator animator, string state) => animator.GetCurrentAnimatorStateInfo(0).IsName(state);
}
