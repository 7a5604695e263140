// Stand-in for the Unity engine's player loop, for the host to call: it loads the levels that the
// host registers in Application.Levels and runs the frames. Awake, Start, Update, LateUpdate and the
// OnMouse messages are found by name, as the engine finds them.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public static class Engine
    {
        private static readonly List<MonoBehaviour> _behaviours = new List<MonoBehaviour>();
        private static bool _loading;
        private static bool _inFrame;
        private static string _pendingLevel;
        private static GameObject _hovered;

        /// <summary>
        /// The loaded scene's objects, in the order they were created.
        /// </summary>
        public static readonly List<GameObject> Objects = new List<GameObject>();

        internal static void Added(MonoBehaviour behaviour)
        {
            if (behaviour == null) return;
            _behaviours.Add(behaviour);
            Activated();
        }

        /// <summary>
        /// Outside a scene load, a behaviour gets Awake as soon as its object is active.
        /// </summary>
        internal static void Activated()
        {
            if (!_loading) AwakeActive();
        }

        private static void AwakeActive()
        {
            // Awake may create behaviours, and they are woken too.
            for (int i = 0; i < _behaviours.Count; i++)
            {
                var behaviour = _behaviours[i];
                if (!behaviour.awoken && behaviour.gameObject.activeInHierarchy)
                {
                    behaviour.awoken = true;
                    Send(behaviour, "Awake");
                }
            }
        }

        /// <summary>
        /// During a frame the level loads when the frame ends.
        /// </summary>
        public static void LoadLevel(string name)
        {
            if (_inFrame)
            {
                _pendingLevel = name;
                return;
            }

            Objects.Clear();
            _behaviours.Clear();
            _hovered = null;
            _loading = true;
            Application.Levels[name]();
            _loading = false;
            Debug.Log("Loaded level: " + name);

            AwakeActive();
            StartActive(_behaviours.ToList());
        }

        private static void StartActive(List<MonoBehaviour> behaviours)
        {
            foreach (var behaviour in behaviours.Where(b => b.awoken && !b.started && b.gameObject.activeInHierarchy))
            {
                behaviour.started = true;
                Send(behaviour, "Start");
            }
        }

        /// <summary>
        /// Runs one frame of the given length. Only behaviours that are active at its start take part
        /// in it, each while it is still active when its turn comes.
        /// </summary>
        public static void Frame(float deltaTime)
        {
            Time.deltaTime = deltaTime;
            Time.time += deltaTime;
            _inFrame = true;

            var running = _behaviours.Where(b => b.awoken && b.gameObject.activeInHierarchy).ToList();
            SendMouseMessages();
            StartActive(running);
            foreach (var method in new[] { "Update", "LateUpdate" })
            {
                foreach (var behaviour in running.Where(b => b.gameObject.activeInHierarchy))
                {
                    Send(behaviour, method);
                }
            }

            _inFrame = false;
            if (_pendingLevel != null)
            {
                var level = _pendingLevel;
                _pendingLevel = null;
                LoadLevel(level);
            }
        }

        /// <summary>
        /// OnMouseOver and OnMouseUp go to the object under the pointer, OnMouseExit to the one it
        /// has left.
        /// </summary>
        private static void SendMouseMessages()
        {
            RaycastHit hit;
            var camera = Camera.main;
            var hovered = camera != null && Physics.Raycast(camera.ScreenPointToRay(Input.mousePosition), out hit, float.PositiveInfinity)
                              ? hit.transform.gameObject
                              : null;

            if (_hovered != null && _hovered != hovered) _hovered.SendMessage("OnMouseExit");
            _hovered = hovered;
            if (hovered == null) return;

            hovered.SendMessage("OnMouseOver");
            if (Input.GetMouseButtonUp(0)) hovered.SendMessage("OnMouseUp");
        }

        /// <summary>
        /// An exception in a behaviour is logged, and the frame goes on.
        /// </summary>
        internal static void Send(MonoBehaviour behaviour, string methodName)
        {
            var method = behaviour.GetType().GetMethod(methodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic,
                                                        null, Type.EmptyTypes, null);
            try
            {
                if (method != null) method.Invoke(behaviour, null);
            }
            catch (TargetInvocationException e)
            {
                Debug.Log(e.InnerException);
            }
        }
    }
}
