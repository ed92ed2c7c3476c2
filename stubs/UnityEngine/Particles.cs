// Headless stand-in for the game engine's ParticleSystem: alive from its creation (or Play) until `duration` of Time.time has passed.
using System.Runtime.CompilerServices;

namespace UnityEngine
{
    public class ParticleSystem : Component
    {
        class Run { public float start; public bool playing = true, played, paused; public int emitted; }
        // Kept per instance outside the fields, so copies made by Instantiate start afresh at their creation.
        static readonly ConditionalWeakTable<ParticleSystem, Run> _runs = new ConditionalWeakTable<ParticleSystem, Run>();
        Run R => _runs.GetValue(this, _ => new Run { start = Time.time });

        public ParticleSystem() { _runs.Add(this, new Run { start = Time.time }); }

        public float duration { get; set; } = 1f;
        public bool loop { get; set; }
        public bool playOnAwake { get; set; } = true;
        public float emissionRate { get; set; } = 10f;
        public bool enableEmission { get; set; } = true;
        public float startDelay { get; set; }
        public float startLifetime { get; set; } = 1f;
        public float startSpeed { get; set; } = 5f;
        public float startSize { get; set; } = 1f;
        public float startRotation { get; set; }
        public Color startColor { get; set; } = Color.white;
        public float gravityModifier { get; set; }
        public float playbackSpeed { get; set; } = 1f;
        public int maxParticles { get; set; } = 1000;
        public int randomSeed { get; set; }
        public int particleCount => IsAlive(false) ? R.emitted : 0;
        public float time => isPlaying ? Time.time - R.start : 0f;

        bool Alive(Run r) => r.paused || (r.playing && (playOnAwake || r.played) && (loop || Time.time - r.start < duration));

        public bool isPlaying { get { var r = R; return !r.paused && Alive(r); } }
        public bool isPaused => R.paused;
        public bool isStopped => !Alive(R);
        public bool IsAlive() => IsAlive(true);
        public bool IsAlive(bool withChildren)
        {
            if (Alive(R)) return true;
            if (withChildren && gameObject != null)
                foreach (var p in GetComponentsInChildren<ParticleSystem>())
                    if (p != this && Alive(p.R)) return true;
            return false;
        }

        public void Play() => Play(true);
        public void Play(bool withChildren)
        {
            var r = R; r.playing = true; r.played = true; r.paused = false; r.start = Time.time;
            if (withChildren) foreach (var p in Children()) p.Play(false);
        }
        public void Stop() => Stop(true);
        public void Stop(bool withChildren)
        {
            var r = R; r.playing = false; r.paused = false;
            if (withChildren) foreach (var p in Children()) p.Stop(false);
        }
        public void Pause() => Pause(true);
        public void Pause(bool withChildren)
        {
            var r = R; if (Alive(r)) r.paused = true;
            if (withChildren) foreach (var p in Children()) p.Pause(false);
        }
        public void Clear() => Clear(true);
        public void Clear(bool withChildren)
        {
            R.emitted = 0;
            if (withChildren) foreach (var p in Children()) p.Clear(false);
        }
        public void Emit(int count) { R.emitted += count; }
        public void Simulate(float t) { }

        ParticleSystem[] Children()
        {
            if (gameObject == null) return new ParticleSystem[0];
            var all = GetComponentsInChildren<ParticleSystem>();
            return System.Array.FindAll(all, p => p != this);
        }
    }
}
