using UnityEngine;

namespace JALNEDOR.Json
{
    /// <summary>
    /// Hidden object kept across scenes that runs the requests' coroutines on the main thread.
    /// </summary>
    public class JsonRunner : MonoBehaviour
    {
        static JsonRunner instance;

        public static JsonRunner Instance
        {
            get
            {
                if (instance == null)
                {
                    var runnerObject = new GameObject("JsonRunner");
                    DontDestroyOnLoad(runnerObject);
                    instance = runnerObject.AddComponent<JsonRunner>();
                }
                return instance;
            }
        }
    }
}
