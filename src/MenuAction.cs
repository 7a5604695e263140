/*
 * Drives one entry of a person action menu: Activate shows it with the action's title, unselected;
 * Select highlights it green; while it is selected, releasing Space or the left mouse button runs
 * the action and then publishes MenuOk.
 */
using Assets.Scripts.Events;
using Assets.Scripts.Utils;
using UnityEngine;

namespace Assets.Scripts
{
	public class MenuAction : MonoBehaviourBase
	{
		private PersonAction _personAction;
		private bool _isSelected;

		public void Update()
		{
			if (_isSelected)
			{
				// Unity only calls Update while the object is active, so a deactivated entry never
				// reacts to input.
				if (Input.GetKeyUp(KeyCode.Space) ||
					Input.GetMouseButtonUp(Consts.LeftMouseButton))
				{
					_personAction.Activate();
					GameEvents.MenuOk.Publish(GameEventArgs.Empty);
				}
			}
		}

		public void Activate(PersonAction personAction)
		{
			gameObject.SetActive(true);
			_personAction = personAction;
			GetComponent<UILabel>().text = _personAction.Title;
			UnSelect();
		}

		public void Deactivate()
		{
			gameObject.SetActive(false);
			_personAction = null;
			_isSelected = false;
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
