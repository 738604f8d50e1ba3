using System.Reflection;
using UnityEngine;
using UnityEngine.SceneManagement;

[assembly: Xunit.CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Each test: its own PlayerPrefs folder, the server stand-in on the address Url.json names,
/// and a fresh world booted by the player as a person would start the game.
/// </summary>
public abstract class PlayerTest : IDisposable
{
    protected readonly IDisposable server = GameServer.Server.Start("http://127.0.0.1:5080");

    protected PlayerTest()
    {
        Environment.SetEnvironmentVariable("PLAYERPREFS_DIR", Directory.CreateTempSubdirectory("prefs").FullName);
        Player.Boot();
    }

    /// <summary>Runs player commands; returns what they printed.</summary>
    protected static string Run(params string[] commands) => string.Concat(commands.Select(Player.Command));

    protected static string Scene => SceneManager.GetActiveScene().name;

    /// <summary>Quits the game as the player's quit does (saving PlayerPrefs) and starts it again.</summary>
    protected static void Restart()
    {
        EngineHost.ApplicationQuit();
        Player.Boot();
    }

    /// <summary>What the scene's serialized "Type.field" holds.</summary>
    protected static object Held(string path)
    {
        string[] parts = path.Split('.');
        Component owner = Player.Find(parts[0]);
        FieldInfo field = null;
        for (Type type = owner.GetType(); field == null; type = type.BaseType)
            field = type.GetField(parts[1], BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
        return field.GetValue(owner);
    }

    /// <summary>Whether the object that the scene's "Type.field" holds is shown.</summary>
    protected static bool Shown(string path) => Held(path) switch
    {
        Component c => c.gameObject.activeInHierarchy,
        var o => ((GameObject)o).activeInHierarchy,
    };

    public void Dispose()
    {
        EngineHost.Reset();
        server.Dispose();
    }
}
