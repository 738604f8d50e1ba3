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
    protected static object Held(string path) => Player.Resolve(path, out _, out _);

    /// <summary>Whether the object that the scene's "Type.field" holds is shown.</summary>
    protected static bool Shown(string path) => Held(path) switch
    {
        Component c => c.gameObject.activeInHierarchy,
        var o => ((GameObject)o).activeInHierarchy,
    };

    /// <summary>The last form the server stand-in received for an action.</summary>
    protected static GameServer.Post Posted(string action) => GameServer.Server.Data.Posts.FindLast(p => p.Path.EndsWith("/" + action));

    /// <summary>The screen point whose ray through the camera lands on the finger plane at (x, z).</summary>
    protected static Vector2 ScreenPoint(Camera camera, float x, float z)
    {
        Vector3 Hit(Vector2 s)
        {
            Physics.Raycast(camera.ScreenPointToRay(s), out RaycastHit hit, Mathf.Infinity, 1 << Scenes.FingerPlaneLayer);
            return hit.point;
        }
        var s = new Vector2(540f, (camera.rect.y + camera.rect.height / 2f) * 1920f);
        for (int i = 0; i < 20; i++)
        {
            Vector3 h = Hit(s), hx = Hit(s + new Vector2(5f, 0f)), hy = Hit(s + new Vector2(0f, 5f));
            float a = (hx.x - h.x) / 5f, b = (hy.x - h.x) / 5f, c = (hx.z - h.z) / 5f, d = (hy.z - h.z) / 5f;
            float ex = x - h.x, ez = z - h.z, det = a * d - b * c;
            if (Mathf.Abs(ex) + Mathf.Abs(ez) < 0.003f || det == 0f) break;
            s += new Vector2((d * ex - b * ez) / det, (-c * ex + a * ez) / det);
        }
        return s;
    }

    public void Dispose()
    {
        EngineHost.Reset();
        server.Dispose();
    }
}
