using UnityEngine;

namespace Assets.Scripts.Utils
{
    /// <summary>
    /// Occurs once delay seconds of Time.time have passed since it last occurred, or since it was
    /// made.
    /// </summary>
    public class TimeEvent
    {
        private readonly float _delay;
        private float _lastTime;

        public TimeEvent(float delay)
        {
            _delay = delay;
            _lastTime = Time.time;
        }

        /// <summary>
        /// With reset true, an occurrence starts the count again from now.
        /// </summary>
        public bool PopIsOccurred(bool reset)
        {
            if (Time.time - _lastTime < _delay)
            {
                return false;
            }
            if (reset)
            {
                _lastTime = Time.time;
            }
            return true;
        }
    }
}
