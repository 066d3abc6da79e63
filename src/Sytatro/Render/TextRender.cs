/*
 * Builds one mesh for the text in Start, one quad per character, with glyph sizes and offsets from
 * the font scaled so one font line height is _fontMultiplier units tall. The whole string is
 * shifted by the chosen alignments and drawn with the font material. Nothing is built when the
 * font, its material or its texture is missing.
 */
using UnityEngine;

namespace Sytatro.Render
{
	[ExecuteInEditMode]
	[RequireComponent(typeof(MeshFilter))]
	[RequireComponent(typeof(MeshRenderer))]
	public class TextRender : MonoBehaviour
	{
		[SerializeField]
		HorizontalAlignment _horizontalAlignment;

		[SerializeField]
		GUIFont _font;

		[SerializeField]
		VerticalAlignment _verticalAlignment = VerticalAlignment.BaseLine;

		[SerializeField]
		string _text = string.Empty;

		[SerializeField]
		Color _color = Color.white;

		[SerializeField]
		float _fontMultiplier = 1.0f;

		void Awake () {

		}

		void Start () {
			CreateMesh ();
		}

		void CreateMesh () {
			if (_font != null && _font.FontMaterial != null && _font.FontMaterial.mainTexture != null) {
				int n = _text.Length;
				Vector3[] verts = new Vector3[n * 4];
				Color[] colors = new Color[n * 4];
				int[] tris = new int[n * 6];
				Vector2[] uvs = new Vector2[n * 4];

				// With a line height of 32 and a multiplier of 1 the scale is 1/32, so a glyph 16
				// pixels wide becomes 0.5 units.
				float scaleMult = 1.0f / _font.LineHeight * _fontMultiplier;
				Vector2 textSize = _font.MeasureString(_text)*scaleMult;
				float xOffset = 0;
				switch (_horizontalAlignment) {
				case HorizontalAlignment.Left:
					xOffset = 0;
					break;
				case HorizontalAlignment.Center:
					xOffset = -textSize.x / 2;
					break;
				case HorizontalAlignment.Right:
					xOffset = -textSize.x;
					break;
				}
				
				float yOffset = 0;
				// Glyphs hang down from yOffset, so Top leaves the text below zero, Bottom lifts
				// it by its full height and BaseLine lifts it by the scaled font baseline.
				switch (_verticalAlignment) {
				case VerticalAlignment.Top:
					yOffset = 0;
					break;
				case VerticalAlignment.Bottom:
					yOffset = textSize.y;
					break;
				case VerticalAlignment.Middle:
					yOffset = textSize.y/2;
					break;
				case VerticalAlignment.BaseLine:
					yOffset = _font.BaseLine * scaleMult;
					break;
				case VerticalAlignment.HalfBaseLine:
					yOffset = _font.BaseLine * scaleMult / 2;
					break;
				}

				float texWidth = _font.FontMaterial.mainTexture.width;
				float texHeight = _font.FontMaterial.mainTexture.height;
				
				for (int i = 0; i < n; i++) {
					int startElement = i * 4;
					int startIndex = i * 6;

					FontChar c = _font[_text[i]];
					if (c != null) {
						// Corners go top-left, top-right, bottom-right, bottom-left, and the
						// triangles 0,2,1 and 0,3,2 split the quad between them.
						verts[startElement] = new Vector3(
							xOffset + (float)c.XOffset * scaleMult,
							yOffset - (float)c.YOffset * scaleMult,
							0);
						verts[startElement+1] = verts[startElement];
						verts[startElement+1].x += c.Width * scaleMult;
						verts[startElement+2] = verts[startElement+1];
						verts[startElement+2].y -= c.Height * scaleMult;
						verts[startElement+3] = verts[startElement];
						verts[startElement+3].y -= c.Height * scaleMult;

						tris[startIndex+0] = startElement;
						tris[startIndex+1] = startElement+2;
						tris[startIndex+2] = startElement+1;
						tris[startIndex+3] = startElement;
						tris[startIndex+4] = startElement+3;
						tris[startIndex+5] = startElement+2;

						// V is flipped as 1 minus y over height, so a glyph y counted from the top
						// of the texture becomes v counted from its bottom.
						uvs[startElement] = new Vector2(c.X/texWidth, 1-c.Y/texHeight);
						uvs[startElement+1] = new Vector2((c.X+c.Width)/texWidth, 1 - c.Y/texHeight);
						uvs[startElement+2] = new Vector2((c.X+c.Width)/texWidth, 1-(c.Y+c.Height)/texHeight);
						uvs[startElement+3] = new Vector2(c.X/texWidth, 1-(c.Y+c.Height)/texHeight);
						colors[startElement] = colors[startElement+1] = colors[startElement+2] = 
							colors[startElement+3] = _color;

						xOffset += c.XAdvance * scaleMult;
					}
					else {
						xOffset += _font.SpaceWidth * scaleMult;
					}
				}

				Mesh mesh = new Mesh();
				mesh.MarkDynamic();
				mesh.vertices = verts;
				mesh.uv = uvs;
				mesh.colors = colors;
				mesh.triangles = tris;
				mesh.RecalculateBounds();
				
				MeshFilter filter = GetComponent<MeshFilter>();
				filter.mesh = mesh;

				MeshRenderer renderer = GetComponent<MeshRenderer>();
				renderer.material = _font.FontMaterial;
			}
		}

		enum HorizontalAlignment {
			Left,
			Center,
			Right
		}

		enum VerticalAlignment {
			Top,
			Middle,
			BaseLine,
			HalfBaseLine,
			Bottom,
		}
	}
}
