// Stand-in for UnityEngine.PlayerPrefs (a JSON file), Resources (JSON assets and prefabs) and JsonUtility (over Newtonsoft.Json).
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using Newtonsoft.Json.Serialization;

namespace UnityEngine
{
    /// <summary>
    /// Preferences live in one in-memory dictionary, read lazily from playerprefs.json in the
    /// folder named by PLAYERPREFS_DIR (or ./prefs), where Unity uses the platform's own store.
    /// Set, delete and DeleteAll change only memory until Save rewrites the whole file, and Drop
    /// makes the next access read the file again.
    /// </summary>
    public static class PlayerPrefs
    {
        static Dictionary<string, JToken> data;

        internal static string Folder => Path.GetFullPath(Environment.GetEnvironmentVariable("PLAYERPREFS_DIR") is string d && d != "" ? d : "prefs");
        static string FilePath => Path.Combine(Folder, "playerprefs.json");
        static Dictionary<string, JToken> Data => data ??= File.Exists(FilePath)
            ? JObject.Parse(File.ReadAllText(FilePath)).Properties().ToDictionary(p => p.Name, p => p.Value)
            : new Dictionary<string, JToken>();

        public static void SetInt(string key, int value) => Data[key] = new JValue(value);
        public static void SetFloat(string key, float value) => Data[key] = new JValue(value);
        public static void SetString(string key, string value) => Data[key] = new JValue(value ?? "");
        public static int GetInt(string key, int defaultValue = 0) =>
            Data.TryGetValue(key, out var t) && t.Type == JTokenType.Integer ? (int)t : defaultValue;
        public static float GetFloat(string key, float defaultValue = 0f) =>
            Data.TryGetValue(key, out var t) && (t.Type == JTokenType.Float || t.Type == JTokenType.Integer) ? (float)t : defaultValue;
        public static string GetString(string key, string defaultValue = "") =>
            Data.TryGetValue(key, out var t) && t.Type == JTokenType.String ? (string)t : defaultValue;
        public static bool HasKey(string key) => Data.ContainsKey(key);
        public static void DeleteKey(string key) => Data.Remove(key);
        public static void DeleteAll() => Data.Clear();

        public static void Save()
        {
            Directory.CreateDirectory(Folder);
            File.WriteAllText(FilePath, new JObject(Data.Select(p => new JProperty(p.Key, p.Value))).ToString());
        }

        internal static void Drop() => data = null;
    }

    public static class Resources
    {
        internal static readonly Dictionary<string, Object> cache = new Dictionary<string, Object>();

        static string Folder
        {
            get
            {
                var beside = Path.Combine(Path.GetDirectoryName(typeof(Object).Assembly.Location) ?? "", "Resources");
                return Directory.Exists(beside) ? beside : Path.Combine(AppContext.BaseDirectory, "Resources");
            }
        }

        public static Object Load(string path) => Load(path, typeof(Object));
        public static T Load<T>(string path) where T : Object => Load(path, typeof(T)) as T;

        /// <summary>
        /// The cache is keyed on the path alone, so the object built by the first load of a path is
        /// what later loads of it get, filtered by the requested type at the end; a different type
        /// then gets null, whereas Unity can keep same-named assets of several types and picks one
        /// by type.
        /// </summary>
        public static Object Load(string path, Type systemTypeInstance)
        {
            var type = systemTypeInstance;
            if (!cache.TryGetValue(path, out var asset) || asset == null)
            {
                // An asset exists here only as a JSON file: a file with "components" becomes a
                // prefab, a ScriptableObject type is filled from the JSON, and any other concrete
                // type is built empty by its constructor and only named after the file, unlike
                // Unity, which loads the asset's real data.
                var file = Path.Combine(Folder, path + ".json");
                if (!File.Exists(file)) return null;
                var text = File.ReadAllText(file);
                var json = JObject.Parse(text);
                string leaf = Path.GetFileName(path);
                if (json["components"] != null) asset = Prefab(json);
                else if (typeof(ScriptableObject).IsAssignableFrom(type) && !type.IsAbstract)
                {
                    asset = ScriptableObject.CreateInstance(type);
                    JsonUtility.FromJsonOverwrite(text, asset);
                    Serial.FillFields(asset, null, new List<Component>(), new HashSet<Type>(), 0);
                }
                else if (!typeof(Component).IsAssignableFrom(type) && type != typeof(GameObject) && !type.IsAbstract && type != typeof(Object))
                    asset = (Object)Activator.CreateInstance(type, true);
                else return null;
                asset.name = leaf;
                cache[path] = asset;
            }
            if (asset is GameObject g && typeof(Component).IsAssignableFrom(type)) return g.GetComponent(type);
            return type.IsInstanceOfType(asset) ? asset : null;
        }

