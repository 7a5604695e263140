/*
 * Runs the interaction menu as a state machine over MenuState. Subscribed game events pick a
 * person, show a look text, open a talk tree or answer a chosen pair, and each fills the fixed
 * menu slots or the text label. Update then reads key and mouse releases each frame to confirm,
 * cancel or scroll. Text lines wait in a queue and appear one per confirm, and every state change
 * redraws through Reset. IsMenuMode is raised while a person's menu is open, which halts Player
 * movement and PersonLine selection.
 */
using System.Collections.Generic;
using System.Linq;
using Assets.Scripts.Events;
using UnityEngine;
using Assets.Scripts.Utils;

namespace Assets.Scripts
{
    public class MenuManager : CommandMonoBehaviour
    {
        /// <summary>
        /// Set by OnPersonSelected and cleared on cancel. SetPersonSelectedState and downward
        /// scrolling read it without a null check, so a person must be selected before those run.
        /// </summary>
        private Person _selectedPerson;
        /// <summary>
        /// Replaced by a chosen pair's Branch when it has one, so returning from an answer lists
        /// the branch's pairs instead of the original tree's.
        /// </summary>
        private TalkTree _selectedTalkTree;
        private MenuState _state;
        /// <summary>
        /// Lines waiting to be shown. ShowText dequeues one per call, and each new look text or
        /// answer clears the queue first, so lines from a cancelled answer never carry over.
        /// </summary>
        private Queue<string> _textQueue;

        /// <summary>
        /// Highlighted slot in MenuActions; the talk-menu index below works the same way. Both go
        /// back to 0 whenever a menu is rebuilt with at least one entry.
        /// </summary>
        private int _selectedMenuActionInd;
        private int _selectedTalkMenuActionInd;

        /// <summary>
        /// Only slots 0 to 2 are ever filled, so both arrays need at least three entries, and a
        /// fourth available action or pair is never shown.
        /// </summary>
        public MenuAction[] MenuActions;
        public TalkMenuAction[] TalkMenuActions;
        public UILabel TextLabel;
        public UILabel PersonNameLabel;
        public Transform PausePanel;

        public void Awake()
        {
            Subscribe<GameEventArgs<Person>>(GameEvents.PersonSelected, OnPersonSelected);
            Subscribe<GameEventArgs<string>>(GameEvents.PersonExamined, OnPersonExamined);
            Subscribe<GameEventArgs<TalkTree>>(GameEvents.TalkTreeActivated, OnTalkTreeActivated);
            Subscribe<GameEventArgs<TalkPair>>(GameEvents.TalkPairSelected, OnTalkPairSelected);
            Subscribe<GameEventArgs<bool>>(GameEvents.PauseStateChanged, OnPauseStateChanged);

            _state = MenuState.Moving;
            _textQueue = new Queue<string>();
        }

        public override void Update()
        {
            base.Update();

            HandleMouseButtons();
            HandleMouseScrollWheel();
        }

