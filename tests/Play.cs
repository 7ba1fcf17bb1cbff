using System;
using System.IO;
using System.Linq;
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

    protected string Heard()
    {
        string heard = Output.ToString();
        Output.GetStringBuilder().Clear();
        return heard;
    }
}
