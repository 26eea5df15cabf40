// Stand-in for the Unity engine (UnityEngine): audio, animation, particles, physics and rendering components and assets; they hold the values set on them.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public enum WrapMode
    {
        Default = 0,
        Once = 1,
        Loop = 2,
        PingPong = 4,
        ClampForever = 8
    }

    public enum PlayMode
    {
        StopSameLayer = 0,
        StopAll = 4
    }

    public enum CameraClearFlags
    {
        Skybox = 1,
        Color = 2
    }

    public class AudioClip : Object
    {
        public float length { get; internal set; }
    }

    // Plays nothing; isPlaying is true from Play until Stop or the clip's length has passed (always while looping).
    public class AudioSource : Behaviour
    {
        AudioClip current;
        double startTime;
        bool playing;

        public AudioClip clip;
        /// <summary>
        /// A plain field that keeps any value, where Unity clamps the volume to the range 0 to 1.
        /// </summary>
        public float volume = 1f;
        public float pitch = 1f;
        public bool loop;
        public bool playOnAwake = true;

        public bool isPlaying
        {
            get
            {
                if (!playing || current == null)
                {
                    return false;
                }
                return loop || Time.timeD - startTime < current.length / Math.Max(Math.Abs(pitch), 1e-3f);
            }
        }

        public void Play()
        {
            current = clip;
            playing = clip != null;
            startTime = Time.timeD;
        }

        public void Stop()
        {
            playing = false;
        }

        /// <summary>
        /// While anything is playing, the one-shot is dropped here; Unity plays PlayOneShot on top
        /// of whatever the source is already playing.
        /// </summary>
        public void PlayOneShot(AudioClip oneShot)
        {
            if (!isPlaying && oneShot != null)
            {
                current = oneShot;
                playing = true;
                startTime = Time.timeD;
            }
        }
    }

    public class AnimationClip : Object
    {
        public float length { get; internal set; }
        public float frameRate = 30f;
    }

    // Holds speed/time of one clip; time runs on with the game time while its state plays.
    public class AnimationState
    {
        float baseTime;
        double syncedAt;
        float stateSpeed = 1f;
        internal bool playing;

        public string name;
        public AnimationClip clip;
        public bool enabled;

        public float length { get { return clip != null ? clip.length : 0f; } }

        public float speed
        {
            get { return stateSpeed; }
            set
            {
                baseTime = time;
                syncedAt = Time.timeD;
                stateSpeed = value;
            }
        }

        public float time
        {
            get { return playing ? baseTime + (float)(Time.timeD - syncedAt) * stateSpeed : baseTime; }
            set
            {
                baseTime = value;
                syncedAt = Time.timeD;
            }
        }

        public float normalizedTime
        {
            get { return length > 0f ? time / length : 0f; }
            set { time = value * length; }
        }

        internal bool IsRunning(WrapMode ownerMode)
        {
            if (!playing)
            {
                return false;
            }
            WrapMode mode = ownerMode;
            if (mode == WrapMode.Loop || mode == WrapMode.PingPong || mode == WrapMode.ClampForever)
            {
                return true;
            }
            float t = time;
            return stateSpeed >= 0f ? t < length : t > 0f;
        }
    }

    public class Animation : Behaviour
    {
        readonly Dictionary<string, AnimationState> states = new Dictionary<string, AnimationState>();

        public AnimationClip clip;
        public bool playAutomatically = true;
        public WrapMode wrapMode;

        // A state asked for by a name the animation does not hold yet is made on the spot, with no clip.
        public AnimationState this[string name]
        {
            get
            {
                // Unity's indexer gives null for a name it does not hold, instead of adding a
                // state.
                if (!states.TryGetValue(name, out AnimationState s))
                {
                    s = new AnimationState { name = name, clip = clip != null && clip.name == name ? clip : null };
                    states[name] = s;
                }
                return s;
            }
        }

        public bool isPlaying
        {
            get
            {
                foreach (AnimationState s in states.Values)
                {
                    if (s.IsRunning(wrapMode))
                    {
                        return true;
                    }
                }
                return false;
            }
        }

        public bool IsPlaying(string name)
        {
            return states.TryGetValue(name, out AnimationState s) && s.IsRunning(wrapMode);
        }

        public bool Play()
        {
            return clip != null && Play(clip.name, PlayMode.StopSameLayer);
        }

        public bool Play(string animation)
        {
            return Play(animation, PlayMode.StopSameLayer);
        }

        // As in Unity, a name with no clip behind it plays nothing and answers false.
        public bool Play(string animation, PlayMode mode)
        {
            AnimationState s = this[animation];
            if (s.clip == null)
            {
                return false;
            }
            // Every state stops whatever the mode, and the mode argument is never read; in Unity
            // StopSameLayer leaves states on other layers playing.
            Stop();
            s.time = s.speed >= 0f ? 0f : s.length;
            s.playing = true;
            s.enabled = true;
            return true;
        }

        public void Stop()
        {
            foreach (AnimationState s in states.Values)
            {
                StopState(s);
            }
        }

        static void StopState(AnimationState s)
        {
            s.time = 0f;
            s.playing = false;
            s.enabled = false;
        }

        public void Rewind()
        {
            foreach (AnimationState s in states.Values)
            {
                s.time = 0f;
            }
        }

        // Would apply the current pose; there is no pose here.
        public void Sample()
        {
        }

        public void AddClip(AnimationClip newClip, string newName)
        {
            AnimationState s = this[newName];
            s.clip = newClip;
        }

        // The frames firstFrame..lastFrame of newClip, as a clip of its own.
        public void AddClip(AnimationClip newClip, string newName, int firstFrame, int lastFrame)
        {
            AnimationClip part = new AnimationClip { name = newName, frameRate = newClip.frameRate };
            part.length = Math.Max(0, lastFrame - firstFrame) / newClip.frameRate;
            AddClip(part, newName);
        }

        public AnimationClip GetClip(string name)
        {
            return states.TryGetValue(name, out AnimationState s) ? s.clip : null;
        }

        public void RemoveClip(string clipName)
        {
            states.Remove(clipName);
        }
    }

    // Emits nothing; remembers whether it plays.
    public class ParticleSystem : Component
    {
        bool playing;

        public float startDelay;
        public bool playOnAwake = true;
        public bool loop = true;
        public float time;

        public bool isPlaying { get { return playing; } }

        public void Play()
        {
            Play(true);
        }

        public void Play(bool withChildren)
        {
            playing = true;
            ForChildren(withChildren, p => p.playing = true);
        }

        public void Stop()
        {
            Stop(true);
        }

        public void Stop(bool withChildren)
        {
            playing = false;
            ForChildren(withChildren, p => p.playing = false);
        }

        public void Clear()
        {
            Clear(true);
        }

        public void Clear(bool withChildren)
        {
            time = 0f;
            ForChildren(withChildren, p => p.time = 0f);
        }

        public void Simulate(float t, bool withChildren, bool restart)
        {
            time = restart ? t : time + t;
            ForChildren(withChildren, p => p.time = restart ? t : p.time + t);
        }

        void ForChildren(bool withChildren, Action<ParticleSystem> act)
        {
            if (!withChildren || go == null)
            {
                return;
            }
            foreach (ParticleSystem p in go.GetComponentsInChildren<ParticleSystem>(true))
            {
                if (p != this)
                {
                    act(p);
                }
            }
        }
    }

    // Physics does not run here: a body holds its values, and its position/rotation are its transform's.
    public class Rigidbody : Component
    {
        public Vector3 velocity;
        public Vector3 angularVelocity;
        public bool useGravity = true;
        public bool isKinematic;

        public Vector3 position
        {
            get { return transform.position; }
            set { transform.position = value; }
        }
    }

    public class Collider : Component
    {
        public bool enabled = true;
        public bool isTrigger;
    }

    public class BoxCollider : Collider
    {
        public Vector3 center;
        public Vector3 size = Vector3.one;
    }

    public class CapsuleCollider : Collider
    {
    }

    public class Joint : Component
    {
        public Rigidbody connectedBody;
    }

    public class HingeJoint : Joint
    {
    }

    public class SpringJoint : Joint
    {
    }

    // Keeps the properties set on it by name.
    public class Material : Object
    {
        readonly Dictionary<string, object> props = new Dictionary<string, object>();

        internal Material()
        {
        }

        public Texture mainTexture
        {
            get { return Get<Texture>("_MainTex", null); }
            set { props["_MainTex"] = value; }
        }

        T Get<T>(string key, T fallback)
        {
            return props.TryGetValue(key, out object v) && v is T t ? t : fallback;
        }

        public void SetFloat(string name, float value) { props[name] = value; }
        public void SetColor(string name, Color value) { props[name] = value; }
        public Color GetColor(string name) { return Get(name, Color.white); }
        public void SetTextureOffset(string name, Vector2 value) { props[name + "_ST_offset"] = value; }
    }

    public class Renderer : Component
    {
        Material mat;

        public bool enabled = true;

        // A renderer with no material gets a plain one on first use.
        public Material material
        {
            // Unity's getter gives this renderer its own copy of the shared material; here there
            // is no shared material, so an empty one is made instead.
            get
            {
                if (mat == null)
                {
                    mat = new Material();
                }
                return mat;
            }
            set { mat = value; }
        }
    }

    public class MeshRenderer : Renderer
    {
    }

    public class SkinnedMeshRenderer : Renderer
    {
    }

    public class Mesh : Object
    {
        public Vector3[] vertices = new Vector3[0];
    }

    public class MeshFilter : Component
    {
        Mesh own;

        public Mesh mesh
        {
            get
            {
                if (own == null)
                {
                    own = new Mesh();
                }
                return own;
            }
            set { own = value; }
        }
    }

    public class Texture : Object
    {
        public virtual int width { get; set; }
        public virtual int height { get; set; }
    }

    public class Texture2D : Texture
    {
        public Texture2D(int width, int height)
        {
            this.width = width;
            this.height = height;
        }
    }

    public class TextAsset : Object
    {
        public string text { get; internal set; } = "";

        public TextAsset()
        {
        }

        public TextAsset(string text)
        {
            this.text = text;
        }

        public override string ToString()
        {
            return text;
        }
    }

    public class Camera : Behaviour
    {
        public float fieldOfView = 60f;
        public CameraClearFlags clearFlags = CameraClearFlags.Skybox;
    }

    public static class RenderSettings
    {
        public static bool fog;
    }

    public static class Gizmos
    {
        // Editor-only drawing; nothing is drawn in a player.
        public static void DrawIcon(Vector3 center, string name, bool allowScaling)
        {
        }
    }

    public class GUIText : Behaviour
    {
        public string text = "";
    }
}
