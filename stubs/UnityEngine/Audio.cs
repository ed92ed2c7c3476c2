// Headless stand-in for the game engine's audio types: plain state, no sound.
namespace UnityEngine
{
    public enum AudioRolloffMode { Logarithmic, Linear, Custom }

    public class AudioClip : Object
    {
        public float length { get; set; }
    }

    public class AudioSource : Behaviour
    {
        float _volume = 1f, _startTime;
        bool _playing;

        public AudioClip clip { get; set; }
        public float volume { get => _volume; set => _volume = Mathf.Clamp01(value); }
        public float pitch { get; set; } = 1f;
        public bool loop { get; set; }
        public int priority { get; set; } = 128;
        public AudioRolloffMode rolloffMode { get; set; }
        public int timeSamples { get; set; }
        public int PlayCount { get; private set; }

        public bool isPlaying
        {
            get
            {
                if (_playing && !loop && clip != null && clip.length > 0f && Time.time - _startTime >= clip.length / Mathf.Max(Mathf.Abs(pitch), 0.01f))
                    _playing = false;
                return _playing;
            }
        }
        /// <summary>
        /// No sound is made; Play only records the start time and counts calls in PlayCount, which
        /// Unity's AudioSource lacks.
        /// </summary>
        public void Play() { _playing = true; _startTime = Time.time; PlayCount++; }
        public void Stop() { _playing = false; }
    }

    public class AudioListener : Behaviour
    {
        static float _volume = 1f;
        public static float volume { get => _volume; set => _volume = Mathf.Clamp01(value); }
    }
}
