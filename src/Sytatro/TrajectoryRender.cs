/*
 * Draws a predicted flight path as a row of square dots in a mesh. The path is built by stepping
 * gravity and drag with the fixed time step until a qualifying hit or a length limit; it can gain
 * a bounce segment, and dots are then spaced evenly along it. An offset that grows each frame
 * shifts the dots so they appear to travel. The mesh alternates between two buffers on each
 * update. When the player leaves the Targeting state, the offset resets and, if the setting asks,
 * the path hides. Lengths and options come from SettingInfo.i.
 */
using UnityEngine;
using System.Collections.Generic;

namespace Sytatro
{
	[RequireComponent(typeof(MeshRenderer))]
	[RequireComponent(typeof(MeshFilter))]
	public class TrajectoryRender : MonoBehaviour
	{
		static float MaxLength {
			get { return SettingInfo.i.maxTargetLineLength; }
		}

		static bool HideTargetLine { 
			get { return SettingInfo.i.hideTargetLine; }
		}

		[SerializeField] private float _startSize = 0.25f;
		[SerializeField] private float _endSize = 0.25f;
		[SerializeField] private Color _startColor = Color.white;
		[SerializeField] private Color _endColor = Color.white;
		/// <summary>
		/// World distance between neighbouring dots; _speed is how fast the leading offset grows
		/// per second.
		/// </summary>
		[SerializeField] private float _distance = 0.5f;
		[SerializeField] private float _speed = 0.05f;

		private MeshFilter _meshFilter;
		private MeshRenderer _renderer;
		private int _meshIndex;
		private Mesh[] _meshes = new Mesh[2];
		/// <summary>
		/// Distance from the ball to the first dot, kept within 0.._distance so the dots loop
		/// smoothly.
		/// </summary>
		private float _lastDisplace;
		private OptimizedList<Vector3> _points = new OptimizedList<Vector3>();
		private OptimizedList<int> _indexes = new OptimizedList<int>();
		private OptimizedList<Vector3> _verts = new OptimizedList<Vector3>();
		private OptimizedList<Color> _colors = new OptimizedList<Color>();
		private OptimizedList<Vector2> _uvs = new OptimizedList<Vector2>();

		/// <summary>
		/// Last point of the main path before any bounce points are added: the hit point, or where
		/// the length limit ran out.
		/// </summary>
		public Vector3 raycastPoint { get; private set; }

		private void Awake()
		{
			_meshFilter = GetComponent<MeshFilter>();
			_renderer = GetComponent<MeshRenderer>();
		}
		
		private void OnEnable()
		{
			Player.StateAction += StateUpdate;
		}
		
		private void OnDisable()
		{
			Player.StateAction -= StateUpdate;
		}

		void StateUpdate(States prev, States curr)
		{
			if (prev == States.Targeting)
			{
				if (HideTargetLine)
				{
					Hide();
				}
				_lastDisplace = 0;
			}
		}
		
		internal void Hide()
		{
			_renderer.enabled = false;
		}

