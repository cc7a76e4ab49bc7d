// Stand-in for the Unity engine (UnityEngine.AudioSource): plays its clip for the clip's length at its pitch (for ever when looping), timed with Time.time; nothing is heard.
namespace UnityEngine
{
    public class AudioSource : Behaviour
    {
        [SerializeField] private AudioClip _clip;
        [SerializeField] private float _volume = 1f;
        [SerializeField] private float _pitch = 1f;
        [SerializeField] private bool _loop;

        private bool _playing;
        private float _seek;        // where the next Play starts
        private float _startTime;   // clip position when play (re)started
        private float _startClock;  // Time.time then

        public AudioClip clip { get { return _clip; } set { _clip = value; } }
        public float volume { get { return _volume; } set { _volume = value < 0f ? 0f : (value > 1f ? 1f : value); } }
        public float pitch { get { return _pitch; } set { _pitch = value; } }
        public bool loop { get { return _loop; } set { _loop = value; } }

        // Position in the clip; set before Play to start there.
        public float time
        {
            get
            {
                if (!_playing) return _seek;
                float t = _startTime + (Time.time - _startClock) * System.Math.Abs(_pitch);
                return _loop && _clip != null && _clip.length > 0f ? t % _clip.length : t;
            }
            set
            {
                _seek = value;
                _startTime = value;
                _startClock = Time.time;
            }
        }

        public bool isPlaying
        {
            get
            {
                if (_playing && !_loop && (_clip == null || time >= _clip.length))
                {
                    Stop();
                }
                return _playing;
            }
        }

        // A disabled source or one without a clip plays nothing.
        public void Play()
        {
            if (_clip == null || !enabled) return;
            _startTime = _seek;
            _seek = 0f;
            _startClock = Time.time;
            _playing = true;
        }

        public void Stop()
        {
            _playing = false;
            _seek = 0f;
        }
    }
}
