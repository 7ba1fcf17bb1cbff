using System;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Starts the game at the menu, as the start does, and plays it a frame (1/30 s) at a time.
// What the stand-in prints (the sounds among it) is kept in Output.
public abstract class Play : IDisposable
{
    protected readonly StringWriter Output = new StringWriter();
    readonly TextWriter console = Console.Out;

    protected Play()
    {
        Console.SetOut(Output);
        Scenes.Start();
        Run(1);
    }

    public void Dispose() => Console.SetOut(console);

    protected static void Run(int frames, params KeyCode[] keys)
    {
        Engine.Keys.UnionWith(keys);
        for (int i = 0; i < frames; i++)
            Engine.Frame(1f / 30f);
        Engine.Keys.Clear();
    }

    protected static void Click(string name)
    {
        UnityEngine.Object.FindObjectsOfType<Button>().Single(b => b.gameObject.name == name).onClick.Invoke();
        Run(1);
    }

    // From the menu into the level, past the intro.
    protected static void StartGame()
    {
        Click("Play");
        Click("Start");
        Run(1);
    }

    protected static GameObject Find(string name) => Engine.Find(name);

    protected static GameObject Tagged(string tag) =>
        UnityEngine.Object.FindObjectsOfType<Transform>().Select(t => t.gameObject).FirstOrDefault(g => g.tag == tag);

    protected static string Shown(string name) => Find(name).GetComponent<Text>().text;

    protected static T Field<T>(object target, string name) =>
        (T)target.GetType().GetField(name, BindingFlags.Instance | BindingFlags.NonPublic).GetValue(target);

    // Puts the player there and runs a frame, so that what lies there touches it.
    protected static void Go(Vector3 at)
    {
        Find("Player").transform.position = at;
        Run(1);
    }

    // Switches to the spells and charges the mana bars for so many frames each.
    protected static void Charge(int left, int down, int right)
    {
        if (Shown("Mode") != "Spells")
        {
            Run(1, KeyCode.Space);
            Run(31);
        }
        Run(left, KeyCode.LeftArrow);
        Run(down, KeyCode.DownArrow);
        Run(right, KeyCode.RightArrow);
    }

    protected string Heard()
    {
        string heard = Output.ToString();
        Output.GetStringBuilder().Clear();
        return heard;
    }
}
