/*
 * Creates physics-driven fragments from a 2D polygon and fades them out before destroying them.
 * Each factory builds a new GameObject with a renderer, a Polygon2DRender mesh tinted with the
 * original color, a polygon collider centered on the polygon, and a Rigidbody2D. The object is
 * placed on the Debris layer at the polygon center. Update then lowers the alpha over the last
 * part of the lifetime and destroys the object once that time has passed.
 */
using UnityEngine;
using Sytatro.Render;
using Sytatro.Primitive;

namespace Sytatro
{
    public class Debris : XBehaviour
    {
        /// <summary>
        /// Length, in seconds, of the fade at the end of each lifetime.
        /// </summary>
        static readonly float disappearTime = 1f;

        private float _timeToDestroy;
        private Polygon2DRender _polyRender;
        private Color _originalColor = Color.white; // стандартное значение: белый цвет (не влияет на исходник)

        internal static Debris CreateDebris(Polygon2D polygon, Material material, Color originalColor, Transform trans, Rect originalUVS, float lifeTime)
        {
            GameObject go = new GameObject();
            go.AddComponent<MeshFilter>();
            var render = go.AddComponent<MeshRenderer>();
            render.castShadows = false;
            render.receiveShadows = false;
            render.sharedMaterial = material;
            Debris debris = go.AddComponent<Debris>();
            // This stores an absolute destroy time; e.g. lifeTime 3 at Time.time 10 gives 13, with
            // fading starting at 12.
            debris._timeToDestroy = lifeTime + Time.time;
            debris._originalColor = originalColor;

            VertexInfo info = new VertexInfo(polygon, trans, originalUVS, 0f, true);
            debris._polyRender = go.AddComponent<Polygon2DRender>();

            debris._polyRender.CreateMesh(info);
            debris._polyRender.Colorize(debris._originalColor);


            PolygonCollider2D coll = go.AddComponent<PolygonCollider2D>();
            Vector2[] pol = new Vector2[polygon.Count];
            for (int i = 0; i < polygon.Count; i++)
            {
                // Collider points are made relative to the center because the object itself is
                // moved to the center below.
                pol[i] = polygon[i] - polygon.Center;
            }
            coll.points = pol;

            go.layer = (int)GameLayer.Debris;
            go.AddComponent<Rigidbody2D>();
            Vector3 pos = polygon.Center;
            // Keeps the source transform's depth.
            pos.z = trans.position.z;
            go.transform.position = pos;

            return debris;
        }

        internal static Debris CreateSpriteDebris(Polygon2D polygon, Sprite sprite, Color originalColor, Transform trans, Rect originalUVS, float lifeTime)
        {
            GameObject go = new GameObject();
            // Same as CreateDebris, but shows the sprite through a SpriteRenderer instead of a
            // MeshFilter and MeshRenderer with a material.
            var render = go.AddComponent<SpriteRenderer>();
            render.sprite = sprite;
            Debris debris = go.AddComponent<Debris>();
            debris._timeToDestroy = lifeTime + Time.time;
            debris._originalColor = originalColor;

            VertexInfo info = new VertexInfo(polygon, trans, originalUVS, 0f, true);
            debris._polyRender = go.AddComponent<Polygon2DRender>();

            debris._polyRender.CreateMesh(info);
            debris._polyRender.Colorize(debris._originalColor);


            PolygonCollider2D coll = go.AddComponent<PolygonCollider2D>();
            Vector2[] pol = new Vector2[polygon.Count];
            for (int i = 0; i < polygon.Count; i++)
            {
                pol[i] = polygon[i] - polygon.Center;
            }
            coll.points = pol;

            go.layer = (int)GameLayer.Debris;
            go.AddComponent<Rigidbody2D>();
            Vector3 pos = polygon.Center;
            pos.z = trans.position.z;
            go.transform.position = pos;

            return debris;
        }

        void Update()
        {
            float t = Time.time;
            // The comparison is strict, so at exactly the destroy time the object still fades, at
            // k 0, and is destroyed on a later frame.
            if (t > _timeToDestroy)
            {
                Destroy(gameObject);
            }
            else if (t > _timeToDestroy - disappearTime)
            {
                // k falls from 1 to 0 over the fade; e.g. 0.25 s left with a 1 s fade gives k
                // 0.25, so alpha is a quarter of the original.
                float k = (_timeToDestroy - t) / disappearTime;
                Color c = _originalColor;
                c.a *= k;
                _polyRender.Colorize(c);
            }
        }
    }
}
