using UnityEngine;
using System;

namespace Assets.Scripts.Utils
{
    /// <summary>
    /// A deferred callback with its arguments, due once the delay has passed since creation. The
    /// two-argument constructor leaves _delay and _createTime at zero, which makes IsTime true at
    /// once.
    /// </summary>
    public abstract class PendingCommand
    {
        public abstract void Execute();

        protected float _delay;
        protected float _createTime;

        public bool IsTime
        {
            // Created at 3.0 with a 0.5 delay, the command becomes due when Time.time reaches 3.5.
            get { return _createTime + _delay <= Time.time; }
        }
    }

    public class PendingCommand<TEventArgs> : PendingCommand where TEventArgs : GameEventArgs
    {
        private readonly Action<TEventArgs> _callback;
        private readonly TEventArgs _args;

        public PendingCommand(Action<TEventArgs> callback, TEventArgs args)
        {
            _callback = callback;
            _args = args;
        }

        public PendingCommand(Action<TEventArgs> callback, TEventArgs args, float delay)
        {
            _callback = callback;
            _args = args;
            _delay = delay;
            // The creation time is recorded only when a delay is given.
            _createTime = Time.time;
        }

        public override void Execute()
        {
            _callback(_args);
        }
    }
}
