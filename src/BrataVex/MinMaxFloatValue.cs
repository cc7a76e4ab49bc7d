using System;

namespace BrataVex
{
    /// <summary>
    /// The same range under the studio's later namespace.
    /// </summary>
    [Serializable]
    public class MinMaxFloatValue : CustomMidevik.MinMaxFloatValue
    {
    }
}
