using UnityEngine;
using Sytatro.Render;

namespace Sytatro.Render
{
	/// <summary>
	/// A single atlas sprite drawn as a unit quad through PackedRender.
	/// </summary>
	[ExecuteInEditMode]
	public class PackedSprite : PackedRenderElementBase
	{
		[SerializeField]
		Atlas _atlas;

		[SerializeField]
		string _spriteName;

		Material _lastMaterial;

		AtlasSpriteInfo _spriteInfo;

		[SerializeField]
		Color _color = Color.white;

		public Atlas Atlas {
			get { return _atlas; }
			set { 
				_atlas = value;
				_isChanged = true;
				PrepareSpriteInfo();
			}
		}

		public string SpriteName {
			get { return _spriteName; }
			set { 
				_spriteName = value;
				_isChanged = true;
				PrepareSpriteInfo();
			}
		}

		public Color Color {
			get { return _color; }
			set { 
				_color = value;
				_isChanged = true;
			}
		}

		void Start () {
			PrepareSpriteInfo();
		}

		void OnValidate () {
			PrepareSpriteInfo();
		}

		/// <summary>
		/// With no atlas the sprite info is cleared but the last material is kept, so its old
		/// buffer can still be found. Only the first atlas sets the last material here; after
		/// that FillBuffer sets it to the material the sprite was drawn with.
		/// </summary>
		void PrepareSpriteInfo () {
			if (_atlas != null) {
				if (_lastMaterial == null)
					_lastMaterial = _atlas.AtlasMaterial;
				_spriteInfo = _atlas.GetSpriteTextureInfo(_spriteName);
			}
			else {
				_spriteInfo = null;
			}
		}

		internal override Material LastMaterial {
			get { return _lastMaterial; }
		}

		internal override Material Material {
			// Null until an atlas has been seen once, and while there is no atlas; otherwise it
			// follows the atlas's current material.
			get { return _lastMaterial == null || _atlas == null ? null : _atlas.AtlasMaterial; }
		}

		internal override void FillBuffer (OptimizedList<Vector3> verts, OptimizedList<Vector2> uvs, OptimizedList<Color> colors) {
			// With no sprite info nothing is written, and the element is dropped from its buffer
			// on the next rebuild.
			if (_spriteInfo != null) {
				var transform = CachedTransform;
				// The quad spans -0.5 to 0.5, so the transform scale sets the sprite size in world
				// units.
				var scale = 0.5f;

				// World-space positions are written because all sprites share one mesh on a
				// separate object.
				verts.Add(transform.TransformPoint(new Vector3(-scale, -scale, 0.0f)));
				verts.Add(transform.TransformPoint(new Vector3(scale, -scale, 0.0f)));
				verts.Add(transform.TransformPoint(new Vector3(-scale, scale, 0.0f)));
				verts.Add(transform.TransformPoint(new Vector3(scale, scale, 0.0f)));

				var uv = _spriteInfo.UVs;
				
				uvs.Add(new Vector2(uv.xMin, uv.yMin));
				uvs.Add(new Vector2(uv.xMax, uv.yMin));
				uvs.Add(new Vector2(uv.xMin, uv.yMax));
				uvs.Add(new Vector2(uv.xMax, uv.yMax));

				colors.Add (_color);
				colors.Add (_color);
				colors.Add (_color);
				colors.Add (_color);
			}
			_lastMaterial = Material;
			ResetChanged ();
		}
	}
}
