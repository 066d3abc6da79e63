/*
 * Turns a polygon into mesh data with no shared vertices: each triangle corner from ToTriangles
 * becomes its own vertex, so the index list is simply 0 to n-1.
 */
using UnityEngine;
using Sytatro.Primitive;

namespace Sytatro.Render
{
	public class VertexInfo
	{
		Vector3[] _vertexes;
		Vector2[] _uvs;
		int[] _indexes;

		internal VertexInfo (Polygon2D poly, Transform trans, Rect originalUV, float z, bool relativePolyCenter) {
            Vector2[] points = poly.ToTriangles();

            _vertexes = new Vector3[points.Length];
            _uvs = new Vector2[points.Length];
            _indexes = new int[points.Length];

            var polyCenter = relativePolyCenter ? poly.Center : Vector2.zero;

            float width = originalUV.width;
            float height = originalUV.height;

            for (int i = 0; i < points.Length; i++)
            {
                // Positions are shifted to the polygon's centre only when relativePolyCenter is
                // set; the UVs use the unshifted point.
                var newVertex = points[i] - polyCenter;
                _vertexes[i] = newVertex;
                _vertexes[i].z = z;

                // The unit square centred on trans maps onto originalUV: a local x of -0.5 gives
                // xMin, and 0.5 gives xMin plus width.
                var localCoord = trans.InverseTransformPoint(points[i]);
                _uvs[i].x = (localCoord.x + 0.5f) * width + originalUV.xMin;
                _uvs[i].y = (localCoord.y + 0.5f) * height + originalUV.yMin;
                _indexes[i] = i;
            }
		}

		internal Vector3[] Vertexes {
			get { return _vertexes; }
		}

		internal Vector2[] UVs {
			get { return _uvs; }
		}

		internal int[] Indexes {
			get { return _indexes; }
		}
	}

}
