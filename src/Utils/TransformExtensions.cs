using UnityEngine;

namespace Assets.Scripts.Utils
{
    public static class TransformExtensions
    {
        /// <summary>
        /// Sets only the x of the local position.
        /// </summary>
        public static void SetLocalX(this Transform transform, float x)
        {
            var position = transform.localPosition;
            position.x = x;
            transform.localPosition = position;
        }

        /// <summary>
        /// Sets only the x of the local scale.
        /// </summary>
        public static void SetScaleX(this Transform transform, float x)
        {
            var scale = transform.localScale;
            scale.x = x;
            transform.localScale = scale;
        }
    }
}
