using UnityEngine;

namespace Sytatro.Render
{
	[RequireComponent(typeof(MeshFilter))]
	public class Polygon2DRender : XBehaviour
	{
		Mesh _mesh;

		/// <summary>
		/// Builds a new mesh on every call, destroying the one before; the indexes come in order
		/// from VertexInfo, one per triangle corner.
		/// </summary>
		internal void CreateMesh (VertexInfo vertexes) {
			Utils.DestroyObject(_mesh);
			_mesh = new Mesh();
			_mesh.MarkDynamic();
			_mesh.vertices = vertexes.Vertexes;
			_mesh.uv = vertexes.UVs;
			_mesh.triangles = vertexes.Indexes;
			_mesh.Optimize();
			_mesh.RecalculateBounds();
			
			GetComponent<MeshFilter>().mesh = _mesh;
		}

		/// <summary>
		/// Keeps the mesh's existing color array and fills a fresh one only when it is missing or
		/// empty.
		/// </summary>
		internal void Colorize (Color newColor) {
			Color[] colors = _mesh.colors;
			if (colors == null || colors.Length == 0 && colors.Length != _mesh.vertexCount) {
				colors = new Color[_mesh.vertexCount];
			}
			for (int i = 0; i < colors.Length; i++) {
				colors[i] = newColor;
			}

			_mesh.colors = colors;
		}
	}
}
