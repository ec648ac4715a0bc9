// Stand-in for the Unity engine's built-in components (camera, sound, sprites, animation,
// particles, 2-D bodies and colliders, the immediate GUI), written from the calls that the
// game's scripts in src/ make. Nothing is drawn or heard: sounds and labels are printed or kept.

namespace UnityEngine
{
    /// <summary>An orthographic camera over a screen of Screen.width x Screen.height pixels.</summary>
    public class Camera : Behaviour
    {
        public float orthographicSize = 5f;
        public Color backgroundColor;

        public static Camera main
        {
            get
            {
                var g = GameObject.FindGameObjectWithTag("MainCamera");
                return g ? g.GetComponent<Camera>() : null;
            }
        }

        float halfWidth { get { return orthographicSize * Screen.width / Screen.height; } }

        public Vector3 ScreenToWorldPoint(Vector3 p)
        {
            var c = transform.position;
            return new Vector3(c.x + (p.x / Screen.width * 2f - 1f) * halfWidth, c.y + (p.y / Screen.height * 2f - 1f) * orthographicSize, c.z + p.z);
        }

        public Vector3 WorldToViewportPoint(Vector3 p)
        {
            var c = transform.position;
            return new Vector3((p.x - c.x) / (2f * halfWidth) + 0.5f, (p.y - c.y) / (2f * orthographicSize) + 0.5f, p.z - c.z);
        }
    }

    public class AudioClip : Object { }

    /// <summary>Playing prints the sound's name, which is its object's name.</summary>
    public class AudioSource : Behaviour
    {
        bool playing, paused;

        public float pitch = 1f;

        public bool isPlaying { get { return playing; } }

        public void Play()
        {
            playing = true;
            paused = false;
            Engine.Print("[sound] " + name);
        }

        public void Stop() { playing = paused = false; }

        public void Pause()
        {
            paused = playing;
            playing = false;
        }

        public void UnPause()
        {
            playing = playing || paused;
            paused = false;
        }

        public static void PlayClipAtPoint(AudioClip clip, Vector3 position) { Engine.Print("[sound] " + clip.name); }
    }

    public class Sprite : Object { }

    public class SpriteRenderer : Behaviour
    {
        public Sprite sprite;
        public Color color = Color.white;
    }

    /// <summary>No animation is played here.</summary>
    public class Animator : Behaviour
    {
        public void SetBool(string name, bool value) { }
    }

    public class ParticleSystem : Component
    {
        bool playing;

        public bool isPlaying { get { return playing; } }

        public void Play() { playing = true; }

        public void Stop() { playing = false; }
    }

    public enum RigidbodyConstraints2D { None = 0, FreezeRotation = 4, FreezeAll = 7 }

    /// <summary>A body that is not kinematic falls under gravity and keeps its velocity; forces
    /// are applied as over one physics step of 0.02 s.</summary>
    public class Rigidbody2D : Component
    {
        public bool isKinematic;
        public RigidbodyConstraints2D constraints;
        public Vector2 velocity;
        public float mass = 1f;
        public float gravityScale = 1f;

        public void AddForce(Vector2 force) { velocity += force * (0.02f / mass); }
    }

    /// <summary>A box of the given size, centred on its object; every collider is a trigger.</summary>
    public class Collider2D : Behaviour
    {
        public Vector2 size = Vector2.one;
    }

    public class GUIText : Behaviour
    {
        public string text = "";
        public Color color = Color.white;
        public int fontSize;
    }

    public class GUIStyle { }

    public static class GUI
    {
        /// <summary>Kept in Engine.Labels for the frame.</summary>
        public static void Label(Rect position, string text, GUIStyle style) { Engine.Labels.Add(text); }
    }
}
