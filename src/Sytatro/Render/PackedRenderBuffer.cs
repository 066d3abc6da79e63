/*
 * Packs the quads of many elements that share one material into a single mesh. PackedRender calls
 * StartUpdate, then UpdateElement for each element in draw order, then FinishUpdate, and each
 * element appends four vertices, uvs and colours. FinishUpdate alternates between two meshes, so
 * the mesh last handed to the MeshFilter is not the one being refilled.
 */
using UnityEngine;

namespace Sytatro.Render
{
	public class PackedRenderBuffer : XBehaviour
	{
		MeshFilter _meshFilter;
		MeshRenderer _renderer;

		int meshIndex = 0;
		Mesh[] _meshes = new Mesh[2];

		OptimizedList<int> _indexes = new OptimizedList<int>();
		OptimizedList<Vector3> _verts = new OptimizedList<Vector3>();
		OptimizedList<Color> _colors = new OptimizedList<Color>();
		OptimizedList<Vector2> _uvs = new OptimizedList<Vector2>();

		internal void SetupRenderer () {
			_meshFilter = GetComponent<MeshFilter>();
			_renderer = GetComponent<MeshRenderer>();
			if (_meshFilter == null) {
				_meshFilter = gameObject.AddComponent<MeshFilter>();
			}
			if (_renderer == null) {
				_renderer = gameObject.AddComponent<MeshRenderer>();
				_renderer.castShadows = false;
				_renderer.receiveShadows = false;
			}
			meshIndex = 0;
		}

		Mesh GetCurrentMesh () {
			return _meshes[meshIndex];
		}
		Mesh GetNextMesh () {
			meshIndex = 1 - meshIndex;
			var result = _meshes[meshIndex];
			if (result == null) {
				result = new Mesh();
				result.hideFlags = HideFlags.DontSave;
				result.MarkDynamic();
				_meshes[meshIndex] = result;
			}
			return result;
		}

		internal Material Material {
			get { return _renderer.sharedMaterial; }
			set { _renderer.sharedMaterial = value; }
		}

		/// <summary>
		/// Indexes are kept here; FinishUpdate only adds or cuts triangles when the quad count
		/// changes.
		/// </summary>
		internal void StartUpdate () {
			_colors.SetSizeDirty(0);
			_verts.SetSizeDirty(0);
			_uvs.SetSizeDirty(0);
		}

		internal void UpdateElement (PackedRenderElementBase element) {
			element.FillBuffer(_verts, _uvs, _colors);
		}

		internal void FinishUpdate () {
			int newSpriteCount = _verts.Count >> 2;
			int oldSpriteCount = _indexes.Count / 6;
			bool isNewTriangleList = newSpriteCount != oldSpriteCount;
			if (isNewTriangleList) {
				_indexes.Resize(newSpriteCount * 6, false);
				// Only quads past the old count get indexes: going from 3 to 5 quads writes
				// entries 18 to 29 over vertices 12 to 19.
				for (int i = oldSpriteCount; i < newSpriteCount; ++i) {
					int offset = i * 6;
					int vertexOffset = i * 4;
					this._indexes[offset++] = vertexOffset;
					this._indexes[offset++] = vertexOffset + 2;
					this._indexes[offset++] = vertexOffset + 1;
					this._indexes[offset++] = vertexOffset + 1;
					this._indexes[offset++] = vertexOffset + 2;
					this._indexes[offset++] = vertexOffset + 3;
				}
			}

			var mesh = GetNextMesh ();
			// The mesh being refilled was last filled two updates ago and may hold a different
			// vertex count, so its triangles are reset in that case too.
			isNewTriangleList |= mesh.vertexCount != newSpriteCount * 4;
			if (isNewTriangleList) {
				// Clearing first keeps old triangles from pointing past a shorter vertex array.
				mesh.Clear();
			}

			mesh.vertices = _verts.ToArray();
			mesh.colors = _colors.ToArray();
			mesh.uv = _uvs.ToArray();
			if (isNewTriangleList) {
				mesh.triangles = _indexes.ToArray();
			}
			mesh.RecalculateBounds();
			_meshFilter.mesh = mesh;
		}

		void OnDestroy () {
			Utils.DestroyObject(_meshes[0]);
			Utils.DestroyObject(_meshes[1]);
		}
	}
}
