// Stand-in for UnityEngine.SceneManagement: scenes come from EngineHost.BuildList and load at the end of a frame.
using System;
using System.Linq;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
    public class SceneDefinition
    {
        public readonly string name;
        public readonly Action build;
        public SceneDefinition(string name, Action build) { this.name = name; this.build = build; }
    }
}

namespace UnityEngine.SceneManagement
{
    public enum LoadSceneMode { Single, Additive }

    public struct Scene
    {
        readonly string sceneName;
        readonly int index;
        internal Scene(string name, int index) { sceneName = name; this.index = index; }

        public string name => sceneName;
        public int buildIndex => sceneName == null ? -1 : index;
        public bool isLoaded => IsValid() && this == SceneManager.active;
        public bool IsValid() => sceneName != null;
        public GameObject[] GetRootGameObjects() => isLoaded ? GameObject.Roots().Where(g => !g.keep).ToArray() : new GameObject[0];

        public static bool operator ==(Scene a, Scene b) => a.sceneName == b.sceneName && a.index == b.index;
        public static bool operator !=(Scene a, Scene b) => !(a == b);
        public override bool Equals(object o) => o is Scene s && s == this;
        public override int GetHashCode() => index;
    }

    internal sealed class SceneLoad : AsyncOperation
    {
        internal int index;
        internal SceneLoad() : base(true) { progressValue = 0.9f; }
    }

    public static class SceneManager
    {
        internal static Scene active;

        public static event Action<Scene, LoadSceneMode> sceneLoaded;
        public static event Action<Scene> sceneUnloaded;
        public static event Action<Scene, Scene> activeSceneChanged;

        public static int sceneCountInBuildSettings => EngineHost.BuildList.Count;
        public static Scene GetActiveScene() => active;
        public static Scene GetSceneByName(string name) => active.name == name ? active : default;

        /// <summary>
        /// The mode argument is ignored by all four loaders: every load replaces the scene as
        /// Single, and sceneLoaded always reports Single, while Unity's Additive mode keeps the
        /// open scenes and adds the new one.
        /// </summary>
        public static void LoadScene(string sceneName, LoadSceneMode mode = LoadSceneMode.Single) => Queue(IndexOf(sceneName));
        public static void LoadScene(int sceneBuildIndex, LoadSceneMode mode = LoadSceneMode.Single) => Queue(sceneBuildIndex);
        public static AsyncOperation LoadSceneAsync(string sceneName, LoadSceneMode mode = LoadSceneMode.Single) => Queue(IndexOf(sceneName));
        public static AsyncOperation LoadSceneAsync(int sceneBuildIndex, LoadSceneMode mode = LoadSceneMode.Single) => Queue(sceneBuildIndex);

        static int IndexOf(string name) => EngineHost.BuildList.FindIndex(d => d.name == name);

        static AsyncOperation Queue(int index)
        {
            if (index < 0 || index >= EngineHost.BuildList.Count)
            {
                Debug.LogError($"Scene with build index {index} couldn't be loaded because it has not been added to the build settings");
                return null;
            }
            var op = new SceneLoad { index = index };
            EngineHost.pendingLoads.Add(op);
            return op;
        }

        internal static void Load(int index)
        {
            var old = active;
            foreach (var go in GameObject.Roots().Where(g => !g.keep).ToArray()) EngineHost.DestroyNow(go);
            if (old.IsValid()) sceneUnloaded?.Invoke(old);
            active = new Scene(EngineHost.BuildList[index].name, index);
            activeSceneChanged?.Invoke(old, active);
            Time.levelStartD = Time.timeD;
            long first = EngineHost.serialCounter + 1;
            EngineHost.defer++;
            try { EngineHost.BuildList[index].build(); }
            finally { EngineHost.defer--; }
            var built = EngineHost.objects.Where(g => g.serial >= first && !g.template).ToList();
            EngineHost.defer++;
            try { Serial.FillAll(built, built.SelectMany(g => g.components).ToList()); }
            finally { EngineHost.defer--; }
            foreach (var go in EngineHost.objects.Where(g => g.serial >= first).ToArray()) EngineHost.SyncObject(go);
            sceneLoaded?.Invoke(active, LoadSceneMode.Single);
            EngineHost.BroadcastAll("OnLevelWasLoaded", index);
        }

        internal static void Reset()
        {
            active = default;
            sceneLoaded = null;
            sceneUnloaded = null;
            activeSceneChanged = null;
        }
    }
}
