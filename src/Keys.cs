/*
 * Records which named keys the player has collected in one static list shared for the whole run,
 * and announces each new key through the KeyGot event.
 */
using System.Collections.Generic;
using Assets.Scripts.Events;
using Assets.Scripts.Utils;
using UnityEngine;

namespace Assets.Scripts
{

	public class Keys
	{
		private static readonly List<string> _collectedKeys = new List<string>();

		public const string KEY1 = "KEY1";
		public const string KEY2 = "KEY2";
		public const string KEY3 = "KEY3";
		public const string KEY4 = "KEY4";
		public const string KEY5 = "KEY5";
		public const string KEY6 = "KEY6";

		public static bool Contains(string key)
		{
			return _collectedKeys.Contains(key);
		}

		public static void Collect(string key)
		{
			// Collecting a key already held does nothing, so KeyGot never fires twice for the same
			// key.
			if (!Contains(key))
			{
				_collectedKeys.Add(key);
				GameEvents.KeyGot.Publish(new GameEventArgs<string>(key));

				Debug.Log(string.Format("Key '{0}' collected", key));
			}
		}
	}
}
