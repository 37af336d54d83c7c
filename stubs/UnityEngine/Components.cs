// Stand-in for the Unity engine (UnityEngine): the built-in components and assets the scripts use.
// No rendering, sound output or physics engine: each keeps the state the scripts read, with Unity's timing rules.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public enum WrapMode { Default = 0, Once = 1, Loop = 2, PingPong = 4, ClampForever = 8 }

    public class Camera : Behaviour
    {
        public float orthographicSize = 5f;
        public Rect rect = new Rect(0f, 0f, 1f, 1f);
        public float nearClipPlane = 0.3f;
        public float depth;
        public float near { get { return nearClipPlane; } }

        /// <summary>The enabled camera on the active object tagged MainCamera.</summary>
        public static Camera main
        {
            get
            {
                return StandIn.Tagged("MainCamera").Select(g => g.GetComponent<Camera>()).FirstOrDefault(c => c && c.enabled);
            }
        }
        public static Camera mainCamera { get { return main; } }
        public static Camera[] allCameras
        {
            get
            {
                return (Camera[])StandIn.Cameras().Clone();
            }
        }

        // Screen and world map one to one in x and y; z is the distance in front of the camera.
        public Vector3 ScreenToWorldPoint(Vector3 p) { return new Vector3(p.x, p.y, transform.position.z + p.z); }
        public Vector3 WorldToScreenPoint(Vector3 p) { return new Vector3(p.x, p.y, p.z - transform.position.z); }
        public Vector3 ViewportToWorldPoint(Vector3 p) { return ScreenToWorldPoint(new Vector3(p.x * Screen.width, p.y * Screen.height, p.z)); }
        public Ray ScreenPointToRay(Vector3 p) { return new Ray(new Vector3(p.x, p.y, transform.position.z), Vector3.forward); }
    }

    /// <summary>A box around its transform: size on the collider (default 1 each way), centre offset.</summary>
    public class Collider : Component
    {
        [SerializeField] bool isOn = true;
        public bool isTrigger;
        public Vector3 center;
        public Vector3 size = Vector3.one;
        public bool enabled { get { return isOn; } set { isOn = value; StandIn.Changed(); } }
        public Bounds bounds { get { return new Bounds(transform.position + center, size); } }
    }
    public class BoxCollider : Collider { }

    public static class Physics
    {
        /// <summary>Enabled colliders on active objects whose box reaches into the circle around the
        /// point in x and y (depth does not separate things, as for triggers).</summary>
        public static Collider[] OverlapSphere(Vector3 position, float radius)
        {
            return StandIn.ActiveColliders().Where(c =>
            {
                Bounds b = c.bounds;
                b.center = new Vector3(b.center.x, b.center.y, position.z);
                return b.SqrDistance(position) <= radius * radius;
            }).ToArray();
        }
    }

    public class Renderer : Component
    {
        [SerializeField] bool isOn = true;
        public Material material;
        public bool enabled { get { return isOn; } set { isOn = value; } }
        /// <summary>
        /// The bounds here are a box of the object's world scale around its position; Unity's are
        /// the world-space box around the rendered mesh.
        /// </summary>
        public Bounds bounds { get { return new Bounds(transform.position, transform.lossyScale); } }
    }
    public class MeshRenderer : Renderer { }

    public class MeshFilter : Component { public Mesh mesh; }

    public class Mesh : Object
    {
        public Vector3[] vertices = new Vector3[0];
        public int[] triangles = new int[0];
        public Vector2[] uv = new Vector2[0];
        public Bounds bounds;
        /// <summary>
        /// In this stub the normals are never computed, and the mesh holds none at all; in Unity
        /// this call recomputes them from the triangles and vertices.
        /// </summary>
        public void RecalculateNormals() { }
        public void RecalculateBounds()
        {
            if (vertices.Length == 0) { bounds = new Bounds(); return; }
            Vector3 lo = vertices[0], hi = vertices[0];
            foreach (Vector3 v in vertices)
            {
                lo = new Vector3(Math.Min(lo.x, v.x), Math.Min(lo.y, v.y), Math.Min(lo.z, v.z));
                hi = new Vector3(Math.Max(hi.x, v.x), Math.Max(hi.y, v.y), Math.Max(hi.z, v.z));
            }
            bounds = new Bounds((lo + hi) * 0.5f, hi - lo);
        }
    }

    public class Shader : Object
    {
        /// <summary>
        /// Any name gives a new shader carrying that name in this stub, unlike Unity, where
        /// Shader.Find returns null when no shader of that name exists.
        /// </summary>
        public static Shader Find(string name) { return new Shader { name = name }; }
    }

    public class Material : Object
    {
        public Shader shader;
        public Color color = Color.white;
        public Texture mainTexture;
        public Material() { }
        public Material(Shader shader) { this.shader = shader; }
        /// <summary>
        /// Only "_MainTex" is stored here; any other property name is silently dropped, whereas
        /// Unity sets any texture property the material's shader has.
        /// </summary>
        public void SetTexture(string propertyName, Texture texture) { if (propertyName == "_MainTex") mainTexture = texture; }
    }

    public class Texture : Object { }
    public class Texture2D : Texture { }
    public class TextAsset : Object { public string text = ""; }
    public class GUISkin : Object { }
    public class GUIStyle { }
    public class TextMesh : Component { public string text = ""; }

    /// <summary>Alive for its duration after it starts (1 s for a blank effect).</summary>
    public class ParticleSystem : Component
    {
        public float duration = 1f;
        public bool loop;
        float startTime;
        internal override void OnAdded() { startTime = Time.time; }
        public bool IsAlive() { return loop || Time.time - startTime < duration; }
    }

    public class AudioClip : Object { public float length = 1f; }

    /// <summary>Plays a clip for its length (or forever when looping); no sound is made.</summary>
    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        [SerializeField] float level = 1f;
        /// <summary>0 to 1, as in Unity.</summary>
        public float volume { get { return level; } set { level = Mathf.Clamp01(value); } }
        public bool loop, mute;
        bool playing;
        float startedAt;

        public void Play() { playing = true; startedAt = Time.time; }
        public float time
        {
            get { return playing ? (clip != null && !loop ? Math.Min(Time.time - startedAt, clip.length) : Time.time - startedAt) : 0f; }
            set { startedAt = Time.time - value; }
        }
        public bool isPlaying
        {
            get { return playing && (loop || clip == null || Time.time - startedAt < clip.length); }
        }
    }

    public class AnimationClip : Object { public float length = 1f; public WrapMode wrapMode; }

    public class AnimationState
    {
        public string name;
        public AnimationClip clip;
        public float speed = 1f;
        public WrapMode wrapMode;
        public bool enabled;
        internal float startedAt;
        public float length { get { return clip.length; } }
        internal bool Playing(WrapMode animationMode)
        {
            if (!enabled || Time.time < startedAt) return false;
            WrapMode mode = wrapMode != WrapMode.Default ? wrapMode : animationMode;
            return mode == WrapMode.Loop || mode == WrapMode.PingPong || mode == WrapMode.ClampForever
                || (Time.time - startedAt) * Math.Abs(speed) < length;
        }
    }

    /// <summary>Plays clips by name: IsPlaying stays true for the clip's length unless it loops.
    /// A clip the object does not hold has no state and does not play, as in Unity.</summary>
    public class Animation : Behaviour, IEnumerable
    {
        public AnimationClip clip;
        public WrapMode wrapMode;
        [SerializeField] List<AnimationClip> clips = new List<AnimationClip>();
        readonly List<AnimationState> states = new List<AnimationState>();

        public void AddClip(AnimationClip c, string newName)
        {
            c.name = newName;
            clips.RemoveAll(x => x.name == newName);
            clips.Add(c);
            states.RemoveAll(s => s.name == newName);
            if (clip == null) clip = c;
        }

        AnimationState State(string stateName)
        {
            AnimationState s = states.FirstOrDefault(x => x.name == stateName);
            if (s != null) return s;
            AnimationClip c = clips.FirstOrDefault(x => x.name == stateName)
                ?? (clip != null && clip.name == stateName ? clip : null);
            if (c == null) return null;
            s = new AnimationState { name = stateName, clip = c, wrapMode = c.wrapMode };
            states.Add(s);
            return s;
        }

        public AnimationState this[string stateName] { get { return State(stateName); } }

        public bool Play(string animationName)
        {
            AnimationState st = State(animationName);
            if (st == null) return false;
            foreach (AnimationState s in states) s.enabled = false;
            st.enabled = true;
            st.startedAt = Time.time;
            return true;
        }
        /// <summary>
        /// This stub switches to the clip at once, with no blend; Unity fades the clip in over a
        /// short time while fading the others out.
        /// </summary>
        public void CrossFade(string animationName) { Play(animationName); }
        /// <summary>Starts the clip once everything playing now has ended.</summary>
        public AnimationState PlayQueued(string animationName)
        {
            AnimationState st = State(animationName);
            if (st == null) return null;
            float end = Time.time;
            foreach (AnimationState s in states.Where(s => s.Playing(wrapMode)))
                end = Math.Max(end, s.startedAt + s.length / Math.Max(0.0001f, Math.Abs(s.speed)));
            foreach (AnimationState s in states.Where(s => s != st && s.Playing(wrapMode)))
                s.wrapMode = s.wrapMode == WrapMode.Loop ? WrapMode.Once : s.wrapMode;
            st.enabled = true;
            st.startedAt = end;
            return st;
        }
        public bool IsPlaying(string animationName)
        {
            AnimationState s = states.FirstOrDefault(x => x.name == animationName);
            return s != null && s.Playing(wrapMode);
        }
        public bool isPlaying { get { return states.Any(s => s.Playing(wrapMode)); } }
        public IEnumerator GetEnumerator()
        {
            foreach (AnimationClip c in clips) State(c.name);
            return states.ToList().GetEnumerator();
        }
    }
}
