// Stand-in for the Unity engine (UnityEngine.Animation, AnimationCullingType): holds named clips and plays them for their length (see AnimationState); nothing is posed.
using System.Collections.Generic;

namespace UnityEngine
{
    public enum AnimationCullingType
    {
        AlwaysAnimate = 0,
        BasedOnRenderers = 1,
    }

    public class Animation : Behaviour
    {
        [SerializeField] private AnimationClip _clip;
        [SerializeField] private List<AnimationClip> _clips = new List<AnimationClip>();
        [SerializeField] private List<string> _clipNames = new List<string>();
        [SerializeField] private AnimationCullingType _cullingType = AnimationCullingType.AlwaysAnimate;

        private Dictionary<string, AnimationState> _states;

        // The default clip, played by Play(); it also has a state under its own name.
        public AnimationClip clip { get { return _clip; } set { _clip = value; } }

        public AnimationCullingType cullingType { get { return _cullingType; } set { _cullingType = value; } }

        public AnimationState this[string name] { get { return GetState(name); } }

        public bool isPlaying
        {
            get
            {
                foreach (AnimationState s in States().Values)
                {
                    if (s.isPlaying) return true;
                }
                return false;
            }
        }

        public void AddClip(AnimationClip clip, string newName)
        {
            _clips.Add(clip);
            _clipNames.Add(newName);
            if (_states != null) _states[newName] = new AnimationState(clip);
        }

        public bool Play()
        {
            return _clip != null && Play(_clip.name);
        }

        // Stops every other state and plays this one from its current time. An unknown name plays nothing.
        public bool Play(string animation)
        {
            AnimationState state = GetState(animation);
            if (state == null)
            {
                Debug.LogWarning(name + ": no clip named " + animation + " to play");
                return false;
            }
            foreach (AnimationState s in States().Values)
            {
                if (s != state && s.isPlaying) s.Stop();
            }
            state.Play();
            return true;
        }

        // Stops and rewinds every state.
        public void Stop()
        {
            foreach (AnimationState s in States().Values) s.Stop();
        }

        public void Rewind()
        {
            foreach (AnimationState s in States().Values) s.time = 0f;
        }

        private AnimationState GetState(string name)
        {
            AnimationState state;
            return name != null && States().TryGetValue(name, out state) ? state : null;
        }

        private Dictionary<string, AnimationState> States()
        {
            if (_states == null)
            {
                _states = new Dictionary<string, AnimationState>();
                for (int i = 0; i < _clips.Count; i++)
                {
                    _states[_clipNames[i]] = new AnimationState(_clips[i]);
                }
            }
            if (_clip != null && !_states.ContainsKey(_clip.name))
            {
                _states[_clip.name] = new AnimationState(_clip);
            }
            return _states;
        }
    }
}
