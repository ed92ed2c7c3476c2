// Headless stand-in for the game engine's legacy Animation: a played clip is "playing" until its length of Time.time has passed.
using System.Collections;
using System.Collections.Generic;
using System.Runtime.CompilerServices;

namespace UnityEngine
{
    public enum WrapMode { Default = 0, Once = 1, Clamp = 1, Loop = 2, PingPong = 4, ClampForever = 8 }
    public enum PlayMode { StopSameLayer = 0, StopAll = 4 }
    public enum QueueMode { CompleteOthers = 0, PlayNow = 2 }
    public enum AnimationBlendMode { Blend = 0, Additive = 1 }

    public class AnimationClip : Object
    {
        /// <summary>
        /// Length is set by hand here and defaults to one second; in Unity it is read-only and
        /// comes from the clip's curves.
        /// </summary>
        public float length { get; set; } = 1f;
        public WrapMode wrapMode { get; set; }
    }

    public class AnimationState
    {
        WrapMode _wrapMode;
        float _start;
        bool _playing;

        internal AnimationState(Animation owner, string name, AnimationClip clip)
        {
            this.name = name; this.clip = clip;
            _wrapMode = clip != null && clip.wrapMode != WrapMode.Default ? clip.wrapMode : owner.wrapMode;
        }

        public string name { get; set; }
        public AnimationClip clip { get; private set; }
        public float length => clip != null ? clip.length : 1f;
        public float speed { get; set; } = 1f;
        public bool enabled { get => playing; set { if (value) Start(); else _playing = false; } }

        bool Loops => _wrapMode == WrapMode.Loop || _wrapMode == WrapMode.PingPong || _wrapMode == WrapMode.ClampForever;
        float Elapsed => (Time.time - _start) * speed;
        public WrapMode wrapMode
        {
            get => _wrapMode;
            set
            {
                // A looping state switched to Once finishes its current cycle.
                if (_playing && Loops && length > 0f && speed != 0f)
                    _start = Time.time - Mathf.Repeat(Elapsed, length) / speed;
                _wrapMode = value;
            }
        }

        internal void Start() { _playing = true; _start = Time.time; }
        internal void Stop() { _playing = false; }
        internal bool playing
        {
            get
            {
                if (_playing && !Loops && speed != 0f && Mathf.Abs(Time.time - _start) * Mathf.Abs(speed) >= length) _playing = false;
                return _playing;
            }
        }
    }

    public class Animation : Behaviour, IEnumerable
    {
        // Clips are copied with the component; play states stay with this instance.
        static readonly ConditionalWeakTable<Animation, Dictionary<string, AnimationState>> _allStates = new ConditionalWeakTable<Animation, Dictionary<string, AnimationState>>();
        Dictionary<string, AnimationClip> _clips = new Dictionary<string, AnimationClip>();
        WrapMode _wrapMode;
        Dictionary<string, AnimationState> States => _allStates.GetValue(this, _ => new Dictionary<string, AnimationState>());

        public AnimationClip clip { get; set; }
        public bool playAutomatically { get; set; } = true;
        public WrapMode wrapMode
        {
            get => _wrapMode;
            set { _wrapMode = value; foreach (var s in States.Values) s.wrapMode = value; }
        }

        AnimationState State(string name)
        {
            name = name ?? "";
            if (States.TryGetValue(name, out AnimationState s)) return s;
            _clips.TryGetValue(name, out AnimationClip c);
            if (c == null && clip != null && clip.name == name) c = clip;
            s = new AnimationState(this, name, c);
            States[name] = s;
            return s;
        }
        string DefaultName => clip != null ? clip.name ?? "" : "";

        public void AddClip(AnimationClip c, string newName)
        {
            _clips[newName] = c;
            States.Remove(newName);
        }

        public bool Play() => Play(DefaultName, PlayMode.StopSameLayer);
        public bool Play(string name) => Play(name, PlayMode.StopSameLayer);
        /// <summary>
        /// The mode is ignored and every state stops. A name with no clip still gets a state that
        /// plays for one second, and the call returns true, while Unity returns false when the clip
        /// cannot be found.
        /// </summary>
        public bool Play(string name, PlayMode mode)
        {
            foreach (var s in States.Values) s.Stop();
            State(name).Start();
            return true;
        }
        public bool isPlaying { get { foreach (var s in States.Values) if (s.playing) return true; return false; } }

        public IEnumerator GetEnumerator()
        {
            if (clip != null) State(DefaultName);
            foreach (var n in _clips.Keys) State(n);
            return new List<AnimationState>(States.Values).GetEnumerator();
        }
    }
}
