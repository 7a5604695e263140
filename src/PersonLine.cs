/*
 * Each frame casts a ray from the main camera through a fixed screen point. If it hits an object
 * with a Person component, that person's name, job, health and status appear in four labels;
 * otherwise the labels hide. While the game is neither paused nor in menu mode, releasing Space or
 * left click publishes PersonSelected for that person, which MenuManager uses to open its menu.
 */
using UnityEngine;
using Assets.Scripts.Events;
using Assets.Scripts.Utils;

namespace Assets.Scripts
{
    public class PersonLine : MonoBehaviourBase
    {
        private Person _selectedPerson;

        public Person Person;
        public UITexture LineTexture;
        public UILabel NameLabel;
        public UILabel JobLabel;
        public UILabel HealthLabel;
        public UILabel StatusLabel;

        public float UIScale;

        public bool IsVisible { get; set; }

        public void Update()
        {
            // The point is the horizontal centre, 500 pixels up from the bottom of the screen, and
            // the ray reaches at most 1000 units.
            Ray ray = Camera.main.ScreenPointToRay(new Vector3(Screen.width / 2, 500f));
            RaycastHit hit;

            // If the ray hits nothing, no one is selected and the labels hide.
            _selectedPerson = null;
            if (Physics.Raycast(ray, out hit, 1000f))
            {
                _selectedPerson = hit.transform.GetComponent<Person>();
            }

            if (_selectedPerson == null)
            {
                NameLabel.gameObject.SetActive(false);
                JobLabel.gameObject.SetActive(false);
                HealthLabel.gameObject.SetActive(false);
                StatusLabel.gameObject.SetActive(false);
            }
            else
            {
                NameLabel.gameObject.SetActive(true);
                JobLabel.gameObject.SetActive(true);
                HealthLabel.gameObject.SetActive(true);
                StatusLabel.gameObject.SetActive(true);
                NameLabel.text = _selectedPerson.Name;
                JobLabel.text = _selectedPerson.Job;
                HealthLabel.text = _selectedPerson.Health;
                StatusLabel.text = _selectedPerson.Status;
            }

            HandleInput();
        }

        void HandleInput()
        {
            // MenuManager raises IsMenuMode when its menu opens, which stops repeat selections
            // until the menu is cancelled.
            if (!GameInput.Instance.IsPaused && !GameInput.Instance.IsMenuMode && _selectedPerson != null)
            {
                if (Input.GetKeyUp(KeyCode.Space) || Input.GetMouseButtonUp(Consts.LeftMouseButton))
                {
                    GameEvents.PersonSelected.Publish(new GameEventArgs<Person>(_selectedPerson));
                }
            }
        }

        public void Activate(float left, float right)
        {
            // With left 2, right 5 and UIScale 10, the line sits at local x 20 and its texture is
            // scaled to 30 along x.
            Transform.SetLocalX(left * UIScale);
            LineTexture.transform.SetScaleX((right - left) * UIScale);

            gameObject.SetActive(true);

            IsVisible = true;
        }
    }
}
