/*
 * Moves this object when a key is collected: on a KeyGot event carrying KEY6 it slides linearly to
 * x = -8 over ten seconds, keeping its current y and z.
 */
using Assets.Scripts.Events;
using Assets.Scripts.Utils;

namespace Assets.Scripts
{

	public class Door : CommandMonoBehaviour
	{
		public void Awake()
		{
			this.Subscribe<GameEventArgs<string>>(GameEvents.KeyGot, OnKeyGot);
		}

		private void OnKeyGot(GameEventArgs<string> args)
		{
			if (args.Value == Keys.KEY6)
			{
				iTween.MoveTo(gameObject,
				              iTween.Hash("position", new UnityEngine.Vector3(-8, Transform.position.y, Transform.position.z),
				                          "easetype", iTween.EaseType.linear,
				                          "time", 10));
			}
		}
	}

}
