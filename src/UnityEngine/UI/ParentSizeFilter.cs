/*
 * Sets its RectTransform's width and/or height to an integer multiple of the parent's, when
 * enabled and whenever ScreenEvent reports a resolution change. A scale of 2 under a parent 300
 * wide gives 600, and a scale of 0 gives 0. The parent must carry a RectTransform. The
 * subscription lasts from enable to disable, and the size is set through the current anchors.
 */
using UnityEngine;

namespace UnityEngine.UI
{
    [AddComponentMenu("Layout/Parent Size Fitter", 141)]
    [ExecuteInEditMode]
    [RequireComponent(typeof(RectTransform))]
    public class ParentSizeFilter : MonoBehaviour
    {
        [SerializeField] private bool m_followHorizontal;
        [SerializeField] private int m_horizontalScale;
        [SerializeField] private bool m_followVertical;
        [SerializeField] private int m_verticalScale;
		
        void OnEnable()
        {
            ScreenEvent.ResolutionChange += UpdateScale;
            UpdateScale();
        }
		
        void OnDisable()
        {
            ScreenEvent.ResolutionChange -= UpdateScale;
        }

        void UpdateScale()
        {
            RectTransform rectTransform = gameObject.GetComponent<RectTransform>();
            RectTransform parentRectTransform = transform.parent.GetComponent<RectTransform>();

            if (m_followHorizontal)
            {
                rectTransform.SetSizeWithCurrentAnchors(RectTransform.Axis.Horizontal, parentRectTransform.rect.width * m_horizontalScale);
            }

            if (m_followVertical)
            {
                rectTransform.SetSizeWithCurrentAnchors(RectTransform.Axis.Vertical, parentRectTransform.rect.height * m_verticalScale);
            }
        }
    }
}
