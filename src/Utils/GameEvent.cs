using System;
using System.Collections.Generic;

namespace Assets.Scripts.Utils
{
    /// <summary>
    /// A simple publish-subscribe channel typed by its argument class. Callbacks run synchronously
    /// in subscription order, and there is no unsubscribe.
    /// </summary>
    public class GameEvent<TEventArgs> where TEventArgs : GameEventArgs
    {
        private readonly List<Action<TEventArgs>> _callbacks;

        public GameEvent()
        {
            _callbacks = new List<Action<TEventArgs>>();
        }
        
        public void Subscribe(Action<TEventArgs> callback)
        {
            // Duplicates are not filtered, so a callback added twice runs twice per publish.
            _callbacks.Add(callback);
        }

        public void Publish(TEventArgs eventArgs)
        {
            // Subscribing from inside a callback changes the list during this enumeration, which
            // the List enumerator rejects with an exception.
            foreach (var callback in _callbacks)
            {
                callback(eventArgs);
            }
        }
    }
}
