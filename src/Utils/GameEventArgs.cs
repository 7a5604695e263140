namespace Assets.Scripts.Utils
{
    /// <summary>
    /// Base argument type carrying no data. Empty is one lazily created shared instance used for
    /// events without a payload.
    /// </summary>
    public class GameEventArgs
    {
        private static GameEventArgs _empty;

        public static GameEventArgs Empty
        {
            get
            {
                if (_empty == null)
                {
                    _empty = new GameEventArgs();
                }
                return _empty;
            }
        }
    }

    /// <summary>
    /// Carries a single payload value that is fixed once constructed.
    /// </summary>
    public class GameEventArgs<T> : GameEventArgs
    {
        public GameEventArgs(T value)
        {
            Value = value;
        }

        public T Value { get; private set; }
    }
}
