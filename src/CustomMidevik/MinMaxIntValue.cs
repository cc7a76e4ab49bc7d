using System;
using UnityEngine;

namespace CustomMidevik
{
    /// <summary>
    /// A whole-number range set in the inspector. RandomValue includes Max, so 2..4 gives 2, 3 or 4.
    /// </summary>
    [Serializable]
    public class MinMaxIntValue
    {
        [SerializeField]
        private int _min;
        [SerializeField]
        private int _max;

        public int Min { get { return _min; } }
        public int Max { get { return _max; } }

        public int RandomValue
        {
            get { return UnityEngine.Random.Range(_min, _max + 1); }
        }
    }
}
