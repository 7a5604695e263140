/*
 * Holds one shared event object per game notification, each typed by the payload it carries, such
 * as a selected person, a key name or the pause flag; publishers and subscribers across the game
 * reach them through these static properties.
 */
using Assets.Scripts.Utils;

namespace Assets.Scripts.Events
{
	public class GameEvents
	{
		/// <summary>
		/// The static constructor runs before any of these properties is first read, so a reader
		/// never sees a null event.
		/// </summary>
		static GameEvents()
		{
			Initialize();
		}

		public static GameEvent<GameEventArgs<Person>> PersonSelected { get; private set; }

		public static GameEvent<GameEventArgs<string>> PersonExamined { get; private set; }

		public static GameEvent<GameEventArgs<TalkTree>> TalkTreeActivated { get; private set; }

		public static GameEvent<GameEventArgs<TalkPair>> TalkPairSelected { get; private set; }

		public static GameEvent<GameEventArgs<bool>> PauseStateChanged { get; private set; }

		public static GameEvent<GameEventArgs<string>> KeyGot { get; private set; }

		public static GameEvent<GameEventArgs> GameOver { get; private set; }

		public static GameEvent<GameEventArgs> MenuOk { get; private set; }

		public static GameEvent<GameEventArgs> MenuCancel { get; private set; }
		
		public static GameEvent<GameEventArgs> Guards { get; private set; }

		public static GameEvent<GameEventArgs> Moving { get; private set; }

		#region Private Methods

		/// <summary>
		/// Every event gets its own instance here, and the private setters mean no outside code can
		/// replace one and cut off its existing subscribers.
		/// </summary>
		private static void Initialize()
		{
			PersonSelected = new GameEvent<GameEventArgs<Person>>();
			PersonExamined = new GameEvent<GameEventArgs<string>>();
			TalkTreeActivated = new GameEvent<GameEventArgs<TalkTree>>();
			TalkPairSelected = new GameEvent<GameEventArgs<TalkPair>>();
			PauseStateChanged = new GameEvent<GameEventArgs<bool>>();
			KeyGot = new GameEvent<GameEventArgs<string>>();
			GameOver = new GameEvent<GameEventArgs>();
			MenuOk = new GameEvent<GameEventArgs>();
			MenuCancel = new GameEvent<GameEventArgs>();
			Guards = new GameEvent<GameEventArgs>();
			Moving = new GameEvent<GameEventArgs>();
		}

		#endregion
	}
}
