/*
 * A person action that publishes its text through PersonExamined when activated; the one-argument
 * constructor gives it the title "Look".
 */
using Assets.Scripts.Events;
using Assets.Scripts.Utils;

namespace Assets.Scripts
{
	public class LookAtPersonAction : PersonAction
	{
		public LookAtPersonAction(string text)
		{
			Title = "Look";
			Text = text;
		}

		public LookAtPersonAction(string title, string text)
		{
			Title = title;
			Text = text;
		}

		public string Text { get; private set; }

		public override void OnActivate()
		{
			GameEvents.PersonExamined.Publish(new GameEventArgs<string>(Text));
		}
	}
}
