using System.Collections.Generic;
using UnityEngine;

namespace Sytatro.Render
{
	/// <summary>
	/// A bitmap font asset: material, metrics in texture pixels and the glyphs.
	/// </summary>
	public class GUIFont : ScriptableObject
	{
		[SerializeField]
		Material _material;

		[SerializeField]
		float _lineHeight;

		[SerializeField]
		float _baseLine;

		[SerializeField]
		float _spaceWidth;

		[SerializeField]
		List<FontChar> _chars = new List<FontChar>();

		public Material FontMaterial {
			get { return _material; }
		}

		public float LineHeight {
			get { return _lineHeight; }
		}

		public float BaseLine {
			get { return _baseLine; }
		}

		public float SpaceWidth {
			get { return _spaceWidth; }
		}

		/// <summary>
		/// Null for a character the font does not have.
		/// </summary>
		public FontChar this[char c] {
			get { return _chars.Find(x => x.Id == c); }
		}

		/// <summary>
		/// Width (sum of advances, SpaceWidth for missing characters) and height of one line.
		/// </summary>
		public Vector2 MeasureString (string text) {
			float width = 0;
			foreach (char c in text) {
				FontChar fontChar = this[c];
				width += fontChar != null ? fontChar.XAdvance : _spaceWidth;
			}
			return new Vector2(width, _lineHeight);
		}
	}
}
