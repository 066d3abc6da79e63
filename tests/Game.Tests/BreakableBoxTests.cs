/*
 * Tests the breakable box and the Polygon2D and OptimizedList types, each test building its
 * objects directly inside GameRun.Launch without booting the game. The first test drives
 * BreakableBox with collision messages. It then checks the debris pieces: their mass, outward
 * speed, meshes, colliders, layer and fade-out over Host time. The second test transforms, splits
 * and triangulates a Polygon2D and checks that area is conserved at every step. The third test
 * checks how OptimizedList grows on indexed writes and what Resize, SetSizeDirty and AddRange
 * leave in it.
 */
using System.Linq;
using Sytatro;
using Sytatro.Primitive;
using UnityEngine;
using Xunit;

public class BreakableBoxTests
{
    [Fact]
    public void HardHitsStepTheSpritesThenShatterTheBoxIntoDebrisThatFadeAway()
    {
        GameRun.Launch(() =>
        {
            var go = new GameObject("box");
            var view = go.AddComponent<SpriteRenderer>();
            var box = go.AddComponent<BreakableBox>();
            var sprites = new[] { new Sprite("whole"), new Sprite("cracked"), new Sprite("broken") };
            // The state names and the sprites carry the same names in the same order, so the test
            // can expect sprites[i] after the i-th counted hit.
            SceneBuilder.Set(box, "_stateSprites", new[] { "whole", "cracked", "broken" });
            SceneBuilder.Set(box, "_sprites", sprites);
            // The box is moved, stretched to 2 x 1 and turned 30 degrees, so the debris checks
            // below also cover a transformed box; the mass sum depends only on the 2 x 1 area.
            go.transform.position = new Vector3(3, 1, 0);
            go.transform.localScale = new Vector3(2, 1, 1);
            go.transform.rotation = Quaternion.Euler(0, 0, 30);
            Host.Frame();
            var hitPoint = new Vector2(3, 1.5f);
            // Every hit uses this contact at (3, 1.5) with an upward normal; the outward-velocity
            // check measures from this point.
            var contact = new ContactPoint2D(hitPoint, new Vector2(0, 1));
            var ball = new GameObject("ball");
            var piece = new GameObject("piece");
            piece.AddComponent<Debris>();

            // A slow hit and a hit by debris do not count.
            go.SendMessage("OnCollisionEnter2D", new Collision2D(ball, new Vector2(0, -0.5f), contact), SendMessageOptions.DontRequireReceiver);
            // The same fast relative velocity as the counted hits below, but the other object
            // carries Debris, so this hit leaves the sprite unchanged too.
            go.SendMessage("OnCollisionEnter2D", new Collision2D(piece, new Vector2(0, -4), contact), SendMessageOptions.DontRequireReceiver);
            Assert.Same(sprites[0], view.sprite);
            // Trace: i = 1 shows "cracked", i = 2 shows "broken", and i = 3 keeps sprites[2] while
            // that third counted hit breaks the box.
            for (int i = 1; i <= 3; i++)
            {
                go.SendMessage("OnCollisionEnter2D", new Collision2D(ball, new Vector2(0, -4), contact), SendMessageOptions.DontRequireReceiver);
                Assert.Same(sprites[i < 3 ? i : 2], view.sprite);
            }
            // Destruction takes effect only after a frame; then go compares equal to null through
            // Unity's object equality.
            Host.Frame();

            Assert.True(go == null);
            var debris = Object.FindObjectsOfType<Debris>();
            Assert.Equal(6, debris.Length);
            // Mass is area times density 10: the pieces share the 2 x 1 box.
            Assert.Equal(20f, debris.Sum(d => d.rigidbody2D.mass), 3);
            foreach (var d in debris)
            {
                // A positive dot product with the offset from the hit point means each piece moves
                // away from where the box was struck.
                Assert.True(Vector2.Dot(d.rigidbody2D.velocity, (Vector2)d.transform.position - hitPoint) > 0);
                // Every piece leaves at speed 4, the same size as the relative velocity of the
                // breaking hit.
                Assert.Equal(4f, d.rigidbody2D.velocity.magnitude, 3);
                var mesh = d.GetComponent<MeshFilter>().mesh;
                // Triangle indices equal the vertex count, so each triangle has three vertices of
                // its own and none are shared.
                Assert.True(mesh.vertexCount >= 3 && mesh.triangles.Length == mesh.vertexCount);
                Assert.True(d.GetComponent<PolygonCollider2D>().points.Length >= 3);
                Assert.Equal((int)GameLayer.Debris, d.gameObject.layer);
            }

            // At 4.5 s the pieces are partway through fading (alpha between 0.3 and 0.7); by 5.5 s
            // all are destroyed.
            Host.Seconds(4.5f);
            float alpha = debris[0].GetComponent<MeshFilter>().mesh.colors[0].a;
            Assert.InRange(alpha, 0.3f, 0.7f);
            Host.Seconds(1f);
            Assert.Empty(Object.FindObjectsOfType<Debris>());
            Assert.Empty(Host.Exceptions);
        });
    }

