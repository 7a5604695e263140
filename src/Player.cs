/*
 * Moves and turns the player each frame unless the game is paused or a menu is open, publishing
 * Moving on every frame a movement key is held.
 */
using Assets.Scripts.Events;
using UnityEngine;
using Assets.Scripts.Utils;

namespace Assets.Scripts
{
    public class Player : CommandMonoBehaviour
    {
        public float WalkSpeed;
        public float LookSpeed;
        public Rect MouseLookRect;

        public void Start()
        {
            Screen.showCursor = false;
        }

		public override void Update()
        {
            base.Update();

            // Clears any velocity the physics engine gave the body each frame, so only the
            // Translate calls below move it.
            rigidbody.velocity = Vector3.zero;

            if (!GameInput.Instance.IsPaused && !GameInput.Instance.IsMenuMode)
            {
                // Only one key applies per frame, checked in the order A, S, D, W, so a held A
                // overrides D. With WalkSpeed 3 and a 0.02 s frame, each step is 0.06 units.
                if (Input.GetKey(KeyCode.A))
                {
                    Transform.Translate(new Vector3(-1f, 0, 0) * Time.deltaTime * WalkSpeed, Space.Self);
                    GameEvents.Moving.Publish(GameEventArgs.Empty);
                }
                else if (Input.GetKey(KeyCode.S))
                {
                    Transform.Translate(new Vector3(0, -1, 0f) * Time.deltaTime * WalkSpeed, Space.Self);
                    GameEvents.Moving.Publish(GameEventArgs.Empty);
                }
                else if (Input.GetKey(KeyCode.D))
                {
                    // All four directions move along local axes, since Translate defaults to
                    // Space.Self.
                    Transform.Translate(new Vector3(1f, 0, 0f) * Time.deltaTime * WalkSpeed);
                    GameEvents.Moving.Publish(GameEventArgs.Empty);
                }
                else if (Input.GetKey(KeyCode.W))
                {
                    Transform.Translate(new Vector3(0, 1, 0f) * Time.deltaTime * WalkSpeed);
                    GameEvents.Moving.Publish(GameEventArgs.Empty);
                }

                HandleOnMouseRotation();
            }
        }

        private void HandleOnMouseRotation()
        {
            Transform.Rotate(0, 0, -Input.GetAxis("Mouse X") * LookSpeed);
        }
    }
}
