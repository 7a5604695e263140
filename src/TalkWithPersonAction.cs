using Assets.Scripts.Events;
using Assets.Scripts.Utils;

namespace Assets.Scripts
{
    /// <summary>
    /// A person action titled "Talk" that hands its fixed conversation tree to listeners of
    /// TalkTreeActivated when activated.
    /// </summary>
    public class TalkWithPersonAction : PersonAction
    {
        private readonly TalkTree _talkTree;

        public TalkWithPersonAction(TalkTree talkTree)
        {
            Title = "Talk";
            _talkTree = talkTree;
        }

        public override void OnActivate()
        {
            GameEvents.TalkTreeActivated.Publish(new GameEventArgs<TalkTree>(_talkTree));
        }
    }
}
