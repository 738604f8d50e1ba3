// Stand-in for UnityEngine.Time, Application, SystemInfo, Screen and Debug (60 frames a second of game time).
using System;

namespace UnityEngine
{
    /// <summary>
    /// Time values are fields advanced elsewhere in the engine stub, not read from a clock, and one
    /// frame of unscaled time lasts FrameTime (1/60 s).
    /// </summary>
    public static class Time
    {
        internal const float FrameTime = 1f / 60f;
        internal static double timeD, unscaledTimeD, fixedTimeD, levelStartD;
        internal static float delta, scale = 1f;
        internal static int frames;
        internal static bool inFixedStep;

        public static float deltaTime => inFixedStep ? fixedDeltaTime : delta;
        public static float unscaledDeltaTime => frames == 0 ? 0f : FrameTime;
        public static float time => inFixedStep ? (float)fixedTimeD : (float)timeD;
        public static float unscaledTime => (float)unscaledTimeD;
        /// <summary>
        /// Unlike Unity, which reports real elapsed seconds, this returns the simulated unscaled
        /// time, so it does not move within a frame.
        /// </summary>
        public static float realtimeSinceStartup => (float)unscaledTimeD;
        public static float timeSinceLevelLoad => (float)(timeD - levelStartD);
        public static float fixedTime => (float)fixedTimeD;
        public static float fixedDeltaTime { get; set; } = 0.02f;
        public static int frameCount => frames;
        public static float timeScale
        {
            get => scale;
            set => scale = value < 0f ? 0f : value;
        }

        internal static void Reset()
        {
            timeD = unscaledTimeD = fixedTimeD = levelStartD = 0;
            delta = 0f;
            scale = 1f;
            frames = 0;
            inFixedStep = false;
            fixedDeltaTime = 0.02f;
        }
    }

    public enum SystemLanguage
    {
        Afrikaans, Arabic, Basque, Belarusian, Bulgarian, Catalan, Chinese, Czech, Danish, Dutch, English, Estonian,
        Faroese, Finnish, French, German, Greek, Hebrew, Hungarian, Icelandic, Indonesian, Italian, Japanese, Korean,
        Latvian, Lithuanian, Norwegian, Polish, Portuguese, Romanian, Russian, SerboCroatian, Slovak, Slovenian,
        Spanish, Swedish, Thai, Turkish, Ukrainian, Vietnamese, ChineseSimplified, ChineseTraditional, Unknown
    }

    public enum RuntimePlatform { OSXEditor, OSXPlayer, WindowsPlayer, WindowsEditor, IPhonePlayer, Android, LinuxPlayer, LinuxEditor }

    public static class Application
    {
        public static int targetFrameRate { get; set; } = -1;
        public static string version => "1.0.0";
        public static bool isPlaying => true;
        public static bool isEditor => false;
        /// <summary>
        /// Fixed values: the stub always reports an Android player, version 1.0.0 and a 1080×1920
        /// screen at 420 dpi, whatever machine runs it.
        /// </summary>
        public static RuntimePlatform platform => RuntimePlatform.Android;
        public static string loadedLevelName => SceneManagement.SceneManager.GetActiveScene().name;
        public static string persistentDataPath => PlayerPrefs.Folder;
        public static SystemLanguage systemLanguage =>
            Enum.TryParse(Environment.GetEnvironmentVariable("UNITY_SYSTEM_LANGUAGE"), true, out SystemLanguage l) ? l : SystemLanguage.English;

        public static void OpenURL(string url) => Console.WriteLine("OpenURL " + url);
        public static void Quit() => EngineHost.QuitRequested = true;
    }

    public static class SystemInfo
    {
        public static string deviceModel => "StandIn Phone";
    }

    public static class SleepTimeout
    {
        public const int NeverSleep = -1;
        public const int SystemSetting = -2;
    }

    public static class Screen
    {
        public static int width => 1080;
        public static int height => 1920;
        public static float dpi => 420f;
        public static int sleepTimeout { get; set; } = SleepTimeout.SystemSetting;
    }

    public static class Debug
    {
        public static void Log(object message) => Console.WriteLine(message);
        public static void Log(object message, Object context) => Console.WriteLine(message);
        public static void LogWarning(object message) => Console.WriteLine("Warning: " + message);
        public static void LogWarning(object message, Object context) => LogWarning(message);
        public static void LogError(object message) => Console.WriteLine("Error: " + message);
        public static void LogError(object message, Object context) => LogError(message);
        public static void LogException(Exception exception) => Console.WriteLine("Exception: " + exception);
        public static void LogException(Exception exception, Object context) => LogException(exception);
        public static void LogFormat(string format, params object[] args) => Console.WriteLine(format, args);
        public static void Assert(bool condition) { if (!condition) LogError("Assertion failed"); }
        public static void Assert(bool condition, object message) { if (!condition) LogError("Assertion failed: " + message); }
        public static void DrawLine(Vector3 start, Vector3 end) { }
        public static void DrawLine(Vector3 start, Vector3 end, Color color, float duration = 0f) { }
        public static void DrawRay(Vector3 start, Vector3 dir) { }
        public static void DrawRay(Vector3 start, Vector3 dir, Color color, float duration = 0f) { }
    }
}
