// Headless stand-in for the game engine's ParticleSystem: alive from its creation (or Play) until `duration` of Time.time has passed.
using System.Runtime.CompilerServices;

namespace UnityEngine
{
    public class ParticleSystem : Component
    {
        class Run { public float start; public bool playing = true, played, paused; }
        // Kept per instance outside the fields, so copies made by Instantiate start afresh at their creation.
        static readonly ConditionalWeakTable<ParticleSystem, Run> _runs = new ConditionalWeakTable<ParticleSystem, Run>();
        Run R => _runs.GetValue(this, _ => new Run { start = Time.time });

        public float duration { get; set; } = 1f;
        public bool loop { get; set; }
        public bool playOnAwake { get; set; } = true;

        bool Alive(Run r) => r.paused || (r.playing && (playOnAwake || r.played) && (loop || Time.time - r.start < duration));

        public bool IsAlive(bool withChildren)
        {
            if (Alive(R)) return true;
            if (withChildren && gameObject != null)
                foreach (var p in GetComponentsInChildren<ParticleSystem>())
                    if (p != this && Alive(p.R)) return true;
            return false;
        }

    }
}
