using System;

namespace CustomMidevik
{
    /// <summary>
    /// The spread of a created bullet's direction, in degrees. With _localSpace the angle is taken
    /// from the main bullet's direction, otherwise from the world's right.
    /// </summary>
    [Serializable]
    public class BulletAngle
    {
        public float _bulletAngleMin;
        public float _bulletAngleMax;
        public bool _localSpace;
    }
}