		internal void UpdatePoints(Rigidbody2D ball, Vector2 force)
		{
			// Only the circle-cast overload fills ray and velocity; on the line-cast path ray
			// keeps a null collider, so no bounce is added.
			RaycastHit2D ray = new RaycastHit2D();
			Vector2 velocity = Vector2.zero;
			
			if (SettingInfo.i.useCircleShapeForRaycast)
			{
				_points = GetRaycastPoints(MaxLength, ball, force, SettingInfo.i.characterRadius, ref ray, ref velocity);
			}
			else
			{
				_points = GetRaycastPoints(MaxLength, ball, force);
			}
			
			raycastPoint = _points[_points.Count - 1];

			if (SettingInfo.i.usingRicoshet && ray.collider != null)
			{
				_points.AddRange(GetRicoshetPoints(5f, ball, ray, velocity, raycastPoint));
			}

			// Counted after the bounce points are appended, so it includes them.
			int raycastPointsCount = _points.Count;

			_lastDisplace += _speed * Time.deltaTime;
			// Wraps the offset back into range: with _distance 0.5, an offset of 0.52 becomes
			// 0.02.
			while (_lastDisplace > _distance)
			{
				_lastDisplace -= _distance;
			}

			OptimizedList<Vector2> finalPoints = GetFinalPoints(raycastPointsCount, ball.transform.position, _lastDisplace, _points);
			
			
			if (finalPoints.Count == 0)
			{
				_meshFilter.mesh = null;
				Hide();
				return;
			}
			
			// Each dot is one quad: 4 vertices and 2 triangles of 3 indexes.
			int indexesCount = finalPoints.Count * 6;
			int vertexCount = finalPoints.Count * 4;

			// Index and UV data depend only on the quad count, so they are refilled only when the
			// count changes, and only from the first quad that did not exist before.
			if (indexesCount != _indexes.Count)
			{
				int startQuadCount = _uvs.Count >> 2;
				
				_indexes.Resize(indexesCount);
				_uvs.Resize(vertexCount);

				for (int i = startQuadCount; i < finalPoints.Count; i++)
				{
					int indexesIndex = i * 6;
					int uvsIndex = i * 4;

					// Triangles (0,2,1) and (1,2,3) cover a quad whose corners GetVert writes as
					// bottom-left, bottom-right, top-left, top-right.
					_indexes[indexesIndex++] = uvsIndex;
					_indexes[indexesIndex++] = uvsIndex + 2;
					_indexes[indexesIndex++] = uvsIndex + 1;

					_indexes[indexesIndex++] = uvsIndex + 1;
					_indexes[indexesIndex++] = uvsIndex + 2;
					_indexes[indexesIndex++] = uvsIndex + 3;

					_uvs[uvsIndex++] = new Vector2(0.0f, 0.0f);
					_uvs[uvsIndex++] = new Vector2(1.0f, 0.0f);
					_uvs[uvsIndex++] = new Vector2(0.0f, 1.0f);
					_uvs[uvsIndex++] = new Vector2(1.0f, 1.0f);
				}
			}

			_colors = GetColor(finalPoints.Count, _startColor, _endColor);
			_verts = GetVert(finalPoints.Count, _startSize, _endSize, finalPoints);

			Mesh mesh = GetCurrentMesh();

			// Clearing only when the vertex count changes lets the old triangles and UVs stay
			// valid otherwise; each buffer compares its own count.
			bool vertexCountChanged = mesh.vertexCount != vertexCount;
			if (vertexCountChanged)
			{
				mesh.Clear();
			}

			// Vertices go in before triangles so that, after a clear, the new indexes refer to
			// vertices that exist.
			mesh.vertices = _verts.ToArray();
			mesh.colors = _colors.ToArray();
			
			if (vertexCountChanged)
			{
				mesh.uv = _uvs.ToArray();
				mesh.triangles = _indexes.ToArray();
			}
			
			mesh.RecalculateBounds();
			_meshFilter.mesh = mesh;
			
			_renderer.enabled = true;
		}

		private OptimizedList<Color> GetColor(int count, Color startColor, Color endColor)
		{
			OptimizedList<Color> colors = new OptimizedList<Color>();
			colors.SetSizeDirty(count * 4);

			for (int i = 0; i < count; i++)
			{
				// The blend uses i/count, so the last dot stops short of endColor: 4 dots get 0,
				// 0.25, 0.5 and 0.75.
				float lerp =  (float)i / count;
				Color color = startColor;
				if (color != endColor)
				{
					color.r = Mathf.Lerp(color.r, endColor.r, lerp);
					color.g = Mathf.Lerp(color.g, endColor.g, lerp);
					color.b = Mathf.Lerp(color.b, endColor.b, lerp);
					color.a = Mathf.Lerp(color.a, endColor.a, lerp);
				}

				int index = i * 4;
				colors[index + 3] = 
					colors[index + 2] = 
						colors[index + 1] = 
							colors[index] = color;
			}
			
			return colors;
		}
		
