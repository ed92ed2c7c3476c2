// Headless stand-in for the game engine's GameObject: components, activation, tags, lookups and messages.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public sealed class GameObject : Object
    {
        internal readonly List<Component> _comps = new List<Component>();
        internal readonly Transform _transform;
        internal bool _activeSelf = true, _isAsset, _keep;
        internal string _tag = "Untagged";
        internal int _layer;

        public GameObject() : this("New Game Object") { }
        public GameObject(string name)
        {
            _name = name;
            _transform = new Transform();
            AddRaw(_transform);
            SceneRunner.AddObject(this);
        }

        public Transform transform => _transform;
        /// <summary>
        /// Any string is accepted here, and null becomes "Untagged". Unity instead rejects a tag
        /// that is not defined in its tag manager.
        /// </summary>
        public string tag { get => _tag; set => _tag = value ?? "Untagged"; }
        /// <summary>
        /// Any int is stored here. Unity only allows layers 0 to 31 and reports an error for other
        /// values.
        /// </summary>
        public int layer { get => _layer; set => _layer = value; }

        public bool activeSelf => _activeSelf;
        public bool activeInHierarchy
        {
            get
            {
                for (var t = _transform; t != null; t = t._parent) if (!t.go._activeSelf) return false;
                return true;
            }
        }
        public bool active { get => activeInHierarchy; set => SetActive(value); }
        public void SetActive(bool value)
        {
            if (_activeSelf == value) return;
            _activeSelf = value;
            SceneRunner.Refresh(this);
        }
        public void SetActiveRecursively(bool state)
        {
            SetFlag(_transform, state);
            SceneRunner.Refresh(this);
        }
        static void SetFlag(Transform t, bool state)
        {
            t.go._activeSelf = state;
            foreach (var c in t._children) SetFlag(c, state);
        }

        internal void AddRaw(Component c)
        {
            c.go = this;
            _comps.Add(c);
            if (c is MonoBehaviour m && !_isAsset) SceneRunner.AddBehaviour(m);
        }
        public Component AddComponent(Type type)
        {
            foreach (RequireComponent rc in type.GetCustomAttributes(typeof(RequireComponent), true))
                foreach (var req in new[] { rc.m_Type0, rc.m_Type1, rc.m_Type2 })
                    if (req != null && !req.IsAbstract && GetComponent(req) == null) AddComponent(req);
            var c = (Component)Activator.CreateInstance(type, true);
            AddRaw(c);
            if (c is MonoBehaviour m) SceneRunner.RefreshOne(m);
            return c;
        }
        public T AddComponent<T>() where T : Component => (T)AddComponent(typeof(T));

        public T GetComponent<T>() { foreach (var c in _comps) if (c is T t && !c._destroyed) return t; return default; }
        public Component GetComponent(Type type) { foreach (var c in _comps) if (type.IsInstanceOfType(c) && !c._destroyed) return c; return null; }
        public T[] GetComponents<T>() => _comps.Where(c => !c._destroyed).OfType<T>().ToArray();

        internal IEnumerable<GameObject> Tree(bool includeInactive)
        {
            if (!includeInactive && !activeInHierarchy) yield break;
            yield return this;
            foreach (var ch in _transform._children.ToArray())
                foreach (var g in ch.go.Tree(includeInactive)) yield return g;
        }
        public T GetComponentInChildren<T>() { foreach (var g in Tree(false)) { var c = g.GetComponent<T>(); if (c != null) return c; } return default; }
        public T[] GetComponentsInChildren<T>() => GetComponentsInChildren<T>(false);
        public T[] GetComponentsInChildren<T>(bool includeInactive) => Tree(includeInactive).SelectMany(g => g.GetComponents<T>()).ToArray();

        public Rigidbody rigidbody => GetComponent<Rigidbody>();
        public Collider collider => GetComponent<Collider>();
        public Renderer renderer => GetComponent<Renderer>();
        public AudioSource audio => GetComponent<AudioSource>();
        public Animation animation => GetComponent<Animation>();
        public Light light => GetComponent<Light>();
        public ParticleSystem particleSystem => GetComponent<ParticleSystem>();

        /// <summary>
        /// With no options this stub delivers with DontRequireReceiver and logs nothing when no
        /// component takes the message. Unity's SendMessage(methodName) defaults to RequireReceiver
        /// and logs an error in that case.
        /// </summary>
        public void SendMessage(string methodName) => Send(methodName, null, false, SendMessageOptions.DontRequireReceiver);
        public void SendMessage(string methodName, SendMessageOptions options) => Send(methodName, null, false, options);
        public void SendMessage(string methodName, object value, SendMessageOptions options) => Send(methodName, value, true, options);

        void Send(string name, object value, bool hasValue, SendMessageOptions o) => Report(name, Deliver(name, value, hasValue), o);
        void Report(string name, bool received, SendMessageOptions o)
        {
            if (!received && o == SendMessageOptions.RequireReceiver) Debug.LogError("SendMessage " + name + " has no receiver!");
        }

        internal bool Deliver(string name, object value, bool hasValue)
        {
            if (_destroyed || !activeInHierarchy) return false;
            bool any = false;
            foreach (var c in _comps.ToArray())
            {
                if (!(c is MonoBehaviour m) || m._destroyed) continue;
                MethodInfo pick = null;
                int best = 0;
                foreach (var mi in SceneRunner.Methods(m.GetType(), name))
                {
                    var ps = mi.GetParameters();
                    bool fits = ps.Length == 1 && hasValue && (value == null ? !ps[0].ParameterType.IsValueType : ps[0].ParameterType.IsInstanceOfType(value));
                    int score = fits ? 3 : ps.Length == 0 ? 2 : ps.Length == 1 && !hasValue ? 1 : 0;
                    if (score > best) { best = score; pick = mi; }
                }
                if (pick == null) continue;
                any = true;
                var pars = pick.GetParameters();
                object[] args = pars.Length == 0 ? null : new[] { hasValue ? value : (pars[0].ParameterType.IsValueType ? Activator.CreateInstance(pars[0].ParameterType) : null) };
                if (SceneRunner.Call(m, pick, args) is IEnumerator e) m.StartCoroutine(e);
            }
            return any;
        }

        static IEnumerable<GameObject> ActiveScene() => SceneRunner.Live().Where(g => g.activeInHierarchy);

        public static GameObject Find(string name)
        {
            if (name == null) return null;
            bool abs = name.StartsWith("/");
            var parts = name.Trim('/').Split('/');
            string last = parts[parts.Length - 1];
            foreach (var g in SceneRunner.Live())
            {
                if (g._name != last || !g.activeInHierarchy) continue;
                var t = g._transform._parent;
                bool ok = true;
                for (int i = parts.Length - 2; i >= 0 && ok; i--, t = t?._parent)
                    ok = t != null && t.go._name == parts[i];
                if (ok && (!abs || t == null)) return g;
            }
            return null;
        }
        /// <summary>
        /// An undefined tag is just compared here, so it gives null when nothing matches. Unity
        /// throws a UnityException for a tag that is not defined in the tag manager.
        /// </summary>
        public static GameObject FindWithTag(string tag) => ActiveScene().FirstOrDefault(g => g._tag == tag);
    }
}
