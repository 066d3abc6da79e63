/*
 * Serializable settings for one hint table, edited in the inspector and read by Table.Set: text or
 * its localization id, position, font size, pointer anchor and a signed size.
 */
using UnityEngine;
using UnityEngine.UI;
using System;

namespace HintTable
{
    [Serializable]
    public class TableProperty
    {
        [SerializeField]
        private string name;

        [SerializeField][Multiline(3)]
        private string text;

        public string Text
        {
            get
            {
                return text;
            }

            set
            {
                text = value;
            }
        }

        [Tooltip("Change only x and y")]
        [SerializeField]
        private Vector3 position;

        public Vector3 Position
        {
            get
            {
                return position;
            }
        }

        [SerializeField]
        private string uniqueId;

        public string UniqueId
        {
            get
            {
                return uniqueId;
            }
        }

        [SerializeField]
        private string textId;

        public string TextId
        {
            get
            {
                return textId;
            }
        }

        /// <summary>
        /// Table.Set uses this as the Text's resizeTextMaxSize.
        /// </summary>
        [SerializeField]
        private int fontSize = 40;


        public int FontSize
        {
            get
            {
                return fontSize;
            }
        }

        [SerializeField]
        [Tooltip("Dont use MiddleCenter")]
        private TextAnchor lineAnchor;

        public TextAnchor LineAnchor
        {
            get
            {
                return lineAnchor;
            }
        }

        /// <summary>
        /// The sign mirrors the line horizontally through LocalScale, while the magnitude scales
        /// the line and, in Table.Set, its distance from the anchor.
        /// </summary>
        [Range(-2, 2)]
        [SerializeField]
        private float size = 1;

        public float Size
        {
            get
            {
                return size;
            }
        }

        public Vector3 LocalScale
        {
            get
            {
                // Example: size -1.5 gives (-1.5, 1.5, 1), a mirrored line that is not flipped
                // vertically.
                return new Vector3(size, Mathf.Abs(size), 1);
            }
        }
    }
}
