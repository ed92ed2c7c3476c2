// Headless stand-in for the game engine's base Object: identity, null semantics, Destroy and Instantiate.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Runtime.CompilerServices;

namespace UnityEngine
{
    public class Object
    {
        internal static int _nextId;
        internal int _id = ++_nextId;
        internal string _name = "";
        internal bool _destroyed;

        public string name
        {
            get { var c = this as Component; return c != null && c.go != null ? c.go._name : _name; }
            set { var c = this as Component; if (c != null && c.go != null) c.go._name = value; else _name = value; }
        }

        internal virtual void OnDestroyed() { }

        internal static bool IsNull(Object o) => ReferenceEquals(o, null) || o._destroyed;
        public static bool operator ==(Object a, Object b)
        {
            bool an = IsNull(a), bn = IsNull(b);
            return an || bn ? an && bn : ReferenceEquals(a, b);
        }
        public static bool operator !=(Object a, Object b) => !(a == b);
        public static implicit operator bool(Object o) => !IsNull(o);
        public override bool Equals(object o) => o is Object ob ? this == ob : o == null && _destroyed;
        public override int GetHashCode() => _id;
        public override string ToString() => name + " (" + GetType().FullName + ")";

        public static void Destroy(Object obj) => Destroy(obj, 0f);
        public static void Destroy(Object obj, float t) { if (!IsNull(obj)) SceneRunner.QueueDestroy(obj, t); }
        public static void DestroyImmediate(Object obj) { if (!IsNull(obj)) SceneRunner.DestroyNow(obj); }
        public static void DontDestroyOnLoad(Object target)
        {
            GameObject g = target as GameObject ?? (target as Component)?.go;
            // A non-root object marks its root as kept here, unlike the engine, which applies
            // DontDestroyOnLoad only to root GameObjects (or components on them) and otherwise
            // warns and does nothing.
            if (!IsNull(g)) g.transform.root.go._keep = true;
        }

        public static Object Instantiate(Object original) => Cloner.Clone(original, null, null);
        public static Object Instantiate(Object original, Vector3 position, Quaternion rotation) => Cloner.Clone(original, position, rotation);

        internal Object CloneShallow() => (Object)MemberwiseClone();
    }

    // Deep copy of a GameObject tree: components and fields copied, references into the tree pointed at the copies.
    static class Cloner
    {
        static readonly HashSet<Type> Core = new HashSet<Type> { typeof(Object), typeof(Component), typeof(Behaviour), typeof(MonoBehaviour) };

        public static Object Clone(Object original, Vector3? pos, Quaternion? rot)
        {
            if (Object.IsNull(original)) throw new ArgumentException("The Object you want to instantiate is null.");
            GameObject src = original as GameObject ?? (original as Component)?.go;
            if (src == null)
            {
                // An Object that is neither a GameObject nor a Component is copied with
                // MemberwiseClone, so its reference fields, such as a Material's property
                // dictionaries, stay shared with the original. The engine's Instantiate gives an
                // independent copy.
                var copy = original.CloneShallow();
                copy._id = ++Object._nextId;
                copy._name = original._name + "(Clone)";
                return copy;
            }
            var map = new Dictionary<object, object>(ReferenceEqualityComparer.Instance);
            GameObject root = CopyTree(src, null, map);
            foreach (var kv in map.ToList())
                if (kv.Key is Component sc && !(sc is Transform)) CopyFields(sc, kv.Value, sc.GetType(), map);
            root._name = src._name + "(Clone)";
            root.transform._lp = pos ?? src.transform.position;
            root.transform._lr = rot ?? src.transform.rotation;
            SceneRunner.Activate(root);
            return original is GameObject ? root : (Object)map[original];
        }

        static GameObject CopyTree(GameObject s, Transform parent, Dictionary<object, object> map)
        {
            var g = new GameObject(s._name) { _tag = s._tag, _layer = s._layer, _activeSelf = s._activeSelf };
            map[s] = g;
            map[s.transform] = g.transform;
            var t = g.transform;
            t._lp = s.transform._lp; t._lr = s.transform._lr; t._ls = s.transform._ls;
            if (parent != null) { t._parent = parent; parent._children.Add(t); }
            foreach (var c in s._comps.ToArray())
            {
                if (c is Transform || c._destroyed) continue;
                var n = (Component)Activator.CreateInstance(c.GetType(), true);
                if (c is Behaviour b) ((Behaviour)n)._enabled = b._enabled;
                g.AddRaw(n);
                map[c] = n;
            }
            foreach (var ch in s.transform._children.ToArray()) CopyTree(ch.go, t, map);
            return g;
        }

        static void CopyFields(object src, object dst, Type type, Dictionary<object, object> map)
        {
            // Every instance field is copied, public or private, serialized or not, except
            // delegates. The engine copies only serialized fields, so a private non-serialized
            // field would be reset in its copy, but it keeps the original's value here.
            for (var t = type; t != null && !Core.Contains(t) && t != typeof(object); t = t.BaseType)
                foreach (var f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    if (typeof(Delegate).IsAssignableFrom(f.FieldType)) continue;
                    f.SetValue(dst, Convert(f.GetValue(src), map));
                }
        }

        static object Convert(object v, Dictionary<object, object> map)
        {
            if (v == null || v is string || v is ValueType || v is Delegate) return v;
            if (v is Object) return map.TryGetValue(v, out var m) ? m : v;
            if (map.TryGetValue(v, out var done)) return done;
            var type = v.GetType();
            if (v is Array a)
            {
                var na = Array.CreateInstance(type.GetElementType(), a.Length);
                map[v] = na;
                for (int i = 0; i < a.Length; i++) na.SetValue(Convert(a.GetValue(i), map), i);
                return na;
            }
            if (type.IsGenericType && (type.GetGenericTypeDefinition() == typeof(List<>) || type.GetGenericTypeDefinition() == typeof(Dictionary<,>)))
            {
                var n = Activator.CreateInstance(type);
                map[v] = n;
                if (n is IList nl) foreach (var e in (IList)v) nl.Add(Convert(e, map));
                else foreach (DictionaryEntry e in (IDictionary)v) ((IDictionary)n)[Convert(e.Key, map)] = Convert(e.Value, map);
                return n;
            }
            if (type.IsDefined(typeof(SerializableAttribute), false) && !(type.Namespace ?? "").StartsWith("System"))
            {
                var n = RuntimeHelpers.GetUninitializedObject(type);
                map[v] = n;
                CopyFields(v, n, type, map);
                return n;
            }
            return v;
        }
    }
}
