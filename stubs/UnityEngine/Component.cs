// Headless stand-in for the game engine's Component, Behaviour and MonoBehaviour (coroutines, Invoke, messages).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class Component : Object
    {
        internal GameObject go;

        public GameObject gameObject => go;
        public Transform transform => go?._transform;
        public string tag { get => go._tag; set => go.tag = value; }
        public bool CompareTag(string t) => go._tag == t;

        public T GetComponent<T>() => go.GetComponent<T>();
        public Component GetComponent(Type type) => go.GetComponent(type);
        public Component GetComponent(string type) => go.GetComponent(type);
        public T[] GetComponents<T>() => go.GetComponents<T>();
        public Component[] GetComponents(Type type) => go.GetComponents(type);
        public T GetComponentInChildren<T>() => go.GetComponentInChildren<T>();
        public Component GetComponentInChildren(Type type) => go.GetComponentInChildren(type);
        public T[] GetComponentsInChildren<T>() => go.GetComponentsInChildren<T>(false);
        public T[] GetComponentsInChildren<T>(bool includeInactive) => go.GetComponentsInChildren<T>(includeInactive);
        public Component[] GetComponentsInChildren(Type type, bool includeInactive = false) => go.GetComponentsInChildren(type, includeInactive);

        public Rigidbody rigidbody => go.rigidbody;
        public Collider collider => go.collider;
        public Camera camera => go.camera;
        public Renderer renderer => go.renderer;
        public AudioSource audio => go.audio;
        public Animation animation => go.animation;
        public Light light => go.light;
        public ParticleSystem particleSystem => go.particleSystem;

        public void SendMessage(string methodName) => go.SendMessage(methodName);
        public void SendMessage(string methodName, object value) => go.SendMessage(methodName, value);
        public void SendMessage(string methodName, SendMessageOptions options) => go.SendMessage(methodName, options);
        public void SendMessage(string methodName, object value, SendMessageOptions options) => go.SendMessage(methodName, value, options);
        public void BroadcastMessage(string methodName) => go.BroadcastMessage(methodName);
        public void BroadcastMessage(string methodName, object parameter) => go.BroadcastMessage(methodName, parameter);
        public void BroadcastMessage(string methodName, SendMessageOptions options) => go.BroadcastMessage(methodName, options);
        public void BroadcastMessage(string methodName, object parameter, SendMessageOptions options) => go.BroadcastMessage(methodName, parameter, options);
        public void SendMessageUpwards(string methodName) => go.SendMessageUpwards(methodName);
        public void SendMessageUpwards(string methodName, object value) => go.SendMessageUpwards(methodName, value);
        public void SendMessageUpwards(string methodName, SendMessageOptions options) => go.SendMessageUpwards(methodName, options);
        public void SendMessageUpwards(string methodName, object value, SendMessageOptions options) => go.SendMessageUpwards(methodName, value, options);
    }

    public class Behaviour : Component
    {
        internal bool _enabled = true;
        public bool enabled
        {
            get => _enabled;
            set
            {
                if (_enabled == value) return;
                _enabled = value;
                if (this is MonoBehaviour m) SceneRunner.RefreshOne(m);
            }
        }
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool _awoken, _started, _live;
        internal readonly List<Coroutine> _coroutines = new List<Coroutine>();

        public bool useGUILayout { get; set; } = true;
        public static void print(object message) => Debug.Log(message);

        public Coroutine StartCoroutine(IEnumerator routine) => Coroutines.Start(this, routine, null);
        public Coroutine StartCoroutine(string methodName) => StartNamed(methodName, null, false);
        public Coroutine StartCoroutine(string methodName, object value) => StartNamed(methodName, value, true);
        Coroutine StartNamed(string methodName, object value, bool hasValue)
        {
            var mi = SceneRunner.Methods(GetType(), methodName).FirstOrDefault(m => m.GetParameters().Length == (hasValue ? 1 : 0))
                     ?? SceneRunner.Methods(GetType(), methodName).FirstOrDefault();
            if (mi == null) { Debug.LogError("Coroutine '" + methodName + "' couldn't be started!"); return null; }
            object[] args = mi.GetParameters().Length == 0 ? null : new[] { value };
            if (!(SceneRunner.Call(this, mi, args) is IEnumerator e)) return null;
            return Coroutines.Start(this, e, methodName);
        }
        public void StopCoroutine(string methodName) { foreach (var c in _coroutines.ToArray()) if (c.methodName == methodName) Coroutines.Stop(c); }
        public void StopCoroutine(IEnumerator routine) { foreach (var c in _coroutines.ToArray()) if (c.routine == routine) Coroutines.Stop(c); }
        public void StopCoroutine(Coroutine routine) { if (routine != null) Coroutines.Stop(routine); }
        public void StopAllCoroutines() { foreach (var c in _coroutines.ToArray()) Coroutines.Stop(c); }

        public void Invoke(string methodName, float time) => Coroutines.AddInvoke(this, methodName, time, -1f);
        public void InvokeRepeating(string methodName, float time, float repeatRate) => Coroutines.AddInvoke(this, methodName, time, repeatRate);
        public void CancelInvoke() => Coroutines.CancelInvoke(this, null);
        public void CancelInvoke(string methodName) => Coroutines.CancelInvoke(this, methodName);
        public bool IsInvoking() => Coroutines.IsInvoking(this, null);
        public bool IsInvoking(string methodName) => Coroutines.IsInvoking(this, methodName);
    }
}
