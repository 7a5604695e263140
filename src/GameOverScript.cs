/*
 * Plays the game-over sequence: on GameOver two panels slide linearly to their final local
 * positions while the screen fades toward a red overlay, and once Duration seconds pass the
 * gameover scene loads. A Guards event only shows the Stubbers object.
 */
using Assets.Scripts.Events;
using Assets.Scripts.Utils;
using UnityEngine;

namespace Assets.Scripts
{
	public class GameOverScript : CommandMonoBehaviour
	{
		private float _showGameOverTextTime;

		public Transform TopPanel;

		public Vector3 TopPanelFinalPosition;

		public Transform BottomPanel;

		public Vector3 BottomPanelFinalPosition;

		public float Duration;

		public Transform Stubbers;

		public void Awake()
		{
			this.Subscribe<GameEventArgs>(GameEvents.GameOver, OnGameOver);
			this.Subscribe<GameEventArgs>(GameEvents.Guards, OnGuards);

			// MaxValue means no load is scheduled, since Time.time never reaches it.
			_showGameOverTextTime = float.MaxValue;

			// The red fade layer is added up front so CameraFadeTo has a layer to fade in later.
			iTween.CameraFadeAdd(iTween.CameraTexture(Color.red));
		}

		private void OnGuards(GameEventArgs args)
		{
			Stubbers.gameObject.SetActive(true);
		}

		private void OnGameOver(GameEventArgs args)
		{
			Debug.Log("Game Over");

			iTween.MoveTo(TopPanel.gameObject,
			              iTween.Hash("islocal", true,
			                          "position", TopPanelFinalPosition,
			                          "easetype", iTween.EaseType.linear,
			                          "time", Duration));
			iTween.MoveTo(BottomPanel.gameObject,
			              iTween.Hash("islocal", true,
			                          "position", BottomPanelFinalPosition,
			                          "time", Duration,
			                          "easetype", iTween.EaseType.linear,
			                          "oncomplete", "ShowGameOverText"));

			iTween.CameraFadeTo(0.2f, Duration);

			// For example, with Duration 2 at time 30, the scene loads on the first frame at or
			// after 32.
			_showGameOverTextTime = Time.time + Duration;
		}

		public override void Update()
		{
			base.Update();

			if (Time.time >= _showGameOverTextTime)
			{
                ShowGameOverText();

				// Resetting stops the load from repeating on every later frame.
				_showGameOverTextTime = float.MaxValue;
			}
		}

		private void ShowGameOverText()
		{
			Application.LoadLevel("gameover");
		}
	}
}
