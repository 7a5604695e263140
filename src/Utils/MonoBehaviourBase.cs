using UnityEngine;

namespace Assets.Scripts.Utils
{
    /// <summary>
    /// Common base component that caches its Transform and offers a typed Instantiate helper.
    /// </summary>
    public abstract class MonoBehaviourBase : MonoBehaviour
    {
        private Transform _transform;

        public Transform Transform
        {
            get
            {
                // The engine's transform is looked up only until the cache is filled.
                if (_transform == null)
                {
                    _transform = transform;
                }
                return _transform;
            }
        }

        protected T Instantiate<T>(Object obj) where T : Object
        {
            // The clone is cast directly, so an object that is not a T throws
            // InvalidCastException.
            return (T)Object.Instantiate(obj);
        }
    }
}