        private void HandleMouseButtons()
        {
            if (_state == MenuState.PersonSelected)
            {
                // E or right click closes the person menu entirely and leaves menu mode, so player
                // movement and person selection resume.
                if (Input.GetKeyUp(KeyCode.E) || Input.GetMouseButtonUp(Consts.RightMouseButton))
                {
                    Reset();
                    _selectedPerson = null;
                    _state = MenuState.Moving;
                    PersonNameLabel.gameObject.SetActive(false);
                    GameInput.Instance.IsMenuMode = false;

                    GameEvents.MenuCancel.Publish(GameEventArgs.Empty);

                    return;
                }
            }

            if (_state == MenuState.ShowLookText)
            {
                // Any of four inputs closes a look text. Cancel keys publish MenuCancel and
                // confirm keys publish MenuOk, and both return to the person's action list.
                if (Input.GetMouseButtonUp(Consts.LeftMouseButton) || Input.GetKeyUp(KeyCode.E) || Input.GetMouseButtonUp(Consts.RightMouseButton) || Input.GetKeyUp(KeyCode.Space))
                {
                    if (Input.GetKeyUp(KeyCode.E) || Input.GetMouseButtonUp(Consts.RightMouseButton))
                    {
                        GameEvents.MenuCancel.Publish(GameEventArgs.Empty);
                    }
                    else
                    {
                        GameEvents.MenuOk.Publish(GameEventArgs.Empty);
                    }

                    SetPersonSelectedState();

                    return;
                }
            }

            if (_state == MenuState.ShowTalkTree)
            {
                // Only cancel is handled here; a chosen question arrives through the
                // TalkPairSelected subscription instead.
                if (Input.GetKeyUp(KeyCode.E) || Input.GetMouseButtonUp(Consts.RightMouseButton))
                {
                    SetPersonSelectedState();

                    GameEvents.MenuCancel.Publish(GameEventArgs.Empty);

                    return;
                }
            }

            if (_state == MenuState.ShowAnswer)
            {
                if (Input.GetKeyUp(KeyCode.E) || Input.GetMouseButtonUp(Consts.RightMouseButton))
                {
                    // Exact match on the last line of PersonActionsStore.GetFinalBriefing.
                    // Cancelling on that line ends the game, while cancelling on any other line
                    // returns to the action list without showing the lines still queued.
                    if (TextLabel.text == "Rest in pieces.")
                    {
                        GameEvents.GameOver.Publish(GameEventArgs.Empty);
                        _state = MenuState.Moving;
                    }
                    else
                    {
                        SetPersonSelectedState();
                    }

                    GameEvents.MenuCancel.Publish(GameEventArgs.Empty);

                    return;
                }

                // Confirm steps through the queue. For an answer with two follow-up lines, the
                // answer shows at once, the next two clicks show the follow-ups, and the third
                // click returns to the current talk tree.
                if (Input.GetMouseButtonUp(Consts.LeftMouseButton) || Input.GetKeyUp(KeyCode.Space))
                {
                    GameEvents.MenuOk.Publish(GameEventArgs.Empty);

                    if (TextLabel.text == "Rest in pieces.")
                    {
                        GameEvents.GameOver.Publish(GameEventArgs.Empty);
                        _state = MenuState.Moving;
                    }
                    else if (_textQueue.Any())
                    {
                        ShowText();
                    }
                    else
                    {
                        SetShowTalkTreeState();
                    }
                }
            }
        }

        private void HandleMouseScrollWheel()
        {
            if (_state == MenuState.PersonSelected)
            {
                // Wheel up moves the highlight toward index 0 and stops there; at 0 it unselects
                // and reselects the same slot.
                if (Input.GetAxis("Mouse ScrollWheel") > 0f)
                {
                    MenuActions[_selectedMenuActionInd].UnSelect();
                    _selectedMenuActionInd = Mathf.Max(_selectedMenuActionInd - 1, 0);
                    MenuActions[_selectedMenuActionInd].Select();
                    return;
                }
                if (Input.GetAxis("Mouse ScrollWheel") < 0f)
                {
                    MenuActions[_selectedMenuActionInd].UnSelect();
                    // The upper bound comes from the live count of available actions, and the index
                    // never drops below 0, even with none.
                    _selectedMenuActionInd = Mathf.Max(Mathf.Min(_selectedMenuActionInd + 1, _selectedPerson.GetAvailableActions().Count - 1), 0);
                    MenuActions[_selectedMenuActionInd].Select();
                    return;
                }
            }
            else if (_state == MenuState.ShowTalkTree)
            {
                if (Input.GetAxis("Mouse ScrollWheel") > 0f)
                {
                    TalkMenuActions[_selectedTalkMenuActionInd].UnSelect();
                    _selectedTalkMenuActionInd = Mathf.Max(_selectedTalkMenuActionInd - 1, 0);
                    TalkMenuActions[_selectedTalkMenuActionInd].Select();
                    return;
                }
                if (Input.GetAxis("Mouse ScrollWheel") < 0f)
                {
                    TalkMenuActions[_selectedTalkMenuActionInd].UnSelect();
                    // Downward, the index stops at the last available pair: with two pairs and
                    // index 1, scrolling keeps it at 1.
                    _selectedTalkMenuActionInd = Mathf.Min(_selectedTalkMenuActionInd + 1, _selectedTalkTree.GetAvailablePairs().Count - 1);
                    TalkMenuActions[_selectedTalkMenuActionInd].Select();
                    return;
                }
            }
        }

