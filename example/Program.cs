// The start: does the engine's part and no more. Loads the scene, then runs each command typed
// on standard input (see README.md). The arguments are the game's own: game:id:password:roomtype.
using System;
using System.IO;

class Program
{
    static void Main()
    {
        Stubs.Runner.Load(Path.Combine(AppContext.BaseDirectory, "scene.json"));
        string line;
        while (!Stubs.Runner.HasQuit && (line = Console.ReadLine()) != null)
            Stubs.Runner.Command(line);
    }
}
