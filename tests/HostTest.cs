using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Starts the host as its command line would, in a save folder of the test's own, and reads what it prints.
/// </summary>
public abstract class HostTest : IDisposable
{
    readonly TextWriter console = Console.Out;
    protected readonly StringWriter Output = new StringWriter();
    protected readonly string Data = Directory.CreateTempSubdirectory("match3-test").FullName;

    protected HostTest()
    {
        Console.SetOut(Output);
        Dialogs.Modals.Clear();
        LoadingScreen.NeedBackTo = string.Empty;
        SpriteFadeInOut.SpriteListFadeInOut.Clear();
        Application.isEditor = false;
        SystemInfo.operatingSystem = "Linux";
    }

    protected void Start(params string[] args)
    {
        Game.Start(args.Concat(new[] { "--data", Data }).ToArray());
    }

    protected void Run(params string[] commands)
    {
        foreach (var c in commands) Game.Command(c);
    }

    protected void Wait(float seconds)
    {
        Game.Command(FormattableString.Invariant($"wait {seconds}"));
    }

    /// <summary>Ends the run as the host does at the end of its input.</summary>
    protected void Quit()
    {
        Engine.Quit();
    }

    protected string Printed()
    {
        var text = Output.ToString();
        Output.GetStringBuilder().Clear();
        return text;
    }

    protected static T Find<T>(string name) where T : Component
    {
        return GameObject.Find(name).GetComponent<T>();
    }

    public void Dispose()
    {
        Console.SetOut(console);
        Engine.Reset();
    }
}
