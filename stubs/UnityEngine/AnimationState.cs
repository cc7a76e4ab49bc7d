// Stand-in for the Unity engine (UnityEngine.AnimationState): one clip's playback in an Animation, timed with Time.time (no per-frame update); a clip plays once, forwards or backwards by its speed, then stops and rewinds.
namespace UnityEngine
{
    public class AnimationState
    {
        private readonly AnimationClip _clip;
        private float _speed = 1f;
        private float _baseTime;
        private float _baseClock;
        private bool _playing;

        internal AnimationState(AnimationClip clip)
        {
            _clip = clip;
        }

        public float length { get { return _clip != null ? _clip.length : 0f; } }

        public float speed
        {
            get { return _speed; }
            set { Rebase(); _speed = value; }
        }

        public float time
        {
            get { Rebase(); return _baseTime; }
            set { _baseTime = value; _baseClock = Time.time; }
        }

        public float normalizedTime
        {
            get { return length > 0f ? time / length : 0f; }
            set { time = value * length; }
        }

        internal bool isPlaying { get { Rebase(); return _playing; } }

        internal void Play()
        {
            _baseClock = Time.time;
            _playing = true;
            Rebase();
        }

        internal void Stop()
        {
            _playing = false;
            time = 0f;
        }

        // Moves the base to now; a state that ran past either end of its clip stops and rewinds.
        private void Rebase()
        {
            float now = Time.time;
            if (_playing)
            {
                _baseTime += (now - _baseClock) * _speed;
                if ((_speed > 0f && _baseTime >= length) || (_speed < 0f && _baseTime <= 0f))
                {
                    _playing = false;
                    _baseTime = 0f;
                }
            }
            _baseClock = now;
        }
    }
}
