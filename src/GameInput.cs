/*
 * Tracks the pause state: releasing Escape flips IsPaused and publishes the new value through
 * PauseStateChanged.
 */
using Assets.Scripts.Events;
using Assets.Scripts.Utils;
using UnityEngine;

namespace Assets.Scripts
{
	public class GameInput : MonoBehaviourBase
	{
		public bool IsMenuMode;
		public bool IsPaused;

		public static GameInput Instance { get; private set; }

		public void Awake()
		{
			// The last instance to run Awake becomes the shared one.
			Instance = this;
		}

		public void Update()
		{
			if (Input.GetKeyUp(KeyCode.Escape))
			{
				IsPaused = !IsPaused;
				GameEvents.PauseStateChanged.Publish(new GameEventArgs<bool>(IsPaused));
			}
		}
	}
}
