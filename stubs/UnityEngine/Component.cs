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

        public T GetComponent<T>() => go.GetComponent<T>();
        public T[] GetComponents<T>() => go.GetComponents<T>();
        public T GetComponentInChildren<T>() => go.GetComponentInChildren<T>();
        public T[] GetComponentsInChildren<T>() => go.GetComponentsInChildren<T>(false);

        public Rigidbody rigidbody => go.rigidbody;
        public Collider collider => go.collider;
        public Renderer renderer => go.renderer;
        public AudioSource audio => go.audio;
        public Animation animation => go.animation;
        public Light light => go.light;
        public ParticleSystem particleSystem => go.particleSystem;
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

        public Coroutine StartCoroutine(IEnumerator routine) => Coroutines.Start(this, routine, null);
        public void StopAllCoroutines() { foreach (var c in _coroutines.ToArray()) Coroutines.Stop(c); }
    }
}
