// Stand-in for the Unity engine's static services: Screen, Input (state that the host sets for each
// frame), Time (advanced by Engine.Frame), Debug, Application, and the attributes the scripts carry.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public enum KeyCode
    {
        A,
        D,
        E,
        S,
        W,
        Space,
        Escape
    }

    public static class Screen
    {
        public static int width = 1920;
        public static int height = 1080;
        public static bool showCursor = true;
    }

    public static class Input
    {
        public static readonly HashSet<KeyCode> KeysHeld = new HashSet<KeyCode>();
        public static readonly HashSet<KeyCode> KeysReleased = new HashSet<KeyCode>();
        public static readonly HashSet<int> ButtonsReleased = new HashSet<int>();
        public static readonly Dictionary<string, float> Axes = new Dictionary<string, float>();

        public static Vector3 mousePosition;

        public static bool GetKey(KeyCode key)
        {
            return KeysHeld.Contains(key);
        }

        public static bool GetKeyUp(KeyCode key)
        {
            return KeysReleased.Contains(key);
        }

        public static bool GetMouseButtonUp(int button)
        {
            return ButtonsReleased.Contains(button);
        }

        public static float GetAxis(string axisName)
        {
            float value;
            // An axis name that was never set gives 0 here, while Unity throws an
            // ArgumentException for an axis that is not set up.
            return Axes.TryGetValue(axisName, out value) ? value : 0f;
        }
    }

    public static class Time
    {
        public static float time { get; internal set; }
        public static float deltaTime { get; internal set; }
    }

    public static class Debug
    {
        public static void Log(object message)
        {
            Console.WriteLine(message);
        }
    }

    public static class Application
    {
        /// <summary>
        /// The levels that the host can build, by name.
        /// </summary>
        public static readonly Dictionary<string, Action> Levels = new Dictionary<string, Action>();

        public static void LoadLevel(string name)
        {
            Engine.LoadLevel(name);
        }

        /// <summary>
        /// Writes the address; nothing is opened.
        /// </summary>
        public static void OpenURL(string url)
        {
            Console.WriteLine("Open URL: " + url);
        }
    }

    public class RequireComponent : Attribute
    {
        /// <summary>
        /// The type is ignored here; in Unity, the required component is added automatically.
        /// </summary>
        public RequireComponent(Type requiredComponent)
        {
        }
    }

    public class AddComponentMenu : Attribute
    {
        public AddComponentMenu(string menuName)
        {
        }
    }

    public class ExecuteInEditMode : Attribute
    {
    }
}