    [Fact]
    public void PolygonSplitKeepsTheAreaAndTrianglesCoverEachPiece()
    {
        GameRun.Launch(() =>
        {
            var t = new GameObject().transform;
            t.position = new Vector3(1, 2, 0);
            t.localScale = new Vector3(3, 1, 1);
            t.rotation = Quaternion.Euler(0, 0, 45);
            // A 1 x 1 box scaled by 3 x 1 has area 3, and the 45-degree turn keeps it; its centre
            // lands on the position (1, 2).
            var box = Polygon2D.Box(Vector2.one);
            box.Transform(t);
            Assert.Equal(3f, box.Area, 4);
            Assert.True((box.Center - new Vector2(1, 2)).magnitude < 1e-4f);

            var halves = new Polygon2D[2];
            // Split fills the two-element array that is passed in, and the quarters come from
            // splitting the first half again.
            box.Split(halves);
            var quarters = new Polygon2D[2];
            halves[0].Split(quarters);
            // A split through the centre of a symmetric piece gives two equal halves.
            Assert.Equal(1.5f, halves[0].Area, 4);
            Assert.Equal(1.5f, halves[1].Area, 4);
            Assert.Equal(1.5f, quarters[0].Area + quarters[1].Area, 4);
            // Both quarters must be larger than 0.1, so the second split is not a sliver cut off
            // one edge.
            Assert.True(quarters[0].Area > 0.1f && quarters[1].Area > 0.1f);

            foreach (var p in new[] { box, halves[1], quarters[0], quarters[1] })
            {
                var tris = p.ToTriangles();
                // A piece with n corners gives n - 2 triangles of three points each, for example 4
                // corners of the box give 6 points.
                Assert.Equal((p.Count - 2) * 3, tris.Length);
                float area = 0;
                for (int i = 0; i < tris.Length; i += 3)
                {
                    // Half the absolute cross product of two edges is one triangle's area; the sum
                    // over all triangles must equal the polygon's area.
                    Vector2 a = tris[i + 1] - tris[i], b = tris[i + 2] - tris[i];
                    area += Mathf.Abs(a.x * b.y - a.y * b.x) / 2;
                }
                Assert.Equal(p.Area, area, 4);
            }
        });
    }

    [Fact]
    public void OptimizedListGrowsOnWritesPastItsEndAndResizeKeepsEarlierEntries()
    {
        GameRun.Launch(() =>
        {
            var list = new OptimizedList<int>();
            // Writing index 19 past the end grows the list to 20 entries, and Add then appends at
            // index 20, making Count 21.
            list[0] = 5;
            list[19] = 7;
            list.Add(9);
            Assert.Equal(21, list.Count);
            Assert.Equal(new[] { 5, 7, 9 }, new[] { list[0], list[19], list[20] });

            // Shrinking to 2 and growing back to 4 keeps index 0 and leaves the new slots at the
            // default 0.
            list.Resize(2);
            list.Resize(4);
            Assert.Equal(new[] { 5, 0, 0, 0 }, list.ToArray());
            var other = new OptimizedList<int>();
            // SetSizeDirty(2) makes Count 2 without writing, so index 0 reads 0 and AddRange
            // appends both entries, giving 6.
            other.SetSizeDirty(2);
            other[1] = 3;
            list.AddRange(other);
            Assert.Equal(new[] { 5, 0, 0, 0, 0, 3 }, list.ToArray());
        });
    }
}
