// Plain stand-in of the Unity engine (not Unity): assets (Sprite, TextAsset, AudioClip, Material,
// PhysicsMaterial2D) and plain components (SpriteRenderer, AudioSource, Animator, TextMesh, Light, Camera).
using System.Collections.Generic;

namespace UnityEngine
{
    public class Sprite : Object { }
    public class Material : Object { }
    public class PhysicsMaterial2D : Object { }

    public class TextAsset : Object
    {
        public string text = "";
    }

    public class AudioClip : Object
    {
        public float length;   // seconds, from the .wav header
    }

    public class Renderer : Component
    {
        public bool enabled = true;
    }

    public class SpriteRenderer : Renderer
    {
        public Sprite sprite;
        public Color color = Color.white;
    }

    public class TextMesh : Component
    {
        public string text = "";
    }

    public class Light : Behaviour
    {
        public Color color = Color.white;
    }

    public class Camera : Behaviour
    {
        // The first enabled camera of the loaded scene.
        public static Camera main
        {
            get
            {
                foreach (var g in Host.objects)
                {
                    if (!g.activeInHierarchy) continue;
                    var c = g.GetComponent<Camera>();
                    if (c != null && c.enabled) return c;
                }
                return null;
            }
        }
    }

    public static class AudioListener
    {
        public static float volume = 1f;
    }

    // Plays nothing: isPlaying is true for the clip's length of game time after Play.
    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        double playEnd = -1;

        public void Play() { playEnd = clip == null ? -1 : Host.now + clip.length; }
        public bool isPlaying { get { return clip != null && Host.now < playEnd; } }
    }

    // Stand-in of the attack clips: while any bool is true the Collider2D on this object is enabled.
    public class Animator : Behaviour
    {
        Dictionary<string, bool> bools = new Dictionary<string, bool>();

        public void SetBool(string name, bool value)
        {
            bools[name] = value;
            bool any = false;
            foreach (var b in bools.Values) any |= b;
            var c = GetComponent<Collider2D>();
            if (c != null) c.enabled = any;
        }
    }
}
