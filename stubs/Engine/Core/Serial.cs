// Stand-in for Unity's serializer: which fields are serialized, Instantiate's deep copy, and the filler of null fields.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Runtime.CompilerServices;

namespace UnityEngine
{
    internal static class Serial
    {
        const BindingFlags Declared = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;
        /// <summary>
        /// Unity's serializer nests serialized class fields at most ten levels deep, while this
        /// stub stops at eight, so copying and filling quit two levels sooner.
        /// </summary>
        const int MaxDepth = 8;
        static readonly Dictionary<Type, FieldInfo[]> fieldCache = new Dictionary<Type, FieldInfo[]>();
        static readonly Dictionary<string, Type> typeCache = new Dictionary<string, Type>();

        internal static FieldInfo[] Fields(Type type)
        {
            if (fieldCache.TryGetValue(type, out var fields)) return fields;
            var list = new List<FieldInfo>();
            for (var t = type; t != null && !IsCoreBase(t); t = t.BaseType)
                list.InsertRange(0, t.GetFields(Declared).Where(IsSerialized));
            return fieldCache[type] = list.ToArray();
        }

        static bool IsCoreBase(Type t) => t == typeof(object) || t == typeof(ValueType) || t == typeof(Object) || t == typeof(Component) ||
            t == typeof(Behaviour) || t == typeof(MonoBehaviour) || t == typeof(ScriptableObject) || typeof(Transform).IsAssignableFrom(t);

        static bool IsSerialized(FieldInfo f) => !f.IsStatic && !f.IsInitOnly && !f.IsLiteral && !f.IsDefined(typeof(NonSerializedAttribute), false) &&
            (f.IsPublic || f.IsDefined(typeof(SerializeField), false)) && IsSerializableType(f.FieldType);

        static bool IsSystem(Type t) => t.Namespace != null && t.Namespace.StartsWith("System");
        static bool IsSimple(Type t) => t.IsPrimitive || t.IsEnum || t == typeof(string);

        internal static Type ListElement(Type t) => t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>) ? t.GetGenericArguments()[0] : null;

        internal static bool IsSerializableType(Type t)
        {
            if (IsSimple(t) || typeof(Object).IsAssignableFrom(t)) return true;
            var elem = t.IsArray ? (t.GetArrayRank() == 1 ? t.GetElementType() : null) : ListElement(t);
            if (elem != null || t.IsArray) return elem != null && !elem.IsArray && ListElement(elem) == null && IsSerializableType(elem);
            if (IsSystem(t) || typeof(Delegate).IsAssignableFrom(t) || t.IsAbstract || t.IsInterface) return false;
            return t.IsDefined(typeof(SerializableAttribute), false) || (t.IsValueType && t.Assembly == typeof(Object).Assembly);
        }

        internal static object New(Type t) =>
            t.IsValueType || t.GetConstructor(Declared, null, Type.EmptyTypes, null) != null
                ? Activator.CreateInstance(t, true) : RuntimeHelpers.GetUninitializedObject(t);

        internal static Type FindType(string name)
        {
            if (typeCache.TryGetValue(name, out var found)) return found;
            var asms = EngineHost.Assemblies().ToList();
            for (string n = name; found == null; )
            {
                found = asms.Select(a => a.GetType(n)).FirstOrDefault(t => t != null);
                int dot = n.LastIndexOf('.');
                if (dot < 0) break;
                n = n.Substring(0, dot) + "+" + n.Substring(dot + 1);
            }
            found ??= asms.SelectMany(EngineHost.SafeTypes).FirstOrDefault(t => t.Name == name);
            return typeCache[name] = found;
        }

        // Instantiate

        internal static Object Instantiate(Object original, Transform parent, bool worldSpace, Vector3? pos, Quaternion? rot)
        {
            if (original == null) throw new ArgumentException("The Object you want to instantiate is null.");
            var srcRoot = original as GameObject ?? (original as Component)?.gameObject;
            if (srcRoot == null)
            {
                var copy = (Object)New(original.GetType());
                CopyFields(original, copy, new Dictionary<Object, Object>(), 0);
                copy.name = original.name + "(Clone)";
                if (copy is ScriptableObject) { EngineHost.Send(copy, "Awake"); EngineHost.Send(copy, "OnEnable"); }
                return copy;
            }
            var map = new Dictionary<Object, Object>();
            GameObject root;
            EngineHost.defer++;
            try
            {
                root = CloneTree(srcRoot, map);
                foreach (var pair in map)
                    if (pair.Key is Component c && !(c is Transform))
                    {
                        CopyFields(c, pair.Value, map, 0);
                        if (c is Behaviour b) ((Behaviour)pair.Value).isEnabled = b.isEnabled;
                    }
                root.name = srcRoot.name + "(Clone)";
                Transform t = root.transform, src = srcRoot.transform;
                if (pos.HasValue)
                {
                    t.SetParent(parent, false);
                    t.position = pos.Value;
                    t.rotation = rot.Value;
                }
                else if (parent == null || worldSpace)
                {
                    t.localPosition = src.position;
                    t.localRotation = src.rotation;
                    t.localScale = src.lossyScale;
                    t.SetParent(parent, true);
                }
                else t.SetParent(parent, false);
            }
            finally { EngineHost.defer--; }
            EngineHost.SyncTree(root);
            return map[original];
        }

        static GameObject CloneTree(GameObject src, Dictionary<Object, Object> map)
        {
            var g = new GameObject(src.name, false) { tag = src.tag, layer = src.layer, active = src.active };
            map[src] = g;
            foreach (var c in src.components.Where(c => !c.destroyed))
            {
                var n = g.Attach(c.GetType());
                map[c] = n;
                if (n is Transform t)
                {
                    g.tf = t;
                    t.CopyLocal((Transform)c);
                    if (t is RectTransform rt) rt.CopyRect((RectTransform)c);
                }
            }
            foreach (var child in src.tf.children)
            {
                var cg = CloneTree(child.gameObject, map);
                cg.tf.parentT = g.tf;
                g.tf.children.Add(cg.tf);
            }
            return g;
        }

