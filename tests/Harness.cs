using System;
using System.IO;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Runs the scene of example/ with the game's arguments, as the start does, and carries out the
/// typed commands; Run returns what they printed.
/// </summary>
public sealed class Harness : IDisposable
{
    readonly StringWriter output = new StringWriter();

    public Harness(string args = "game:tester:secret:1")
    {
        GlobalStaticData.arguments = args.Split(':');
        UnityEngine.Random.InitState(1);
        UnityEngine.PlayerPrefs.DeleteAll();
        Stubs.Runner.Out = output;
        Stubs.Runner.Load(Path.Combine(AppContext.BaseDirectory, "scene.json"));
    }

    public string Output => output.ToString();

    public bool HasQuit => Stubs.Runner.HasQuit;

    public string Run(params string[] commands)
    {
        int start = output.GetStringBuilder().Length;
        foreach (string command in commands)
            Stubs.Runner.Command(command);
        return output.ToString().Substring(start);
    }

    /// <summary>How often the part stands in the text.</summary>
    public static int Count(string text, string part) => text.Split(part).Length - 1;

    /// <summary>The line of the object named so in a show listing contains the fragment.</summary>
    public static void Shows(string output, string name, string fragment)
    {
        Assert.Contains(output.Split('\n'), l => l.TrimStart().StartsWith(name + " @") && l.Contains(fragment));
    }

    public void Dispose()
    {
        Stubs.Runner.Out = Console.Out;
    }
}
