// Headless stand-in for the game engine's audio types: plain state, no sound.
namespace UnityEngine
{
    public enum AudioRolloffMode { Logarithmic, Linear, Custom }

    public class AudioClip : Object
    {
        public float length { get; set; }
        public int samples { get; set; }
        public int frequency { get; set; } = 44100;
        public int channels { get; set; } = 2;
        public bool isReadyToPlay => true;
    }

    public class AudioSource : Behaviour
    {
        float _volume = 1f, _startTime;
        bool _playing;

        public AudioClip clip { get; set; }
        public float volume { get => _volume; set => _volume = Mathf.Clamp01(value); }
        public float pitch { get; set; } = 1f;
        public bool loop { get; set; }
        public bool mute { get; set; }
        public bool playOnAwake { get; set; } = true;
        public int priority { get; set; } = 128;
        public float panLevel { get; set; } = 1f;
        public float pan { get; set; }
        public float minDistance { get; set; } = 1f;
        public float maxDistance { get; set; } = 500f;
        public bool ignoreListenerVolume { get; set; }
        public bool ignoreListenerPause { get; set; }
        public bool bypassEffects { get; set; }
        public AudioRolloffMode rolloffMode { get; set; }
        public int timeSamples { get; set; }
        public float time { get => _playing ? Time.time - _startTime : 0f; set => _startTime = Time.time - value; }
        public int PlayCount { get; private set; }
        public AudioClip LastOneShot { get; private set; }

        public bool isPlaying
        {
            get
            {
                if (_playing && !loop && clip != null && clip.length > 0f && Time.time - _startTime >= clip.length / Mathf.Max(Mathf.Abs(pitch), 0.01f))
                    _playing = false;
                return _playing;
            }
        }
        public void Play() { _playing = true; _startTime = Time.time; PlayCount++; }
        public void Play(ulong delay) => Play();
        public void PlayDelayed(float delay) => Play();
        public void PlayOneShot(AudioClip c) { LastOneShot = c; PlayCount++; }
        public void PlayOneShot(AudioClip c, float volumeScale) => PlayOneShot(c);
        public void Stop() { _playing = false; }
        public void Pause() { _playing = false; }
        public static void PlayClipAtPoint(AudioClip c, Vector3 position) { }
        public static void PlayClipAtPoint(AudioClip c, Vector3 position, float volume) { }
    }

    public class AudioListener : Behaviour
    {
        static float _volume = 1f;
        public static float volume { get => _volume; set => _volume = Mathf.Clamp01(value); }
        public static bool pause { get; set; }
    }
}