		private OptimizedList<Vector3> GetVert(int count, float startSize, float endSize, OptimizedList<Vector2> finalPoints)
		{
			OptimizedList<Vector3> verts = new OptimizedList<Vector3>();
			verts.SetSizeDirty(count * 4);
			
			for (int i = 0; i < count; i++)
			{
				float lerp = (float)i / count;

				int index = i * 4;

				float size = Mathf.Lerp(startSize, endSize, lerp) * 0.5f;
				// Dots are world positions, turned into this object's local space because mesh
				// vertices are local.
				Vector3 localPoint = transform.InverseTransformPoint(finalPoints[i]);
				verts[index++] = new Vector3(localPoint.x - size, localPoint.y - size, 0.1f);
				verts[index++] = new Vector3(localPoint.x + size, localPoint.y - size, 0.1f);
				verts[index++] = new Vector3(localPoint.x - size, localPoint.y + size, 0.1f);
				verts[index++] = new Vector3(localPoint.x + size, localPoint.y + size, 0.1f);
			}

			return verts;
		}

		OptimizedList<Vector3> GetRaycastPoints(float maxLength, Rigidbody2D ball, Vector2 force)
		{
			// The force acts for one fixed step only. Every later step adds gravity, removes the
			// drag share (drag times step, clamped to 0..1) and then moves by velocity times the
			// step.
			Vector2 acceleration = force / ball.mass;
			Vector2 velocity = ball.velocity;
			Vector2 position = ball.transform.position;

			OptimizedList<Vector3> points = new OptimizedList<Vector3>();
			points[0] = position;

			float delta = Time.fixedDeltaTime;
			float drag = Mathf.Clamp(ball.drag * delta, 0, 1);

			float rayLength = 0;
			velocity += acceleration * delta;
			
			int i = 0;
			bool success = false;
			
			while (rayLength < maxLength && success == false)
			{
				velocity += Physics2D.gravity * delta;
				velocity -= drag * velocity;
				
				Vector2 displace = velocity * delta;
				Vector2 end = position + displace;
				
				float value = displace.magnitude;
				
				// Layer 0 always blocks the path; layer 10 blocks it only while the step moves
				// downward.
				int layerMask = 1;
				if (displace.y < 0)
				{
					layerMask |= (1 << 10);
				}
				
				RaycastHit2D ray = Physics2D.Linecast(position, end, layerMask);
				
				// A hit counts only if it is not the player's own body, not the collider the
				// player is stuck to, and not a trigger.
				success = ray.collider != null && ray.rigidbody != Player.Instance.Body;
				if (success && Player.Instance.IsSticked && Player.Instance.CurrentSticker != null)
				{
					success = Player.Instance.CurrentSticker.Collider != ray.collider;
				}
				if (ray.collider != null && ray.collider.isTrigger)
				{
					success = false;
				}
				if (success)
				{
					// On a hit the step ends at the contact point, and the loop stops.
					end = ray.point;
				}
				
				position = end;
				rayLength += value;
				points[i] = position;
				i++;
			}

			return points;
		}

		OptimizedList<Vector3> GetRaycastPoints(float maxLength, Rigidbody2D ball, Vector2 force, float radius, ref RaycastHit2D ray, ref Vector2 velocity)
		{
			Vector2 acceleration = force / ball.mass;
			velocity = ball.velocity;
			Vector2 position = ball.transform.position;

			OptimizedList<Vector3> points = new OptimizedList<Vector3>();
			points[0] = position;
			
			float delta = Time.fixedDeltaTime;
			float drag = Mathf.Clamp(ball.drag * delta, 0, 1);
			
			float rayLength = 0;
			velocity += acceleration * delta;
			
			int i = 0;
			bool success = false;
			
			while (rayLength < maxLength && success == false)
			{
				velocity += Physics2D.gravity * delta;
				velocity -= drag * velocity;
				
				Vector2 displace = velocity * delta;
				Vector2 end = position + displace;
				
				float value = displace.magnitude;
				

				int layerMask = 1;

				// With a zero direction the cast tests overlap at the current position before the
				// step. The path still moves one step further, so the last point lies one step
				// past the overlap. ray keeps the final cast result for the bounce.
				ray = Physics2D.CircleCast(position, radius, Vector2.zero, float.PositiveInfinity, layerMask);
				
				success = ray.collider != null && ray.rigidbody != Player.Instance.Body;
				if (success && Player.Instance.IsSticked && Player.Instance.CurrentSticker != null)
				{
					success = Player.Instance.CurrentSticker.Collider != ray.collider;
				}
				if (ray.collider != null && ray.collider.isTrigger)
				{
					success = false;
				}
				
				position = end;
				rayLength += value;
				points[i] = position;
				i++;
			}

			return points;
		}

