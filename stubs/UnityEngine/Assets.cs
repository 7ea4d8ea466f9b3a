// Stand-in for Unity's assets and their components: Texture/Texture2D, Sprite, Material, AudioClip, AudioSource,
// Renderer, Camera, Collider/BoxCollider, Animation, and Resources.Load, which hands out blank placeholders named after the path.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public class Texture : Object
    {
        public int width { get; set; } = 64;
        public int height { get; set; } = 64;
        public FilterMode filterMode { get; set; } = FilterMode.Bilinear;
    }

    public class Texture2D : Texture
    {
        byte[] data;
        public Texture2D(int width, int height, TextureFormat format, bool mipChain) { this.width = width; this.height = height; }
        internal Texture2D() { }
        public bool LoadImage(byte[] data) { this.data = data; return true; }
        public byte[] EncodeToPNG() => data ?? new byte[0];
    }

    public class Sprite : Object
    {
        public Texture2D texture { get; private set; }
        public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot, float pixelsPerUnit) => new Sprite { texture = texture, name = texture?.name };
    }

    public class Material : Object
    {
        public Material(Material source) { name = source.name; }
    }

    public class AudioClip : Object
    {
        public float length => 0.5f;
    }

    // Plays nothing: each clip it would play is a line on the output.
    [BlankInScene]
    public class AudioSource : Behaviour
    {
        public AudioClip clip { get; set; }
        public float volume { get; set; } = 1;
        public bool loop { get; set; }
        public void Play() { Console.WriteLine("[sound] " + (clip == null ? "(none)" : clip.name)); }
        public void PlayOneShot(AudioClip clip) { Console.WriteLine("[sound] " + (clip == null ? "(none)" : clip.name)); }
        public void Stop() { }
    }

    public class Renderer : Component
    {
        public bool enabled { get; set; } = true;
    }

    [BlankInScene]
    public class Camera : Behaviour
    {
        // No projection: screen and world coordinates are the same.
        public Vector3 ScreenToWorldPoint(Vector3 position) => position;
    }

    public class Collider : Component
    {
        public bool enabled { get; set; } = true;
    }

    [BlankInScene]
    public class BoxCollider : Collider { }

    // Unity's legacy Animation playing its one clip when its object starts: no curves are played; the clip's
    // event at its end (a function name, sent to the object's components) runs after length simulated seconds.
    public class Animation : MonoBehaviour
    {
        public float length;
        public string endEvent;
        void Start() { Invoke("End", length); }
        void End() { PlayerLoop.Send(gameObject, endEvent); }
    }

    public static class Resources
    {
        static readonly Dictionary<(string, Type), Object> loaded = new Dictionary<(string, Type), Object>();

        // Untyped loads decide by the path: the game keeps its sounds under Sound/.
        public static Object Load(string path) =>
            Load(path, path.StartsWith("Sound/", StringComparison.OrdinalIgnoreCase) ? typeof(AudioClip) : typeof(Texture2D));
        public static T Load<T>(string path) where T : Object => Load(path, typeof(T) == typeof(Texture) ? typeof(Texture2D) : typeof(T)) as T;

        static Object Load(string path, Type type)
        {
            if (!loaded.TryGetValue((path, type), out Object o))
            {
                o = (Object)Activator.CreateInstance(type, true);
                o.name = path.Substring(path.LastIndexOf('/') + 1);
                loaded[(path, type)] = o;
            }
            return o;
        }
    }
}
