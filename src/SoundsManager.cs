/*
 * Plays short audio clips in response to game events. Every subscription goes through
 * CommandMonoBehaviour, so a published event only queues a command, and the clip plays on this
 * component's next Update. Footstep sounds from Moving events are throttled through a TimeEvent
 * built from StepsDelay.
 */
using Assets.Scripts.Events;
using Assets.Scripts.Utils;
using UnityEngine;

namespace Assets.Scripts
{
    public class SoundsManager : CommandMonoBehaviour
    {
        public AudioClip KeyGot;
        public AudioClip Hit;
        public AudioClip HitCancel;
        public AudioClip Clack;
        public AudioClip[] Steps;
        public float StepsDelay;
        private TimeEvent _nextStep;

        /// <summary>
        /// Awake runs before any Update, so _nextStep is created before a queued Moving command can
        /// reach OnMoving.
        /// </summary>
        public void Awake()
        {
            // Action<in T> is contravariant, so OnKeyGot, which takes the base GameEventArgs, fits
            // this subscription; the string value is ignored.
            Subscribe<GameEventArgs<string>>(GameEvents.KeyGot, OnKeyGot);
            Subscribe<GameEventArgs<Person>>(GameEvents.PersonSelected, (args => audio.PlayOneShot(Hit)));
            Subscribe<GameEventArgs>(GameEvents.MenuOk, (args => audio.PlayOneShot(Hit)));
            Subscribe<GameEventArgs>(GameEvents.MenuCancel, (args => audio.PlayOneShot(HitCancel)));
            Subscribe<GameEventArgs>(GameEvents.Guards, (args => audio.PlayOneShot(Clack)));
            Subscribe<GameEventArgs>(GameEvents.Moving, OnMoving);
            _nextStep = new TimeEvent(StepsDelay);
        }

        private void OnMoving(GameEventArgs args)
        {
            if (_nextStep.PopIsOccurred(true))
            {
                // The int overload of Random.Range excludes its upper bound, so the index falls in
                // 0 to Steps.Length - 1.
                audio.PlayOneShot(Steps[Random.Range(0, Steps.Length)]);
            }
        }

        private void OnKeyGot(GameEventArgs args)
        {
            audio.PlayOneShot(KeyGot);
        }
    }
}
