/*
 * Builds atlases, fonts and sprites in code, sets their private serialized fields through
 * SceneBuilder, and reads back the generated meshes after frames run. PackedSprite objects under a
 * PackedRender root are merged into PackedRenderBuffer meshes, one per material, named Render_
 * plus the material name. The first test checks that sprites move between these buffers and that a
 * mesh is rebuilt only on change. TextRender lays out glyph quads from a GUIFont's metrics in
 * line-height units.
 */
using System.Collections.Generic;
using System.Linq;
using Sytatro.Render;
using UnityEngine;
using Xunit;

public class RenderTests
{
    [Fact]
    public void PackedRenderWritesAQuadPerSpriteAndRebuildsOnlyWhenOneMovesOrChanges()
    {
        GameRun.Launch(() =>
        {
            var atlas = new Atlas();
            SceneBuilder.Set(atlas, "_material", new Material { name = "atlas" });
            SceneBuilder.Set(atlas, "_sprites", new List<AtlasSpriteInfo>
            {
                new AtlasSpriteInfo { Name = "a", UVs = new Rect(0, 0, 0.5f, 0.5f) },
                new AtlasSpriteInfo { Name = "b", UVs = new Rect(0.5f, 0.5f, 0.5f, 0.5f) }
            });
            // The root is created inactive and only activated once both sprites are set up, so the
            // renderer first runs with complete sprites.
            var root = SceneBuilder.Child(null, "packed", false);
            root.AddComponent<PackedRender>();
            PackedSprite b = null;
            foreach (var name in new[] { "a", "b" })
            {
                b = SceneBuilder.Add<PackedSprite>(root, name);
                SceneBuilder.Set(b, "_atlas", atlas);
                SceneBuilder.Set(b, "_spriteName", name);
            }
            // Larger z draws first: "a" fills vertices 0-3, "b" 4-7.
            root.transform.Find("a").position = new Vector3(0, 0, 1);
            b.transform.position = new Vector3(2, 0, 0);
            root.SetActive(true);
            Host.Frame();

            var filter = Object.FindObjectOfType<PackedRenderBuffer>().GetComponent<MeshFilter>();
            var mesh = filter.mesh;
            // Two sprites give 8 vertices and 12 triangle indices, two triangles per quad.
            Assert.Equal(8, mesh.vertexCount);
            Assert.Equal(12, mesh.triangles.Length);
            // Vertex 7 is the last corner of b: its UV is the top-right of b's rect (0.5, 0.5,
            // 0.5, 0.5), and its position is b at x 2 plus half a unit each way, (2.5, 0.5).
            Assert.Equal(new Vector2(1, 1), mesh.uv[7]);
            Assert.Equal(new Vector3(2.5f, 0.5f, 0), mesh.vertices[7]);

            Host.Frame();
            // An unchanged frame keeps the same mesh instance, while a move produces a new one.
            Assert.Same(mesh, filter.mesh);
            b.transform.position = new Vector3(4, 0, 0);
            Host.Frame();
            Assert.NotSame(mesh, filter.mesh);
            Assert.Equal(new Vector3(4.5f, 0.5f, 0), filter.mesh.vertices[7]);
            b.SpriteName = "a";
            Host.Frame();
            // Renaming to a gives the same corner a's top-right UV, (0.5, 0.5).
            Assert.Equal(new Vector2(0.5f, 0.5f), filter.mesh.uv[7]);

            // Vertices in the buffers of a material: a sprite leaves its old buffer, a destroyed one goes, a new one joins.
            System.Func<string, int> verts = n => Object.FindObjectsOfType<PackedRenderBuffer>()
                .Where(x => x.name == "Render_" + n).Sum(x => x.GetComponent<MeshFilter>().mesh.vertexCount);
            var other = new Atlas();
            SceneBuilder.Set(other, "_material", new Material { name = "other" });
            SceneBuilder.Set(other, "_sprites", SceneBuilder.Get<List<AtlasSpriteInfo>>(atlas, "_sprites"));
            b.Atlas = other;
            Host.Frame();
            // Moving b to an atlas with another material moves its quad to that material's buffer,
            // leaving a alone in the first.
            Assert.Equal(4, verts("atlas"));
            Assert.Equal(4, verts("other"));
            b.Atlas = null;
            Host.Frame();
            // A null atlas drops the sprite from every buffer.
            Assert.Equal(0, verts("other"));
            Object.Destroy(root.transform.Find("a").gameObject);
            // Object.Destroy takes effect at the end of the frame, so two frames pass before the
            // buffer is checked as empty.
            Host.Frames(2);
            Assert.Equal(0, verts("atlas"));
            var c = SceneBuilder.Add<PackedSprite>(root, "c");
            c.Atlas = atlas;
            c.SpriteName = "b";
            Host.Frame();
            // A sprite added after the renderer started joins its atlas buffer.
            Assert.Equal(4, verts("atlas"));
            root.GetComponent<PackedRender>().enabled = false;
            root.GetComponent<PackedRender>().enabled = true;
            Host.Frames(2);
            // Disabling and re-enabling the renderer must not add a second copy of the quad.
            Assert.Equal(4, verts("atlas"));
            Assert.Empty(Host.Exceptions);
        });
    }

    [Fact]
    public void TextMeshHasFourVerticesPerGlyphPlacedByTheFontMetrics()
    {
        GameRun.Launch(() =>
        {
            var font = new GUIFont();
            SceneBuilder.Set(font, "_material", new Material { mainTexture = new Texture { width = 128, height = 64 } });
            SceneBuilder.Set(font, "_lineHeight", 32f);
            SceneBuilder.Set(font, "_baseLine", 24f);
            SceneBuilder.Set(font, "_spaceWidth", 8f);
            SceneBuilder.Set(font, "_chars", new List<FontChar>
            {
                new FontChar { Id = 'A', Width = 16, Height = 32, XAdvance = 16 },
                new FontChar { Id = 'B', X = 16, Width = 16, Height = 32, XAdvance = 16 }
            });
            var text = SceneBuilder.Add<TextRender>(null, "text");
            SceneBuilder.Set(text, "_font", font);
            SceneBuilder.Set(text, "_text", "AB A");
            Host.Frame();

            var mesh = text.GetComponent<MeshFilter>().mesh;
            // Each of the four characters in AB A, the space included, takes four vertices and six
            // indices.
            Assert.Equal(16, mesh.vertexCount);
            Assert.Equal(24, mesh.triangles.Length);
            // Glyphs are line-height units wide (16/32); the space has no glyph and advances 8/32.
            Assert.Equal(new Vector3(0.5f, 0.75f, 0), mesh.vertices[4]);
            // Vertex 12 starts the last A, after A, B and the space: 0.5 + 0.5 + 0.25 = 1.25.
            Assert.Equal(new Vector3(1.25f, 0.75f, 0), mesh.vertices[12]);
            // B's UVs are its pixel rect over the 128 by 64 texture: u = 16/128 = 0.125 at the
            // top, v 1. The opposite corner is u = 32/128 = 0.25, v = 1 - 32/64 = 0.5.
            Assert.Equal(new Vector2(0.125f, 1), mesh.uv[4]);
            Assert.Equal(new Vector2(0.25f, 0.5f), mesh.uv[6]);
            Assert.Empty(Host.Exceptions);
        });
    }
}
