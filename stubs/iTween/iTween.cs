// Stand-in for the iTween tweening library: MoveTo and the camera fade, at constant speed (linear is
// the one ease the game uses). Each tween is a behaviour on the object it moves, run by the engine's
// frames.
using System;
using System.Collections;
using UnityEngine;

public class iTween : MonoBehaviour
{
    public enum EaseType
    {
        linear
    }

    /// <summary>
    /// The overlay that CameraFadeAdd lays over the screen.
    /// </summary>
    public class CameraFade : MonoBehaviour
    {
        public Color color;
    }

    private static CameraFade _cameraFade;

    private Action<float> _step;
    private float _time;
    private float _elapsed;
    private string _onComplete;

    public static Hashtable Hash(params object[] args)
    {
        var hash = new Hashtable();
        for (int i = 0; i < args.Length; i += 2)
        {
            hash[args[i]] = args[i + 1];
        }
        return hash;
    }

    /// <summary>
    /// From where the object stands to "position" over "time" seconds, in local space when
    /// "islocal" is true; then "oncomplete" is sent to the object.
    /// </summary>
    public static void MoveTo(GameObject target, Hashtable args)
    {
        var transform = target.transform;
        var isLocal = true.Equals(args["islocal"]);
        var from = isLocal ? transform.localPosition : transform.position;
        var to = (Vector3)args["position"];
        Run(target, Convert.ToSingle(args["time"]), args["oncomplete"] as string, t =>
        {
            if (isLocal) transform.localPosition = Vector3.Lerp(from, to, t);
            else transform.position = Vector3.Lerp(from, to, t);
        });
    }

    public static Texture2D CameraTexture(Color color)
    {
        return new Texture2D { color = color };
    }

    /// <summary>
    /// The overlay starts clear.
    /// </summary>
    public static void CameraFadeAdd(Texture2D texture)
    {
        _cameraFade = new GameObject("iTween Camera Fade").AddComponent<CameraFade>();
        _cameraFade.color = new Color(texture.color.r, texture.color.g, texture.color.b, 0f);
    }

    public static void CameraFadeTo(float amount, float time)
    {
        var fade = _cameraFade;
        var from = fade.color.a;
        Run(fade.gameObject, time, null, t => fade.color.a = from + (amount - from) * t);
    }

    private static void Run(GameObject target, float time, string onComplete, Action<float> step)
    {
        var tween = target.AddComponent<iTween>();
        tween._time = time;
        tween._onComplete = onComplete;
        tween._step = step;
    }

    private void Update()
    {
        if (_step == null) return;

        _elapsed += Time.deltaTime;
        var t = Mathf.Min(_elapsed / _time, 1f);
        _step(t);
        if (t < 1f) return;

        _step = null;
        if (_onComplete != null) gameObject.SendMessage(_onComplete);
    }
}
