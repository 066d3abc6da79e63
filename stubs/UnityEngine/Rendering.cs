// Stand-in for the Unity engine API (UnityEngine): camera, meshes, renderers, assets, audio, animation, particles. Nothing is
// drawn or played: these hold what is set; the camera does real orthographic screen/world math. Plain; not the real engine.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    public class Camera : Behaviour
    {
        public bool orthographic { get; set; } = true;
        public float orthographicSize { get; set; } = 5f;
        public float fieldOfView { get; set; } = 60f;
        public float nearClipPlane { get; set; } = 0.3f;
        public float farClipPlane { get; set; } = 1000f;
        public Color backgroundColor { get; set; }
        public int cullingMask { get; set; } = -1;
        public float aspect { get { return (float)Screen.width / Screen.height; } }
        public int pixelWidth { get { return Screen.width; } }
        public int pixelHeight { get { return Screen.height; } }

        /// <summary>The first enabled camera on an active object tagged "MainCamera".</summary>
        public static Camera main
        {
            get
            {
                foreach (Object o in Host.FindObjects(typeof(Camera)))
                {
                    var c = (Camera)o;
                    if (c.enabled && c.CompareTag("MainCamera"))
                    {
                        return c;
                    }
                }
                return null;
            }
        }

        /// <summary>Screen pixels (z = distance in front of the camera) to world, orthographic.</summary>
        public Vector3 ScreenToWorldPoint(Vector3 p)
        {
            return ViewportToWorldPoint(new Vector3(p.x / Screen.width, p.y / Screen.height, p.z));
        }

        public Vector3 WorldToScreenPoint(Vector3 p)
        {
            Vector3 v = WorldToViewportPoint(p);
            return new Vector3(v.x * Screen.width, v.y * Screen.height, v.z);
        }

        public Vector3 ViewportToWorldPoint(Vector3 v)
        {
            var local = new Vector3((v.x - 0.5f) * 2f * orthographicSize * aspect, (v.y - 0.5f) * 2f * orthographicSize, v.z);
            return transform.position + transform.rotation * local;
        }

        public Vector3 WorldToViewportPoint(Vector3 p)
        {
            Vector3 local = Quaternion.Inverse(transform.rotation) * (p - transform.position);
            return new Vector3(local.x / (2f * orthographicSize * aspect) + 0.5f, local.y / (2f * orthographicSize) + 0.5f, local.z);
        }
    }

    public class Texture : Object
    {
        public int width { get; set; } = 1;
        public int height { get; set; } = 1;
    }

    public class Texture2D : Texture
    {
        public Texture2D(int width, int height)
        {
            this.width = width;
            this.height = height;
        }
    }

    /// <summary>A blank placeholder with a name (the host makes these for missing art).</summary>
    public class Sprite : Object
    {
        public Texture2D texture { get; set; }
        public Rect rect { get; set; }
        public Bounds bounds { get; set; }

        public Sprite()
        {
        }

        public Sprite(string name)
        {
            this.name = name;
        }

        public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot)
        {
            return new Sprite { texture = texture, rect = rect, bounds = new Bounds(Vector3.zero, new Vector3(rect.width / 100f, rect.height / 100f, 0f)) };
        }
    }

    public class Shader : Object
    {
        public static Shader Find(string name) { return new Shader { name = name }; }
    }

    public class Material : Object
    {
        public Color color { get; set; } = Color.white;
        public Texture mainTexture { get; set; }
        public Shader shader { get; set; }

        public Material(Shader shader)
        {
            this.shader = shader;
        }

        public Material(Material source)
        {
            name = source.name;
            color = source.color;
            mainTexture = source.mainTexture;
            shader = source.shader;
        }
    }

    public class Font : Object
    {
    }

    public class Mesh : Object
    {
        Vector3[] verts = new Vector3[0];
        Vector2[] uvs = new Vector2[0];
        Color[] cols = new Color[0];
        Vector3[] norms = new Vector3[0];
        int[] tris = new int[0];

        public Vector3[] vertices { get { return (Vector3[])verts.Clone(); } set { verts = (Vector3[])value.Clone(); } }
        public Vector2[] uv { get { return (Vector2[])uvs.Clone(); } set { uvs = (Vector2[])value.Clone(); } }
        public Color[] colors { get { return (Color[])cols.Clone(); } set { cols = (Color[])value.Clone(); } }
        public Vector3[] normals { get { return (Vector3[])norms.Clone(); } set { norms = (Vector3[])value.Clone(); } }
        public int[] triangles { get { return (int[])tris.Clone(); } set { tris = (int[])value.Clone(); } }
        public int vertexCount { get { return verts.Length; } }
        public Bounds bounds { get; set; }

        public void SetTriangles(int[] triangles, int submesh) { this.triangles = triangles; }
        public int[] GetTriangles(int submesh) { return triangles; }

        public void Clear()
        {
            verts = new Vector3[0];
            uvs = new Vector2[0];
            cols = new Color[0];
            norms = new Vector3[0];
            tris = new int[0];
        }

        public void RecalculateBounds()
        {
            var b = new Bounds(verts.Length > 0 ? verts[0] : Vector3.zero, Vector3.zero);
            foreach (Vector3 v in verts)
            {
                b.Encapsulate(v);
            }
            bounds = b;
        }

        public void RecalculateNormals()
        {
            norms = new Vector3[verts.Length];
            for (int i = 0; i < norms.Length; i++)
            {
                norms[i] = Vector3.back;
            }
        }

        public void Optimize() { }
        public void MarkDynamic() { }
    }

    public class MeshFilter : Component
    {
        Mesh shared;

        /// <summary>Like Unity, the first read of mesh gives this filter its own copy of a shared mesh.</summary>
        public Mesh mesh
        {
            get
            {
                if (shared == null)
                {
                    shared = new Mesh();
                }
                return shared;
            }
            set { shared = value; }
        }

        public Mesh sharedMesh { get { return shared; } set { shared = value; } }
    }

    public class Renderer : Component
    {
        Material[] materials = { new Material((Shader)null) };

        public bool enabled { get; set; } = true;
        public bool castShadows { get; set; }
        public bool receiveShadows { get; set; }
        public int sortingOrder { get; set; }
        public string sortingLayerName { get; set; } = "Default";
        public bool isVisible { get { return enabled && gameObject.activeInHierarchy; } }
        public Material material { get { return materials.Length > 0 ? materials[0] : null; } set { materials = new[] { value }; } }
        public Material sharedMaterial { get { return material; } set { material = value; } }
        public Material[] sharedMaterials { get { return materials; } set { materials = value; } }

        public Bounds bounds
        {
            get
            {
                MeshFilter f = GetComponent<MeshFilter>();
                Bounds local = f != null && f.sharedMesh != null ? f.sharedMesh.bounds : new Bounds();
                return new Bounds(transform.TransformPoint(local.center), Vector3.Scale(local.size, transform.lossyScale));
            }
        }
    }

    public class MeshRenderer : Renderer
    {
    }

    public class SpriteRenderer : Renderer
    {
        public Sprite sprite { get; set; }
        public Color color { get; set; } = Color.white;
        public bool flipX { get; set; }
        public bool flipY { get; set; }
    }

    public class LineRenderer : Renderer
    {
        Vector3[] positions = new Vector3[2];

        public bool useWorldSpace { get; set; } = true;
        public float startWidth { get; private set; } = 1f;
        public float endWidth { get; private set; } = 1f;
        public Color startColor { get; private set; } = Color.white;
        public Color endColor { get; private set; } = Color.white;
        public int positionCount { get { return positions.Length; } }

        public void SetVertexCount(int count) { Array.Resize(ref positions, count); }
        public void SetPosition(int index, Vector3 position) { positions[index] = position; }
        public Vector3 GetPosition(int index) { return positions[index]; }

        public void SetWidth(float start, float end)
        {
            startWidth = start;
            endWidth = end;
        }

        public void SetColors(Color start, Color end)
        {
            startColor = start;
            endColor = end;
        }
    }

    public class AudioClip : Object
    {
        public float length { get; set; }

        public AudioClip()
        {
        }

        public AudioClip(string name)
        {
            this.name = name;
        }
    }

    public class AudioSource : Behaviour
    {
        public AudioClip clip { get; set; }
        public float volume { get; set; } = 1f;
        public float pitch { get; set; } = 1f;
        public bool loop { get; set; }
        public bool mute { get; set; }
        public bool playOnAwake { get; set; } = true;
        public bool isPlaying { get; private set; }

        /// <summary>Clips given to PlayOneShot, in order (for the host to inspect).</summary>
        public List<AudioClip> OneShots { get; } = new List<AudioClip>();

        public void Play() { isPlaying = clip != null; }
        public void Stop() { isPlaying = false; }
        public void Pause() { isPlaying = false; }
        public void PlayOneShot(AudioClip clip, float volumeScale = 1f) { OneShots.Add(clip); }
    }

    public class Animator : Behaviour
    {
        readonly Dictionary<string, object> parameters = new Dictionary<string, object>();

        public float speed { get; set; } = 1f;

        public void SetBool(string name, bool value) { parameters[name] = value; }
        public bool GetBool(string name) { return parameters.TryGetValue(name, out object v) && (bool)v; }
        public void SetFloat(string name, float value) { parameters[name] = value; }
        public float GetFloat(string name) { return parameters.TryGetValue(name, out object v) ? (float)v : 0f; }
        public void SetInteger(string name, int value) { parameters[name] = value; }
        public int GetInteger(string name) { return parameters.TryGetValue(name, out object v) ? (int)v : 0; }
        public void SetTrigger(string name) { parameters[name] = true; }
        public void ResetTrigger(string name) { parameters.Remove(name); }
        public void Play(string stateName) { parameters["state:" + stateName] = true; }
    }

    public class AnimationState
    {
        public string name { get; set; }
        public float speed { get; set; } = 1f;
        public float time { get; set; }
        public bool enabled { get; set; }
    }

    /// <summary>Enumerates its AnimationStates (none unless the host adds some).</summary>
    public class Animation : Behaviour, IEnumerable
    {
        public List<AnimationState> States { get; } = new List<AnimationState>();

        public bool isPlaying { get; private set; }

        public bool Play() { isPlaying = States.Count > 0; return isPlaying; }
        public bool Play(string name) { isPlaying = States.Exists(s => s.name == name); return isPlaying; }
        public void Stop() { isPlaying = false; }

        public IEnumerator GetEnumerator() { return States.GetEnumerator(); }
    }

    public class ParticleSystem : Component
    {
        public bool isPlaying { get; private set; }
        public bool loop { get; set; }
        public bool playOnAwake { get; set; } = true;
        public float duration { get; set; } = 5f;
        public Color startColor { get; set; } = Color.white;

        public void Play() { isPlaying = true; }
        public void Play(bool withChildren) { isPlaying = true; }
        public void Stop() { isPlaying = false; }
        public void Stop(bool withChildren) { isPlaying = false; }
        public void Clear() { }
        public void Emit(int count) { }
    }

    public class CanvasGroup : Component
    {
        public float alpha { get; set; } = 1f;
        public bool interactable { get; set; } = true;
        public bool blocksRaycasts { get; set; } = true;
        public bool ignoreParentGroups { get; set; }
    }

    public class ScriptableObject : Object
    {
        public static T CreateInstance<T>() where T : ScriptableObject { return (T)CreateInstance(typeof(T)); }
        public static ScriptableObject CreateInstance(Type type) { return (ScriptableObject)Activator.CreateInstance(type, true); }
    }
}
