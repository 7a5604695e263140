/*
 * Base component that defers event handling. Subscribe wraps a handler so that publishing only
 * queues a PendingCommand, and Update later runs the commands that are due. Handlers therefore
 * always run inside this component's frame update, never inside Publish itself.
 */
using System;
using System.Collections.Generic;

namespace Assets.Scripts.Utils
{
    public abstract class CommandMonoBehaviour : MonoBehaviourBase
    {
        private readonly Queue<PendingCommand> _pendingCommands;

        protected CommandMonoBehaviour()
        {
            _pendingCommands = new Queue<PendingCommand>();
        }

        /// <summary>
        /// Only the commands present at the start of the pass are visited. Commands not yet due go
        /// back to the end of the queue, keeping their relative order. Commands enqueued during the
        /// pass, including by executed handlers, wait until the next frame. With a 2-second delay
        /// set at Time.time 5.0, the command runs on the first Update at or after 7.0.
        /// </summary>
        public virtual void Update()
        {
            for (int i = 0, count = _pendingCommands.Count; i < count; i++)
            {
                var command = _pendingCommands.Dequeue();
                if (command.IsTime)
                {
                    command.Execute();
                }
                else
                {
                    _pendingCommands.Enqueue(command);
                }
            }
        }

        /// <summary>
        /// Without a delay, the command is due at once and runs on the next Update.
        /// </summary>
        protected void Subscribe<TEventArgs>(GameEvent<TEventArgs> gameEvent, Action<TEventArgs> action) where TEventArgs : GameEventArgs
        {
            gameEvent.Subscribe(args =>
            {
                var command = new PendingCommand<TEventArgs>(action, args);
                _pendingCommands.Enqueue(command);
            });
        }

        protected void Subscribe<TEventArgs>(GameEvent<TEventArgs> gameEvent, Action<TEventArgs> action, float delay) where TEventArgs : GameEventArgs
        {
            gameEvent.Subscribe(args =>
            {
                var command = new PendingCommand<TEventArgs>(action, args, delay);
                _pendingCommands.Enqueue(command);
            });
        }
    }
}