        static GameObject Prefab(JObject json)
        {
            var pending = new List<(Component, JObject)>();
            EngineHost.defer++;
            try
            {
                var root = Node(json, null, pending);
                root.template = true;
                ObjectRef.root = root;
                foreach (var (c, fields) in pending)
                    foreach (var p in fields.Properties()) SetMember(c, p.Name, p.Value);
                ObjectRef.root = null;
                Serial.FillAll(root.Tree().ToList(), root.Tree().SelectMany(g => g.components).ToList());
                return root;
            }
            finally
            {
                ObjectRef.root = null;
                EngineHost.defer--;
            }
        }

        static GameObject Node(JObject j, Transform parent, List<(Component, JObject)> pending)
        {
            var g = new GameObject((string)j["name"] ?? "GameObject");
            if (parent != null) g.tf.SetParent(parent, false);
            if (j["active"] != null) g.active = (bool)j["active"];
            if (j["tag"] != null) g.tag = (string)j["tag"];
            if (j["layer"] != null) g.layer = (int)j["layer"];
            foreach (JObject comp in j["components"] ?? new JArray())
            {
                var type = Serial.FindType((string)comp["type"]);
                if (type == null) { Debug.LogError($"Prefab {g.name}: unknown type {comp["type"]}"); continue; }
                var c = g.AddComponent(type);
                if (comp["fields"] is JObject fields) pending.Add((c, fields));
            }
            foreach (JObject child in j["children"] ?? new JArray()) Node(child, g.tf, pending);
            return g;
        }

        static void SetMember(object target, string name, JToken value)
        {
            for (var t = target.GetType(); t != null; t = t.BaseType)
            {
                const BindingFlags flags = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;
                try
                {
                    if (t.GetField(name, flags) is FieldInfo f) { f.SetValue(target, JsonUtility.Convert(value, f.FieldType)); return; }
                    if (t.GetProperty(name, flags) is PropertyInfo p && p.SetMethod != null) { p.SetValue(target, JsonUtility.Convert(value, p.PropertyType)); return; }
                }
                catch (JsonException e) { Debug.LogError($"Prefab: {target.GetType().Name}.{name}: {e.Message}"); return; }
            }
            Debug.LogError($"Prefab: {target.GetType().Name} has no field {name}");
        }

        internal static Object Named(string s, Type type)
        {
            if (s.StartsWith("@") && ObjectRef.root != null) return Reference(s.Substring(1), type, ObjectRef.root);
            if (type == typeof(GameObject) || typeof(Component).IsAssignableFrom(type) || typeof(ScriptableObject).IsAssignableFrom(type))
                return Load(s, type);
            if (type.IsAbstract || type == typeof(Object)) return null;
            var art = (Object)Activator.CreateInstance(type, true);
            art.name = s;
            return art;
        }

