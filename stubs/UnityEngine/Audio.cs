// Stand-in for Unity's engine (UnityEngine): audio sources and blank clips, which play silently.
namespace UnityEngine
{
    public class AudioClip : Object
    {
        AudioClip()
        {
        }

        public float length { get; private set; }

        /// <summary>
        /// A blank clip lengthSamples / frequency seconds long.
        /// </summary>
        public static AudioClip Create(string name, int lengthSamples, int channels, int frequency, bool stream)
        {
            return new AudioClip { name = name, length = (float)lengthSamples / frequency };
        }
    }

    /// <summary>
    /// Playing from Play until the clip's length has passed in unscaled time, or until Pause, Stop or
    /// its object goes inactive; a looping source plays on. Play always starts from the beginning,
    /// and a source that holds a clip plays it when its object becomes active.
    /// </summary>
    public class AudioSource : Behaviour
    {
        [field: SerializeField] public AudioClip clip { get; set; }
        [field: SerializeField] public bool loop { get; set; }
        [field: SerializeField] public float pitch { get; set; } = 1f;
        bool _playing;
        float _startedAt;

        public bool isPlaying => _playing && clip != null && (loop || Time.unscaledTime - _startedAt < clip.length);

        void OnEnable()
        {
            if (clip != null)
            {
                Play();
            }
        }

        void OnDisable()
        {
            Stop();
        }

        public void Play()
        {
            _playing = true;
            _startedAt = Time.unscaledTime;
        }

        public void Pause()
        {
            _playing = false;
        }

        public void Stop()
        {
            _playing = false;
        }
    }
}