		OptimizedList<Vector3> GetRicoshetPoints(float maxLength, Rigidbody2D ball, RaycastHit2D ray, Vector2 velocity, Vector2 position)
		{
			// A trampoline supplies the outgoing velocity; otherwise a bouncy material reflects it
			// about the normal, scaled by bounciness. Without either, there is no bounce: velocity
			// (3,-4), normal (0,1) and bounciness 0.5 give (1.5,2).
			Trampoline trampoline = ray.collider.GetComponent<Trampoline>();
			if (trampoline != null)
			{
				velocity = trampoline.GetVelocityForRigidbody(ball, velocity, ray.normal, Time.fixedDeltaTime);
			}
			else
			{
				if (ray.collider.sharedMaterial != null && ray.collider.sharedMaterial.bounciness > 0)
				{
					velocity = Vector3.Reflect(velocity, ray.normal) * ray.collider.sharedMaterial.bounciness;
				}
				else
				{
					return new OptimizedList<Vector3>();
				}
			}

			OptimizedList<Vector3> points = new OptimizedList<Vector3>();
			points[0] = position;
			
			float delta = Time.fixedDeltaTime;
			float drag = Mathf.Clamp(ball.drag * delta, 0, 1);
			
			float rayLength = 0;

			int i = 0;
			// The bounce segment ignores collisions and runs until its own length limit is used
			// up.
			while (rayLength < maxLength)
			{
				velocity += Physics2D.gravity * delta;
				velocity -= drag * velocity;
				
				Vector2 displace = velocity * delta;
				Vector2 end = position + displace;
				
				float value = displace.magnitude;
				
				position = end;
				rayLength += value;
				points[i] = position;
				i++;
			}

			return points;
		}

		/// <summary>
		/// Walks the polyline from startPosition, skipping index 0. It places a dot after
		/// lasdtDisplace of path, then one every _distance; any whole segment shorter than the
		/// distance left is consumed. On the last segment, one dot is placed if it fits and then i
		/// is set to count, ending the walk. With points 1 and 2 on a line from 0, offset 0.3 and
		/// spacing 0.5, dots land at 0.3, 0.8 and 1.3.
		/// </summary>
		OptimizedList<Vector2> GetFinalPoints(int count, Vector2 startPosition, float lasdtDisplace, OptimizedList<Vector3> basePoints)
		{
			OptimizedList<Vector2> finalPoints = new OptimizedList<Vector2>();

			int i = 1;
			float displace = lasdtDisplace;
			float currentLength = 0;
			while (i < count)
			{
				Vector2 currentPoint = basePoints[i];

				Vector2 temp = currentPoint - startPosition;
				float value = temp.magnitude;
				while (displace > value && i < count - 1)
				{
					displace -= value;
					startPosition = currentPoint;
					i++;

					currentPoint = basePoints[i];
					temp = currentPoint - startPosition;
					value = temp.magnitude;
				}

				if (i == count - 1)
				{
					if (displace > value)
					{
						break;
					}
					i = count;
				}

				temp = temp.normalized;
				currentPoint = startPosition + temp * displace;

				finalPoints.Add(currentPoint);
				currentLength += displace;

				startPosition = currentPoint;
				displace = _distance;
			}

			return finalPoints;
		}
		
		void GetVelocityForTrampline(Trampoline trampoline)
		{
			
		}
		
		/// <summary>
		/// Alternates between two meshes so the one being filled is not the one the filter showed
		/// last; each is created on first use, marked dynamic for frequent rewrites and kept out of
		/// saved scenes.
		/// </summary>
		private Mesh GetCurrentMesh()
		{
			_meshIndex = 1 - _meshIndex;
			
			Mesh mesh = _meshes[_meshIndex];
			if (mesh == null)
			{
				mesh = new Mesh();
				mesh.MarkDynamic();
				mesh.hideFlags = HideFlags.DontSave;
				_meshes[_meshIndex] = mesh;
			}

			return mesh;
		}

		/// <summary>
		/// Releases both mesh buffers with the object.
		/// </summary>
		private void OnDestroy()
		{
			Utils.DestroyObject(_meshes[0]);
			Utils.DestroyObject(_meshes[1]);
		}
	}
}