        private void Reset()
        {
            // Every slot is deactivated, not just the filled ones, so a shorter new list leaves no
            // stale entries from the previous menu.
            foreach (MenuAction menuAction in MenuActions)
            {
                menuAction.Deactivate();
            }

            foreach (TalkMenuAction menuAction in TalkMenuActions)
            {
                menuAction.Deactivate();
            }

            TextLabel.gameObject.SetActive(false);
        }

        private void OnPersonSelected(GameEventArgs<Person> args)
        {
            _selectedPerson = args.Value;
            PersonNameLabel.text = _selectedPerson.Name;
            PersonNameLabel.gameObject.SetActive(true);

            SetPersonSelectedState();
        }

        private void SetPersonSelectedState()
        {
            Reset();
            _state = MenuState.PersonSelected;
            GameInput.Instance.IsMenuMode = true;

            // Recomputed on every return to this state, so an action unlocked by a key collected
            // during an answer appears the next time the list is built.
            var availableActions = _selectedPerson.GetAvailableActions();

            if (availableActions.Count > 0)
            {
                MenuActions[0].Activate(availableActions[0]);
                MenuActions[0].Select();

                _selectedMenuActionInd = 0;
            }
            if (availableActions.Count > 1)
            {
                MenuActions[1].Activate(availableActions[1]);
            }
            if (availableActions.Count > 2)
            {
                MenuActions[2].Activate(availableActions[2]);
            }
        }

        private void OnPersonExamined(GameEventArgs<string> args)
        {
            _state = MenuState.ShowLookText;

            _textQueue.Clear();
            // A look text is one line, so once ShowText dequeues it the queue is empty and the
            // next input closes it.
            _textQueue.Enqueue(args.Value);

            ShowText();
        }

        private void OnTalkTreeActivated(GameEventArgs<TalkTree> args)
        {
            _selectedTalkTree = args.Value;

            SetShowTalkTreeState();
        }

        private void SetShowTalkTreeState()
        {
            _state = MenuState.ShowTalkTree;

            Reset();

            var availablePairs = _selectedTalkTree.GetAvailablePairs();

            if (availablePairs.Count > 0)
            {
                TalkMenuActions[0].Activate(availablePairs[0], 1);
                TalkMenuActions[0].Select();

                _selectedTalkMenuActionInd = 0;
            }
            if (availablePairs.Count > 1)
            {
                TalkMenuActions[1].Activate(availablePairs[1], 2);
            }
            if (availablePairs.Count > 2)
            {
                TalkMenuActions[2].Activate(availablePairs[2], 3);
            }
        }

        private void OnTalkPairSelected(GameEventArgs<TalkPair> args)
        {
            // The branch is taken before the answer shows, so the later return to the talk tree
            // lists the branch. Without a branch, the same tree is listed again, re-filtered by
            // GetAvailablePairs.
            if (args.Value.Branch != null)
            {
                _selectedTalkTree = args.Value.Branch;
            }

            _state = MenuState.ShowAnswer;

            if (args.Value.RewardKey != null)
            {
                // The reward is collected as soon as the pair is chosen, before any answer line
                // shows, so menus rebuilt afterwards already see it.
                Keys.Collect(args.Value.RewardKey);
            }

            _textQueue.Clear();

            _textQueue.Enqueue(args.Value.Answer);

            if (args.Value.NextAnswers != null)
            {
                foreach (var answer in args.Value.NextAnswers)
                {
                    _textQueue.Enqueue(answer);
                }
            }

            ShowText();
        }

        private void ShowText()
        {
            Reset();
            // Dequeue needs a non-empty queue; every caller enqueues first or checks Any.
            TextLabel.text = _textQueue.Dequeue();
            TextLabel.gameObject.SetActive(true);

            // The Guards event fires when this line appears, and the queued lines after it still
            // follow on later confirms.
            if (TextLabel.text == "Guards!")
            {
                GameEvents.Guards.Publish(GameEventArgs.Empty);
            }
        }

        private void OnPauseStateChanged(GameEventArgs<bool> args)
        {
            PausePanel.gameObject.SetActive(args.Value);
        }
    }
}
