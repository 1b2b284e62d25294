using System.IO;
using UnityEngine;
using Xunit;

// the tests share the game's statics, so they run one at a time
[assembly: CollectionBehavior(DisableTestParallelization = true)]

// a board loaded by the example's own code, driven by its commands
public class Play
{
    public readonly StringWriter output = new StringWriter();
    public readonly Session session;

    public Play(int board, int seed = 1)
    {
        session = new Session(output);
        // Seeding before the board loads makes dice and bot choices repeat between runs.
        Random.InitState(seed);
        session.Load(board);
    }

    public string Run(string commands)
    {
        // Only output written by these commands is returned, sliced from the length beforehand.
        int from = output.ToString().Length;
        foreach (string line in commands.Split('\n')) session.Run(line);
        return output.ToString().Substring(from);
    }

    public static T Find<T>(string name) where T : Component
    {
        return GameObject.Find(name).GetComponent<T>();
    }
}
