// Stand-in for the Unity engine (UnityEngine): the built-in components and assets that the
// game's scripts touch. They hold state (sprites, colours, colliders, sound) and render nothing;
// art and sound are blank placeholders.
namespace UnityEngine
{
    /// <summary>A blank placeholder image, known by its name.</summary>
    public class Sprite : Object
    {
        public Sprite(string name) { this.name = name; }
    }

    /// <summary>A blank placeholder sound, known by its name.</summary>
    public class AudioClip : Object
    {
        public AudioClip(string name) { this.name = name; }
    }

    public class SpriteRenderer : Component
    {
        public Sprite sprite;
        public Color color = Color.white;
    }

    public class Collider : Component
    {
        public bool enabled = true;
        public bool isTrigger;
    }

    public class BoxCollider : Collider
    {
        public Vector3 size = Vector3.one;
    }

    public class BoxCollider2D : Component
    {
        public Vector2 size = new Vector2(1, 1);
        public bool isTrigger;
    }

    public class ParticleSystem : Component
    {
        public bool enableEmission = true;
    }

    public class Animator : Behaviour { }

    /// <summary>Plays nothing aloud: it keeps the clip, whether it plays, and whether it is muted.</summary>
    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public bool mute;
        public bool loop;
        public bool isPlaying { get; private set; }

        public void Play() { isPlaying = clip != null; }

        /// <summary>There is no sound device: a one-shot effect is heard by nobody.</summary>
        public void PlayOneShot(AudioClip shot) { }
    }

    /// <summary>
    /// An orthographic camera looking along +z, one world unit per screen pixel, with the screen's
    /// centre on the camera's position.
    /// </summary>
    public class Camera : Behaviour
    {
        public static Camera main
        {
            get
            {
                foreach (GameObject go in Engine.SceneObjects())
                    if (go.activeInHierarchy && go.GetComponent<Camera>() is Camera c && c.enabled) return c;
                return null;
            }
        }

        public Vector3 WorldToScreenPoint(Vector3 p)
        {
            Vector3 c = transform.position;
            return new Vector3(p.x - c.x + Screen.width / 2f, p.y - c.y + Screen.height / 2f, p.z - c.z);
        }

        public Vector3 ScreenToWorldPoint(Vector3 p)
        {
            Vector3 c = transform.position;
            return new Vector3(p.x + c.x - Screen.width / 2f, p.y + c.y - Screen.height / 2f, p.z + c.z);
        }

        public Ray ScreenPointToRay(Vector3 p)
        {
            return new Ray(ScreenToWorldPoint(new Vector3(p.x, p.y, 0)), new Vector3(0, 0, 1));
        }
    }
}
