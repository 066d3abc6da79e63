/*
 * A box that counts hard hits from bodies other than debris, stepping through damage sprites; on
 * the final hit it calls SendAction with its mechanic type and replaces itself with debris. Pieces
 * come from repeatedly splitting the largest-area polygon in two, and each gets mass from its area
 * and a velocity away from the contact point.
 */
using UnityEngine;
using System.Collections.Generic;
using Sytatro.Primitive;

namespace Sytatro
{
	[RequireComponent(typeof(BoxCollider2D))]
	[ExecuteInEditMode]
	public class BreakableBox : MechanicBase
	{
		[SerializeField]
		private int _debrisesCount = 6;

		[SerializeField]
		private int _debrisesLifeTime = 5;

		[SerializeField]
		private int _minimalDestroySpeed = 1;

		[SerializeField]
		private string[] _stateSprites = new string[0];

		[SerializeField]
		private Sprite[] _sprites = new Sprite[0];

		private int _hitCount;

		#region public

		[SerializeField]
		private MechanicType type = MechanicType.BreakBox;

		#endregion

		#region Unity

		/// <summary>
		/// With ExecuteInEditMode this also runs in the editor, so the first sprite shows in the
		/// scene view.
		/// </summary>
		void Start()
		{
			_hitCount = 0;
			SetSprite(0);
		}

		void SetSprite(int index)
		{
			var sp = GetComponent<SpriteRenderer>();
			// An index past the end of _sprites leaves the current sprite unchanged.
			if (sp != null && _sprites != null && _sprites.Length > index)
			{
				sp.sprite = _sprites[index];
			}
		}

		void OnCollisionEnter2D(Collision2D collision)
		{
			var debris = collision.gameObject.GetComponent<Debris>();
			if (debris == null)
			{
				if (collision.relativeVelocity.magnitude > _minimalDestroySpeed)
				{
					_hitCount++;
					// Hits needed to break equal _stateSprites.Length: with three entries, hits 1
					// and 2 show sprites 1 and 2 and hit 3 breaks; an empty or null array breaks
					// on the first hit.
					if (_stateSprites != null && _hitCount < _stateSprites.Length)
					{
						SetSprite(_hitCount);
					}
					else
					{
						SendAction(type);
						Split(collision);
					}
				}
			}
		}

		#endregion

		#region methods

		internal void Split(Collision2D collision)
		{
			var polygons = new List<Polygon2D>();
			GeneratePolygons(polygons);
			var velocity = collision.relativeVelocity;
			var point = collision.contacts[0].point;

			CreateDebrises(polygons, point, velocity);
			Destroy(gameObject);
		}

		private void CreateDebrises(List<Polygon2D> polygons, Vector2 hitPoint, Vector2 velocity)
		{
			// Destroying the box takes effect at the end of the frame, so its collider is switched
			// off first to keep the overlapping pieces from hitting it.
			collider2D.enabled = false;

			var massDensity = 10f;
			var pixelsPerUnit = 1f;
			float speed = velocity.magnitude;
			foreach (var p in polygons)
			{
				var debr = CreateDebris(p);
				var rb = debr.rigidbody2D;
				// Mass is area times 10, e.g. 2.5 for a piece of area 0.25.
				rb.mass = p.Area * massDensity / pixelsPerUnit;
				rb.angularVelocity = Random.Range(-5f, 5f);
				rb.angularDrag = 0.1f;

				var dir = (Vector2)rb.transform.position;
				dir = (hitPoint - dir).normalized * speed;
				// The negated vector points from the hit point to the piece, so each piece flies
				// away from the contact at the impact speed.
				rb.velocity = -dir;
			}
		}

		private Debris CreateDebris(Polygon2D poly)
		{
			var uvRect = new Rect(0, 0, 1, 1);
			var meshFilter = GetComponent<MeshFilter>();
			if (meshFilter != null && meshFilter.mesh != null)
			{
				var uvs = meshFilter.mesh.uv;
				// The texture region takes uv 0 as origin, uv 1's x for width and uv 2's y for
				// height; without a MeshFilter the whole texture is used.
				uvRect.x = uvs[0].x;
				uvRect.y = uvs[0].y;
				uvRect.width = uvs[1].x - uvs[0].x;
				uvRect.height = uvs[2].y - uvs[0].y;
			}

			var spriteRenderer = GetComponent<SpriteRenderer>();
			var spriteColor = spriteRenderer == null ? Color.white : spriteRenderer.color;

			var debris = Debris.CreateDebris(poly, renderer.material, spriteColor, CachedTransform, uvRect, _debrisesLifeTime);
			return debris;
		}

		private void GeneratePolygons(List<Polygon2D> polygons)
		{
			polygons.Clear();

			var poly = Polygon2D.Box(Vector2.one);
			poly.Transform(CachedTransform);
			polygons.Add(poly);

			var res = new Polygon2D[2];
			// Each pass replaces one polygon with two, so _debrisesCount 6 needs five splits; a
			// count of 1 or less keeps the single box.
			while (polygons.Count < _debrisesCount)
			{
				var p = FindPolygonToSplit(polygons);
				p.Split(res);
				polygons.Remove(p);
				polygons.AddRange(res);
			}
		}

		private Polygon2D FindPolygonToSplit(List<Polygon2D> polygons)
		{
			var max = 0f;
			Polygon2D maxArea = null;

			foreach (var p in polygons)
			{
				var area = p.Area;
				if (area > max)
				{
					max = area;
					maxArea = p;
				}
			}

			return maxArea;
		}

		#endregion
	}
}
