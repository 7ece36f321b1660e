// Stand-in for the Unity components and assets the scripts in src/ use. They keep the values the
// scripts set and read; nothing is rendered, played or simulated.
using System.Collections.Generic;

namespace UnityEngine
{
    public class Camera : Behaviour
    {
        static readonly List<Camera> cameras = new List<Camera>();
        public Camera() { cameras.Add(this); }
        internal static void Forget() => cameras.Clear();

        public Color backgroundColor;
        public RenderTexture targetTexture;

        // The enabled, active camera tagged MainCamera.
        public static Camera main =>
            cameras.Find(c => !c.destroyed && c.enabled && c.gameObject.tag == "MainCamera" && c.gameObject.activeInHierarchy && c.gameObject.inScene);
    }

    public class Light : Behaviour
    {
        public float intensity = 1f;
    }

    public class Material : Object
    {
        public Color color = Color.white;
        public Material() { }
        public Material(Material source) { name = source.name; color = source.color; }
    }

    public class Renderer : Component
    {
        public bool enabled = true;
        Material current;
        bool ownCopy;
        public Material sharedMaterial { get => current; set { current = value; ownCopy = false; } }

        // As in Unity, reading the material gives this renderer its own copy first.
        public Material material
        {
            get
            {
                if (!ownCopy && current is object)
                {
                    current = new Material(current) { name = current.name + " (Instance)" };
                    ownCopy = true;
                }
                return current;
            }
            set => sharedMaterial = value;
        }
    }

    public class SpriteRenderer : Renderer
    {
        public Color color = Color.white;
    }

    public class Collider : Component
    {
        public bool enabled = true;
    }

    public class Texture2D : Object
    {
        public int width, height;
        public Texture2D(int width, int height) { this.width = width; this.height = height; }
        /// <summary>
        /// Copies no pixels in this stub; in Unity ReadPixels copies from the active render target.
        /// </summary>
        public void ReadPixels(Rect source, int destX, int destY) { }
        public void Apply() { }
    }

    public class RenderTexture : Object
    {
        public int width, height;
        public RenderTexture(int width, int height) { this.width = width; this.height = height; }
        public static RenderTexture active;
    }

    public class Sprite : Object
    {
        /// <summary>
        /// Ignores the texture and pivot, unlike Unity, and names the sprite by the rect size.
        /// </summary>
        public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot, float pixelsPerUnit) =>
            new Sprite { name = "snapshot " + rect.width + "x" + rect.height };
    }

    public class AudioClip : Object { }

    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public float volume = 1f, pitch = 1f;
        public bool loop, playOnAwake = true, isPlaying;
        /// <summary>
        /// isPlaying stays true until Stop in this stub; in Unity it turns false when a non-looping
        /// clip ends.
        /// </summary>
        public void Play() => isPlaying = true;
        public void Stop() => isPlaying = false;
    }

    public class Animator : Behaviour
    {
        public float speed = 1f;
        Dictionary<string, int> integers = new Dictionary<string, int>();
        public void SetInteger(string name, int value) => integers[name] = value;
        public int GetInteger(string name) => integers.TryGetValue(name, out int value) ? value : 0;
        internal override Component Copy()
        {
            var copy = (Animator)base.Copy();
            copy.integers = new Dictionary<string, int>(integers);
            return copy;
        }
    }

    public class Animation : Behaviour
    {
        public bool isPlaying;
        public bool Play() => isPlaying = true;
    }

    public class Canvas : Behaviour
    {
        public int sortingOrder;
    }
}
