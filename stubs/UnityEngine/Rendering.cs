// Stand-in for the Unity engine API (UnityEngine): camera, meshes, renderers, assets, audio, animation, particles. Nothing is drawn or played: these hold what is set; the camera does real orthographic screen/world math. Plain; not the real engine.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    public class Camera : Behaviour
    {
        public float orthographicSize { get; set; } = 5f;
        public float aspect { get { return (float)Screen.width / Screen.height; } }

        /// <summary>The first enabled camera on an active object tagged "MainCamera".</summary>
        public static Camera main
        {
            get
            {
                foreach (Object o in Host.FindObjects(typeof(Camera)))
                {
                    if (((Camera)o).enabled && ((Camera)o).tag == "MainCamera")
                    {
                        return (Camera)o;
                    }
                }
                return null;
            }
        }

        /// <summary>Screen pixels (z = distance in front of the camera) to world, orthographic around the camera.</summary>
        public Vector3 ScreenToWorldPoint(Vector3 p)
        {
            float h = 2f * orthographicSize;
            var local = new Vector3((p.x / Screen.width - 0.5f) * h * aspect, (p.y / Screen.height - 0.5f) * h, p.z);
            return transform.position + transform.rotation * local;
        }

        public Vector3 WorldToScreenPoint(Vector3 p)
        {
            float h = 2f * orthographicSize;
            Vector3 local = Quaternion.Inverse(transform.rotation) * (p - transform.position);
            return new Vector3((local.x / (h * aspect) + 0.5f) * Screen.width, (local.y / h + 0.5f) * Screen.height, local.z);
        }
    }

    /// <summary>A blank placeholder; the host sets its size.</summary>
    public class Texture : Object
    {
        public int width { get; set; } = 1;
        public int height { get; set; } = 1;
    }

    /// <summary>A blank placeholder with a name (the host makes these for missing art).</summary>
    public class Sprite : Object
    {
        public Sprite(string name = "")
        {
            this.name = name;
        }
    }

    public class Material : Object
    {
        public Texture mainTexture { get; set; }
    }

    public class Mesh : Object
    {
        public Vector3[] vertices { get; set; } = new Vector3[0];
        public Vector2[] uv { get; set; } = new Vector2[0];
        public Color[] colors { get; set; } = new Color[0];
        public int[] triangles { get; set; } = new int[0];
        public int vertexCount { get { return vertices.Length; } }
        public Bounds bounds { get; set; }

        public void Clear()
        {
            vertices = new Vector3[0];
            uv = new Vector2[0];
            colors = new Color[0];
            triangles = new int[0];
        }

        public void RecalculateBounds()
        {
            var b = new Bounds(vertices.Length > 0 ? vertices[0] : Vector3.zero, Vector3.zero);
            foreach (Vector3 v in vertices)
            {
                b.Encapsulate(v);
            }
            bounds = b;
        }

        public void Optimize() { }
        public void MarkDynamic() { }
    }

    public class MeshFilter : Component
    {
        Mesh meshField;

        /// <summary>A new empty mesh on first read when none was set.</summary>
        public Mesh mesh { get { return meshField ?? (meshField = new Mesh()); } set { meshField = value; } }
    }

    public class Renderer : Component
    {
        Material materialField;

        public bool enabled { get; set; } = true;
        public bool castShadows { get; set; }
        public bool receiveShadows { get; set; }
        public Material material { get { return materialField ?? (materialField = new Material()); } set { materialField = value; } }
        public Material sharedMaterial { get { return material; } set { material = value; } }
    }

    public class MeshRenderer : Renderer
    {
    }

    public class SpriteRenderer : Renderer
    {
        public Sprite sprite { get; set; }
        public Color color { get; set; } = Color.white;
    }

    public class LineRenderer : Renderer
    {
        Vector3[] positions = new Vector3[2];

        public void SetVertexCount(int count) { Array.Resize(ref positions, count); }
        public void SetPosition(int index, Vector3 position) { positions[index] = position; }
        public Vector3 GetPosition(int index) { return positions[index]; }
    }

    public class AudioClip : Object
    {
        public AudioClip(string name = "")
        {
            this.name = name;
        }
    }

    public class AudioSource : Behaviour
    {
        public AudioClip clip { get; set; }
        public float volume { get; set; } = 1f;
        public bool isPlaying { get; private set; }

        public void Play() { isPlaying = clip != null; }
        public void Stop() { isPlaying = false; }
        /// <summary>Stand-in only: the clip PlayOneShot was given last.</summary>
        public AudioClip LastOneShot { get; private set; }

        public void PlayOneShot(AudioClip clip, float volumeScale = 1f) { LastOneShot = clip; }
    }

    /// <summary>Bool parameters; an object in Shows stands for a clip that keeps it active while its bool is set.</summary>
    public class Animator : Behaviour
    {
        readonly Dictionary<string, bool> bools = new Dictionary<string, bool>();

        public Dictionary<string, GameObject> Shows { get; } = new Dictionary<string, GameObject>();

        public void SetBool(string name, bool value)
        {
            bools[name] = value;
            if (Shows.TryGetValue(name, out GameObject shown)) shown.SetActive(value);
        }
        public bool GetBool(string name) { return bools.TryGetValue(name, out bool v) && v; }
    }

    public class AnimationState
    {
        public float speed { get; set; } = 1f;
    }

    /// <summary>Enumerates its AnimationStates (none unless the host adds some to States).</summary>
    public class Animation : Behaviour, IEnumerable
    {
        public List<AnimationState> States { get; } = new List<AnimationState>();

        public IEnumerator GetEnumerator() { return States.GetEnumerator(); }
    }

    public class ParticleSystem : Component
    {
        public bool isPlaying { get; private set; }

        public void Play() { isPlaying = true; }
    }

    public class CanvasGroup : Component
    {
        public float alpha { get; set; } = 1f;
        public bool interactable { get; set; } = true;
    }

    public class ScriptableObject : Object
    {
    }
}