        static void CopyFields(object src, object dst, Dictionary<Object, Object> map, int depth)
        {
            foreach (var f in Fields(src.GetType())) f.SetValue(dst, Copy(f.GetValue(src), f.FieldType, map, depth));
        }

        static object Copy(object v, Type type, Dictionary<Object, Object> map, int depth)
        {
            if (v == null || IsSimple(type)) return v;
            if (v is Object o) return map.TryGetValue(o, out var n) ? n : o;
            if (v is Array a)
            {
                var elem = a.GetType().GetElementType();
                var r = Array.CreateInstance(elem, a.Length);
                for (int i = 0; i < a.Length; i++) r.SetValue(Copy(a.GetValue(i), elem, map, depth), i);
                return r;
            }
            if (ListElement(v.GetType()) is Type le)
            {
                var r = (IList)Activator.CreateInstance(v.GetType());
                foreach (var x in (IList)v) r.Add(Copy(x, le, map, depth));
                return r;
            }
            if (v.GetType().IsValueType)
            {
                if (v.GetType().Assembly != typeof(Object).Assembly) CopyFields(v, v, map, depth + 1);
                return v;
            }
            if (depth > MaxDepth) return null;
            var copy = New(type.IsAbstract ? v.GetType() : type);
            CopyFields(v, copy, map, depth + 1);
            return copy;
        }

        // The filler of null serialized fields (DESIGN.md "Scenes")

        internal static void FillAll(List<GameObject> objs, List<Component> known)
        {
            foreach (var g in objs)
                foreach (var c in g.components.ToArray())
                    FillFields(c, g, known, new HashSet<Type> { c.GetType() }, 0);
        }

        internal static void FillFields(object target, GameObject holder, List<Component> known, HashSet<Type> stack, int depth)
        {
            foreach (var f in Fields(target.GetType()))
                f.SetValue(target, FillValue(f.GetValue(target), f.FieldType, f.Name, holder, known, stack, depth));
        }

        static object FillValue(object v, Type type, string name, GameObject holder, List<Component> known, HashSet<Type> stack, int depth)
        {
            // Unity leaves a null reference to a GameObject, component or other engine object null
            // when it loads a scene, while this filler builds one through Make. Its other cases
            // match Unity's loader: empty strings, empty arrays and lists, and new instances of
            // serializable classes.
            if (typeof(Object).IsAssignableFrom(type)) return v ?? Make(type, name, holder, known, stack, depth);
            if (type == typeof(string)) return v ?? "";
            if (IsSimple(type) || depth > MaxDepth) return v;
            if (type.IsArray || ListElement(type) != null)
            {
                var elem = type.IsArray ? type.GetElementType() : ListElement(type);
                var list = (IList)(v ?? (type.IsArray ? Array.CreateInstance(elem, 0) : Activator.CreateInstance(type)));
                for (int i = 0; i < list.Count; i++) list[i] = FillValue(list[i], elem, name + i, holder, known, stack, depth);
                return list;
            }
            if (type.IsValueType && type.Assembly == typeof(Object).Assembly) return v;
            v ??= New(type);
            FillFields(v, holder, known, stack, depth + 1);
            return v;
        }

        /// <summary>
        /// None of this happens in Unity. A GameObject field gets a new child of the holder. A
        /// component field reuses the only matching component among the scene's components, or else
        /// gets a child carrying a new one. A ScriptableObject field gets a new instance. A field
        /// whose name contains "dialog" gets an inactive child.
        /// </summary>
        static Object Make(Type type, string name, GameObject holder, List<Component> known, HashSet<Type> stack, int depth)
        {
            bool hidden = name.IndexOf("dialog", StringComparison.OrdinalIgnoreCase) >= 0;
            if (type == typeof(GameObject))
            {
                if (holder == null) return null;
                var g = Child(name, holder);
                if (hidden) g.active = false;
                return g;
            }
            if (typeof(Component).IsAssignableFrom(type))
            {
                var found = known.Where(c => !c.destroyed && type.IsInstanceOfType(c)).Take(2).ToList();
                if (found.Count == 1 && !typeof(Transform).IsAssignableFrom(type)) return found[0];
                if (holder == null || type.IsAbstract || type == typeof(Component) || type == typeof(Behaviour) ||
                    type == typeof(MonoBehaviour) || stack.Contains(type) || depth > MaxDepth) return null;
                var g = Child(name, holder);
                var c = g.AddComponent(type);
                if (hidden) g.active = false;
                stack.Add(type);
                foreach (var cc in g.components.ToArray()) FillFields(cc, g, known, stack, depth + 1);
                stack.Remove(type);
                return c;
            }
            if (type.IsAbstract || type == typeof(Object)) return null;
            if (typeof(ScriptableObject).IsAssignableFrom(type))
            {
                var so = ScriptableObject.CreateInstance(type);
                so.name = name;
                FillFields(so, null, known, stack, depth + 1);
                return so;
            }
            try
            {
                var art = (Object)Activator.CreateInstance(type, true);
                art.name = name;
                return art;
            }
            catch (MissingMethodException) { return null; }
        }

        static GameObject Child(string name, GameObject holder)
        {
            var g = new GameObject(name);
            if (holder.tf is RectTransform) g.AddComponent(typeof(RectTransform));
            g.tf.SetParent(holder.tf, false);
            return g;
        }
    }
}
