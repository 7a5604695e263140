/*
 * Spins the object around its local z axis at RotationSpeed degrees per second, scaled by frame
 * time so the rate is frame-rate independent.
 */
using Assets.Scripts.Utils;
using UnityEngine;

namespace Assets.Scripts
{
    public class RotationBehaviour : MonoBehaviourBase
    {
        public float RotationSpeed = 10f;

        public void Update()
        {
            transform.Rotate(Vector3.forward, RotationSpeed * Time.deltaTime);
        }
    }
}
