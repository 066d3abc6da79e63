using UnityEngine;

namespace Sytatro
{
    /// <summary>
    /// MonoBehaviour that keeps its own transform, readable by other objects as CachedTransform.
    /// </summary>
    public class XBehaviour : MonoBehaviour
    {
        private Transform _cachedTransform;

        public Transform CachedTransform
        {
            get
            {
                if (_cachedTransform == null)
                {
                    _cachedTransform = transform;
                }
                return _cachedTransform;
            }
        }
    }
}
