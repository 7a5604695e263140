// Stand-in for the Unity engine's components and assets that the game uses: Camera, SphereCollider
// with Physics.Raycast, Rigidbody, AudioSource with AudioClip, and Texture2D. There is no renderer:
// a camera only projects, and an AudioSource writes what it plays.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    /// <summary>
    /// A perspective camera with a 60 degree vertical field of view over the whole screen, looking
    /// along its transform's forward.
    /// </summary>
    public class Camera : MonoBehaviour
    {
        private const float FieldOfView = 60f;

        public Rect rect = new Rect(0, 0, 1, 1);
        public float orthographicSize = 5f;

        /// <summary>
        /// The scene's first camera.
        /// </summary>
        public static Camera main
        {
            get { return Engine.Objects.Select(o => o.GetComponent<Camera>()).FirstOrDefault(c => c != null); }
        }

        /// <summary>
        /// Pixels from the screen's centre for a unit of sideways offset at a unit of depth.
        /// </summary>
        private static float Focal
        {
            get { return Screen.height / 2f / (float)Math.Tan(FieldOfView * Math.PI / 360); }
        }

        public Ray ScreenPointToRay(Vector3 position)
        {
            var rotation = transform.rotation;
            var direction = rotation * Vector3.forward * Focal
                            + rotation * Vector3.right * (position.x - Screen.width / 2f)
                            + rotation * Vector3.up * (position.y - Screen.height / 2f);
            return new Ray(transform.position, direction);
        }

        /// <summary>
        /// z is the depth in front of the camera.
        /// </summary>
        public Vector3 WorldToScreenPoint(Vector3 position)
        {
            var rotation = transform.rotation;
            var offset = position - transform.position;
            var depth = Vector3.Dot(offset, rotation * Vector3.forward);
            return new Vector3(Screen.width / 2f + Focal * Vector3.Dot(offset, rotation * Vector3.right) / depth,
                               Screen.height / 2f + Focal * Vector3.Dot(offset, rotation * Vector3.up) / depth,
                               depth);
        }
    }

    public class SphereCollider : Component
    {
        public float radius = 0.5f;
    }

    public struct RaycastHit
    {
        public Transform transform;
    }

    public static class Physics
    {
        /// <summary>
        /// The nearest sphere of an active object that the ray enters within the distance; a sphere
        /// that holds the ray's origin is not hit.
        /// </summary>
        public static bool Raycast(Ray ray, out RaycastHit hitInfo, float distance)
        {
            hitInfo = new RaycastHit();
            var nearest = distance;
            foreach (var collider in Engine.Objects.Where(o => o.activeInHierarchy).Select(o => o.GetComponent<SphereCollider>()))
            {
                if (collider == null) continue;
                var toCentre = collider.transform.position - ray.origin;
                var along = Vector3.Dot(toCentre, ray.direction);
                var square = collider.radius * collider.radius - (Vector3.Dot(toCentre, toCentre) - along * along);
                if (toCentre.magnitude <= collider.radius || along < 0 || square < 0) continue;

                var enter = along - (float)Math.Sqrt(square);
                if (enter <= nearest)
                {
                    nearest = enter;
                    hitInfo.transform = collider.transform;
                }
            }
            return hitInfo.transform != null;
        }
    }

    public class Rigidbody : Component
    {
        public Vector3 velocity;
    }

    public class AudioClip : Object
    {
    }

    /// <summary>
    /// The speakers: each clip played is written and kept.
    /// </summary>
    public class AudioSource : MonoBehaviour
    {
        public readonly List<string> Played = new List<string>();

        public void PlayOneShot(AudioClip clip)
        {
            Played.Add(clip.name);
            Console.WriteLine("Sound: " + clip.name);
        }
    }

    public class Texture2D : Object
    {
        public Color color;
    }
}
