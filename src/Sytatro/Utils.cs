using UnityEngine;

namespace Sytatro
{
    public static class Utils
    {
        /// <summary>
        /// Destroy in play mode, DestroyImmediate in the editor (for [ExecuteInEditMode] renderers).
        /// </summary>
        public static void DestroyObject(Object obj)
        {
            if (obj == null)
            {
                return;
            }
            if (Application.isPlaying)
            {
                Object.Destroy(obj);
            }
            else
            {
                Object.DestroyImmediate(obj);
            }
        }
    }
}