        static Object Reference(string s, Type type, GameObject root)
        {
            int colon = s.LastIndexOf(':');
            string path = colon < 0 ? "" : s.Substring(0, colon), typeName = colon < 0 ? s : s.Substring(colon + 1);
            Component Named(Transform t) => t?.gameObject.components.FirstOrDefault(c => c.GetType().Name == typeName || c.GetType().FullName == typeName);
            Transform at = path == "" ? root.tf : root.tf.Find(path);
            Component comp = Named(at);
            if (comp == null && colon < 0) at = s == "" ? root.tf : root.tf.Find(s);
            if (at == null) return null;
            if (type == typeof(GameObject)) return at.gameObject;
            return comp != null && type.IsInstanceOfType(comp) ? comp : at.gameObject.GetComponent(type);
        }
    }

    public static class JsonUtility
    {
        static readonly JsonSerializerSettings settings = new JsonSerializerSettings
        {
            ContractResolver = new UnityResolver(),
            ObjectCreationHandling = ObjectCreationHandling.Replace,
            ReferenceLoopHandling = ReferenceLoopHandling.Ignore,
        };
        static readonly JsonSerializer serializer = JsonSerializer.Create(new JsonSerializerSettings
        {
            ContractResolver = settings.ContractResolver,
            ObjectCreationHandling = ObjectCreationHandling.Replace,
            Converters = { ObjectRef.Instance },
        });

        public static string ToJson(object obj) => ToJson(obj, false);
        public static string ToJson(object obj, bool prettyPrint) =>
            obj == null ? "" : JsonConvert.SerializeObject(obj, prettyPrint ? Formatting.Indented : Formatting.None, settings);
        public static T FromJson<T>(string json) => (T)FromJson(json, typeof(T));
        public static object FromJson(string json, Type type) => string.IsNullOrEmpty(json) ? null : JsonConvert.DeserializeObject(json, type, settings);
        public static void FromJsonOverwrite(string json, object objectToOverwrite) => JsonConvert.PopulateObject(json, objectToOverwrite, settings);

        internal static object Convert(JToken token, Type type) => token.ToObject(type, serializer);

        sealed class UnityResolver : DefaultContractResolver
        {
            protected override List<MemberInfo> GetSerializableMembers(Type objectType) =>
                Serial.Fields(objectType).GroupBy(f => f.Name).Select(g => (MemberInfo)g.Last()).ToList();

            protected override JsonProperty CreateProperty(MemberInfo member, MemberSerialization memberSerialization)
            {
                var p = base.CreateProperty(member, memberSerialization);
                p.Readable = p.Writable = true;
                var t = ((FieldInfo)member).FieldType;
                var elem = t.IsArray ? t.GetElementType() : Serial.ListElement(t);
                if (typeof(Object).IsAssignableFrom(t)) p.Converter = ObjectRef.Instance;
                else if (elem != null && typeof(Object).IsAssignableFrom(elem)) p.ItemConverter = ObjectRef.Instance;
                return p;
            }

            protected override JsonObjectContract CreateObjectContract(Type objectType)
            {
                var c = base.CreateObjectContract(objectType);
                if (!objectType.IsAbstract && !objectType.IsInterface) c.DefaultCreator = () => Serial.New(objectType);
                return c;
            }
        }
    }

    /// <summary>
    /// References to engine objects are written as the object's name and read back by name through
    /// Resources.Named, where Unity's JsonUtility writes an instanceID instead.
    /// </summary>
    internal sealed class ObjectRef : JsonConverter
    {
        internal static readonly ObjectRef Instance = new ObjectRef();
        internal static GameObject root;

        public override bool CanConvert(Type objectType) => typeof(Object).IsAssignableFrom(objectType);

        public override object ReadJson(JsonReader reader, Type objectType, object existingValue, JsonSerializer serializer)
        {
            var token = JToken.Load(reader);
            return token.Type == JTokenType.String ? Resources.Named((string)token, objectType) : null;
        }

        public override void WriteJson(JsonWriter writer, object value, JsonSerializer serializer)
        {
            if (value is Object o && o != null) writer.WriteValue(o.name);
            else writer.WriteNull();
        }
    }
}
