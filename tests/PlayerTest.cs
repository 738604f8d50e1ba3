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

    public void Dispose()
    {
        EngineHost.Reset();
        server.Dispose();
    }
}
