// Stand-in for the Unity engine (UnityEngine.ParticleSystem): no particles; it keeps its settings and is alive, timed with Time.time, while it emits (duration, or for ever when looping) and for one start lifetime after.
namespace UnityEngine
{
    public class ParticleSystem : Component
    {
        [SerializeField] private float _duration = 5f;
        [SerializeField] private bool _loop = true;
        [SerializeField] private float _startLifetime = 5f;
        [SerializeField] private float _startSize = 1f;
        [SerializeField] private float _startSpeed = 5f;

        private bool _emitting;
        private bool _paused;
        private float _aliveUntil = float.NegativeInfinity;
        private float _pausedLeft;

        public float duration { get { return _duration; } }
        public bool loop { get { return _loop; } set { _loop = value; } }
        public float startLifetime { get { return _startLifetime; } set { _startLifetime = value; } }
        public float startSize { get { return _startSize; } set { _startSize = value; } }
        public float startSpeed { get { return _startSpeed; } set { _startSpeed = value; } }

        // Starts emitting, or resumes after Pause.
        public void Play()
        {
            if (_paused)
            {
                _paused = false;
                _aliveUntil = Time.time + _pausedLeft;
                return;
            }
            _emitting = true;
            _aliveUntil = _loop ? float.PositiveInfinity : Time.time + _duration + _startLifetime;
        }

        public void Pause()
        {
            if (_paused || !IsAlive()) return;
            _paused = true;
            _pausedLeft = _aliveUntil - Time.time;
        }

        // Stops emitting; the particles already out live on for their lifetime.
        public void Stop()
        {
            _paused = false;
            if (_emitting) _aliveUntil = System.Math.Min(_aliveUntil, Time.time + _startLifetime);
            _emitting = false;
        }

        // Removes the particles; a system that is not emitting is then dead.
        public void Clear()
        {
            if (!_emitting)
            {
                _paused = false;
                _aliveUntil = float.NegativeInfinity;
            }
        }

        // Runs the system forward by t seconds at once.
        public void Simulate(float t)
        {
            if (_paused) _pausedLeft -= t;
            else _aliveUntil -= t;
        }

        public bool IsAlive()
        {
            if (_paused) return _pausedLeft > 0f;
            if (_emitting && Time.time >= _aliveUntil) _emitting = false;
            return Time.time < _aliveUntil;
        }
    }
}
