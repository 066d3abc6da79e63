/*
 * Fills a spawned hint table from a TableProperty: localized or inline text, world position, and a
 * pointer line placed on one edge or corner of the table. Three static lookups keyed by the same
 * anchor give the line's rotation, its anchor point and the inward direction of its offset.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;

namespace HintTable
{
    public class Table : MonoBehaviour
    {
        [SerializeField]
        private Text text;

        [SerializeField]
        private RectTransform line;

        /// <summary>
        /// Unit direction from the anchor point toward the table centre, scaled in Set by the
        /// absolute size times offset; MiddleCenter gives no offset.
        /// </summary>
        private static Dictionary<TextAnchor, Vector2> anchoredList =
            new Dictionary<TextAnchor, Vector2>()
        {
            {TextAnchor.LowerCenter, new Vector2( 0,  1)},
            {TextAnchor.LowerLeft,   new Vector2( 1,  1)},
            {TextAnchor.LowerRight,  new Vector2(-1,  1)},
            {TextAnchor.MiddleCenter,new Vector2( 0,  0)},
            {TextAnchor.MiddleLeft,  new Vector2( 1,  0)},
            {TextAnchor.MiddleRight, new Vector2(-1,  0)},
            {TextAnchor.UpperCenter, new Vector2( 0, -1)},
            {TextAnchor.UpperLeft,   new Vector2( 1, -1)},
            {TextAnchor.UpperRight,  new Vector2(-1, -1)},
        };

        /// <summary>
        /// Line anchor in normalized coordinates of the parent rect: 0 is left or bottom, 1 is
        /// right or top, 0.5 the middle.
        /// </summary>
        private static Dictionary<TextAnchor, Vector2> maxAnchoredList =
            new Dictionary<TextAnchor, Vector2>()
        {
            {TextAnchor.LowerCenter, new Vector2( 0.5F,  0)},
            {TextAnchor.LowerLeft,  new Vector2( 0,  0)},
            {TextAnchor.LowerRight,   new Vector2( 1,  0)},
            {TextAnchor.MiddleCenter,new Vector2( 0.5F,  0.5F)},
            {TextAnchor.MiddleLeft, new Vector2( 0,  0.5F)},
            {TextAnchor.MiddleRight,  new Vector2( 1, 0.5F)},
            {TextAnchor.UpperCenter, new Vector2( 0.5F, 1)},
            {TextAnchor.UpperLeft, new Vector2( 0, 1)},
            {TextAnchor.UpperRight,   new Vector2( 1, 1)},
        };

        /// <summary>
        /// Every TextAnchor value has an entry in all three lookups, so the dictionary reads in Set
        /// always find a key.
        /// </summary>
        private static Dictionary<TextAnchor, Vector3> rotation =
            new Dictionary<TextAnchor, Vector3>()
        {
            {TextAnchor.LowerCenter, new Vector3(0, 0, 0)}, // 0 +
            {TextAnchor.LowerRight, new Vector3(0, 0, 45)}, // 45 +
            {TextAnchor.MiddleRight, new Vector3(0, 0, 90)}, // 90 +
            {TextAnchor.UpperRight, new Vector3(0, 0, 135)}, // 135 +
            {TextAnchor.UpperCenter, new Vector3(0, 0, 180)}, // 180 +
            {TextAnchor.UpperLeft, new Vector3(0, 0, 225)}, // 225 +
            {TextAnchor.MiddleLeft, new Vector3(0, 0, 270)}, // 270 +
            {TextAnchor.LowerLeft, new Vector3(0, 0, 315)}, // 315 +
            {TextAnchor.MiddleCenter, new Vector3(0, 0, 0)} 
        };

        public Table Set(TableProperty element, int offset)
        {
            // Set the text
            string _text = LocaleManager.GetTableText(element.TextId);
            // A null result from LocaleManager means no translation, so the inline Text is shown
            // instead.
            text.text = _text != null ? _text : element.Text;
            text.resizeTextMaxSize = element.FontSize;

            // Set directions
            line.eulerAngles = rotation[element.LineAnchor];

            // Set position
            transform.position = element.Position;
            // Example: LowerRight, size -1.5, offset 20 gives 1.5 * 20 * (-1, 1) = (-30, 30),
            // anchored at (1, 0) and rotated 45 degrees.
            line.anchoredPosition = Mathf.Abs(element.Size) * offset
                * anchoredList[element.LineAnchor];

            // Set local
            line.anchorMax = maxAnchoredList[element.LineAnchor];
            line.anchorMin = maxAnchoredList[element.LineAnchor];
            line.localScale = element.LocalScale;

            // Returns itself so calls can be chained.
            return this;
        }
    }
}
