using Assets.Scripts.Events;
using Assets.Scripts.Utils;
using UnityEngine;

namespace Assets.Scripts
{
    /// <summary>
    /// Drives one entry of the talk menu: Activate fills and shows it, Select and UnSelect toggle
    /// its highlight, and Update reports the choice only while it is selected.
    /// </summary>
    public class TalkMenuAction : MonoBehaviourBase
    {
        private TalkPair _talkPair;
        private bool _isSelected;

        public void Update()
        {
            // The choice fires on key or button release, not on press.
            if (_isSelected && (Input.GetKeyUp(KeyCode.Space) || Input.GetMouseButtonUp(Consts.LeftMouseButton)))
            {
                // TalkPairSelected is published before MenuOk, so listeners see the chosen pair
                // before the confirm sound event.
                GameEvents.TalkPairSelected.Publish(new GameEventArgs<TalkPair>(_talkPair));
                GameEvents.MenuOk.Publish(GameEventArgs.Empty);
            }
        }

        public void Activate(TalkPair talkPair, int number)
        {
            _talkPair = talkPair;
            gameObject.SetActive(true);
            // GetComponentInChildren also searches this object, so the label may sit on it or on a
            // child; number 3 with question "Who?" reads "3. Who?".
            GetComponentInChildren<UILabel>().text = string.Format("{0}. {1}", number, _talkPair.Question);
            // Each activation starts unselected and white, even if the entry was highlighted
            // before.
            UnSelect();
        }

        public void Deactivate()
        {
            gameObject.SetActive(false);
            _isSelected = false;
            _talkPair = null;
        }

        public void Select()
        {
            GetComponent<UILabel>().color = Color.green;
            _isSelected = true;
        }

        public void UnSelect()
        {
            GetComponent<UILabel>().color = Color.white;
            _isSelected = false;
        }
    }
}
