using System;
using UnityEngine;

namespace CustomMidevik
{
    /// <summary>
    /// A range set in the inspector; each read of RandomValue draws a new value in it.
    /// </summary>
    [Serializable]
    public class MinMaxFloatValue
    {
        [SerializeField]
        private float _min;
        [SerializeField]
        private float _max;

        public float Min { get { return _min; } }
        public float Max { get { return _max; } }

        public float RandomValue
        {
            get { return UnityEngine.Random.Range(_min, _max); }
        }
    }
}
