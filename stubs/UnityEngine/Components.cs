// Stands in for the Unity engine: cameras, colliders, renderers, text, animation, particles and sound;
// each remembers what it was told to do, so that it can be read.

namespace UnityEngine
{
    public class Camera : Behaviour
    {
        public float orthographicSize = 5f;

        public static Camera main
        {
            get
            {
                GameObject tagged = GameObject.all.Find(g => g.tag == "MainCamera" && g.activeInHierarchy);
                return tagged == null ? null : tagged.camera;
            }
        }

        /// <summary>
        /// Every camera here maps as an orthographic view centred on its own position, with no
        /// projection, rotation or viewport setting; Unity uses each camera's own projection and
        /// rect.
        /// </summary>
        float unitsPerPixel { get { return orthographicSize * 2f / Screen.height; } }

        public Vector3 ScreenToWorldPoint(Vector3 point)
        {
            Vector3 at = transform.position;
            return new Vector3(at.x + (point.x - Screen.width / 2f) * unitsPerPixel, at.y + (point.y - Screen.height / 2f) * unitsPerPixel, at.z + point.z);
        }

        public Vector3 WorldToScreenPoint(Vector3 point)
        {
            Vector3 at = transform.position;
            return new Vector3((point.x - at.x) / unitsPerPixel + Screen.width / 2f, (point.y - at.y) / unitsPerPixel + Screen.height / 2f, point.z - at.z);
        }

        public Ray ScreenPointToRay(Vector3 point)
        {
            return new Ray(ScreenToWorldPoint(new Vector3(point.x, point.y, 0f)), Vector3.forward);
        }
    }

    public class Collider : Component
    {
        public bool enabled = true;
        public Vector3 size = new Vector3(1f, 1f, 1f);
        public Bounds bounds { get { return new Bounds(transform.position, Vector3.Scale(size, transform.localScale)); } }
    }

    public class BoxCollider : Collider
    {
    }

    // A text's bounds come from its characters and characterSize; any other renderer is the unit quad.
    public class Renderer : Component
    {
        public bool enabled = true;
        /// <summary>
        /// This is a plain field, null until set; Unity's renderer.material instead returns an
        /// instance copy of the shared material.
        /// </summary>
        public Material material;

        public Bounds bounds
        {
            get
            {
                TextMesh text = gameObject.GetComponent<TextMesh>();
                Vector3 size = text == null ? new Vector3(1f, 1f, 0f) : new Vector3(text.text.Length * text.characterSize, text.characterSize, 0f);
                return new Bounds(transform.position, Vector3.Scale(size, transform.localScale));
            }
        }
    }

    public class Material : Object
    {
    }

    public class Font : Object
    {
        public Material material;
    }

    public class TextAsset : Object
    {
        public string text;
    }

    public class TextMesh : Component
    {
        public string text = "";
        public Font font;
        public float characterSize = 1f;
    }

    public class Animation : Behaviour
    {
        public string played;
        public void Play(string clip) { played = clip; }
    }

    // A played state lasts length seconds, then the animator is back to idle.
    public class Animator : Behaviour
    {
        public float length = 1f;
        string state;
        float until;

        public void Play(string stateName)
        {
            state = stateName;
            until = Time.time + length;
        }

        public AnimatorStateInfo GetCurrentAnimatorStateInfo(int layer)
        {
            return new AnimatorStateInfo(Time.time < until ? state : "Idle");
        }
    }

    public struct AnimatorStateInfo
    {
        string state;
        public AnimatorStateInfo(string name) { state = name; }
        public bool IsName(string name) { return state == name; }
    }

    public class ParticleSystem : Component
    {
        public int emitted;
        public void Emit(int count) { emitted += count; }
    }

    public class AudioSource : Behaviour
    {
        public int played;
        public void Play() { played++; }
    }
}
