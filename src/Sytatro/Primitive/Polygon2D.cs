using System.Collections.Generic;
using UnityEngine;

namespace Sytatro.Primitive
{
    /// <summary>
    /// A convex polygon in 2D, points in clockwise order.
    /// </summary>
    public class Polygon2D
    {
        private readonly List<Vector2> _points;

        private Polygon2D(List<Vector2> points)
        {
            _points = points;
        }

        public int Count
        {
            get { return _points.Count; }
        }

        public Vector2 this[int index]
        {
            get { return _points[index]; }
        }

        /// <summary>
        /// Box of the given size centred on the origin.
        /// </summary>
        public static Polygon2D Box(Vector2 size)
        {
            float x = size.x * 0.5f;
            float y = size.y * 0.5f;
            return new Polygon2D(new List<Vector2>
            {
                new Vector2(-x, -y), new Vector2(-x, y), new Vector2(x, y), new Vector2(x, -y)
            });
        }

        /// <summary>
        /// Moves the points from the transform's local space to world space.
        /// </summary>
        public void Transform(Transform transform)
        {
            for (int i = 0; i < _points.Count; i++)
            {
                _points[i] = transform.TransformPoint(_points[i]);
            }
        }

        public float Area
        {
            get { return Mathf.Abs(SignedArea()); }
        }

        /// <summary>
        /// The centroid; the mean of the points when the polygon has no area.
        /// </summary>
        public Vector2 Center
        {
            get
            {
                float area = SignedArea();
                Vector2 sum = Vector2.zero;
                if (Mathf.Abs(area) < 1e-8f)
                {
                    foreach (Vector2 p in _points)
                    {
                        sum += p;
                    }
                    return sum / Mathf.Max(1, _points.Count);
                }
                for (int i = 0; i < _points.Count; i++)
                {
                    Vector2 a = _points[i];
                    Vector2 b = _points[(i + 1) % _points.Count];
                    sum += (a + b) * Cross(a, b);
                }
                return sum / (6f * area);
            }
        }

        /// <summary>
        /// Cuts the polygon in two along a line through its centre, perpendicular to its longest
        /// extent (the farthest pair of points); result[0] and result[1] get the halves.
        /// </summary>
        public void Split(Polygon2D[] result)
        {
            Vector2 axis = Vector2.zero;
            for (int i = 0; i < _points.Count; i++)
            {
                for (int j = i + 1; j < _points.Count; j++)
                {
                    Vector2 d = _points[j] - _points[i];
                    if (d.sqrMagnitude > axis.sqrMagnitude)
                    {
                        axis = d;
                    }
                }
            }
            Vector2 center = Center;
            result[0] = Clip(center, axis);
            result[1] = Clip(center, -axis);
        }

        /// <summary>
        /// Fan triangulation: three points per triangle.
        /// </summary>
        public Vector2[] ToTriangles()
        {
            int count = Mathf.Max(0, _points.Count - 2);
            Vector2[] result = new Vector2[count * 3];
            for (int i = 0; i < count; i++)
            {
                result[i * 3] = _points[0];
                result[i * 3 + 1] = _points[i + 1];
                result[i * 3 + 2] = _points[i + 2];
            }
            return result;
        }

        /// <summary>
        /// The part on the side of the line through point where Dot(p - point, normal) is at most 0.
        /// </summary>
        private Polygon2D Clip(Vector2 point, Vector2 normal)
        {
            List<Vector2> result = new List<Vector2>();
            for (int i = 0; i < _points.Count; i++)
            {
                Vector2 a = _points[i];
                Vector2 b = _points[(i + 1) % _points.Count];
                float da = Vector2.Dot(a - point, normal);
                float db = Vector2.Dot(b - point, normal);
                if (da <= 0)
                {
                    result.Add(a);
                }
                if ((da < 0 && db > 0) || (da > 0 && db < 0))
                {
                    result.Add(a + (b - a) * (da / (da - db)));
                }
            }
            return new Polygon2D(result);
        }

        private float SignedArea()
        {
            float sum = 0;
            for (int i = 0; i < _points.Count; i++)
            {
                sum += Cross(_points[i], _points[(i + 1) % _points.Count]);
            }
            return sum * 0.5f;
        }

        private static float Cross(Vector2 a, Vector2 b)
        {
            return a.x * b.y - a.y * b.x;
        }
    }
}
