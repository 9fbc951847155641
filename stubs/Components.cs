// A plain stand-in for the Unity engine's built-in components, 2D physics, input and attributes.
// No rendering, no sound device, no animation: each holds the state the scripts set and read.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public class Transform : Component
    {
        private Vector3 _position;

        /// <summary>
        /// With a parent, the object keeps localPosition from it and turns with it.
        /// </summary>
        public Transform parent;
        public Vector3 localPosition;

        public Vector3 position
        {
            get => parent == null ? _position : parent.position + parent.rotation * localPosition;
            set => _position = value;
        }

        public Quaternion rotation { get; set; }

        public Vector3 up
        {
            get => rotation * Vector3.up;
            set => rotation = new Quaternion { degrees = MathF.Atan2(-value.x, value.y) * 180 / MathF.PI };
        }

        public void Rotate(Vector3 axis, float angle)
        {
            rotation = new Quaternion { degrees = rotation.degrees + axis.z * angle };
        }
    }

    public enum ForceMode2D
    {
        Force,
        Impulse
    }

    public class Rigidbody2D : Component
    {
        public Vector2 velocity;
        public float gravityScale = 1;
        public float angularDrag;
        internal Vector2 force;

        public void AddForce(Vector2 force, ForceMode2D mode = ForceMode2D.Force)
        {
            if (mode == ForceMode2D.Impulse)
            {
                velocity += force;
            }
            else
            {
                this.force += force;
            }
        }
    }

    public class Collider2D : Component
    {
        public float radius = 0.5f;
        public bool isTrigger;
    }

    public class CircleCollider2D : Collider2D
    {
    }

    public class Collision2D
    {
        public GameObject gameObject { get; internal set; }
    }

    /// <summary>
    /// Moves every body by its velocity, then tells touching circles, as the engine's step does.
    /// </summary>
    public static class Physics2D
    {
        private static HashSet<(Collider2D, Collider2D)> _touching = new HashSet<(Collider2D, Collider2D)>();

        internal static void Reset()
        {
            _touching.Clear();
        }

        internal static void Simulate()
        {
            var colliders = new List<Collider2D>();
            foreach (GameObject obj in Engine.objects.ToArray())
            {
                if (obj.GetComponent<Rigidbody2D>() is Rigidbody2D body)
                {
                    body.velocity += (body.force + new Vector2(0, -9.81f) * body.gravityScale) * Time.fixedDeltaTime;
                    body.force = Vector2.zero;
                    obj.transform.position += (Vector3)(body.velocity * Time.fixedDeltaTime);
                }

                colliders.AddRange(obj.components.FindAll(c => c is Collider2D).ConvertAll(c => (Collider2D)c));
            }

            var now = new HashSet<(Collider2D, Collider2D)>();
            for (int i = 0; i < colliders.Count; i++)
            {
                for (int j = i + 1; j < colliders.Count; j++)
                {
                    Collider2D a = colliders[i], b = colliders[j];
                    float gap = ((Vector2)a.transform.position - (Vector2)b.transform.position).magnitude;
                    if (a.gameObject != b.gameObject && gap < a.radius + b.radius &&
                        (a.GetComponent<Rigidbody2D>() || b.GetComponent<Rigidbody2D>()))
                    {
                        now.Add((a, b));
                    }
                }
            }

            foreach ((Collider2D a, Collider2D b) in now)
            {
                bool began = !_touching.Contains((a, b));
                if (a.isTrigger || b.isTrigger)
                {
                    if (began)
                    {
                        Tell(a, b, "OnTriggerEnter2D");
                    }

                    Tell(a, b, "OnTriggerStay2D");
                }
                else if (began)
                {
                    Engine.SendTo(a.gameObject, "OnCollisionEnter2D", new Collision2D { gameObject = b.gameObject });
                    Engine.SendTo(b.gameObject, "OnCollisionEnter2D", new Collision2D { gameObject = a.gameObject });
                }
            }

            foreach ((Collider2D a, Collider2D b) in _touching)
            {
                if (!now.Contains((a, b)) && (a.isTrigger || b.isTrigger))
                {
                    Tell(a, b, "OnTriggerExit2D");
                }
            }

            _touching = now;
        }

        private static void Tell(Collider2D a, Collider2D b, string message)
        {
            Engine.SendTo(a.gameObject, message, b);
            Engine.SendTo(b.gameObject, message, a);
        }
    }

    public enum KeyCode
    {
        Mouse0,
        Escape,
        W,
        A,
        S,
        D,
        X,
        Z,
        C,
        UpArrow,
        DownArrow,
        LeftArrow,
        RightArrow
    }

    /// <summary>
    /// A device stand-in: the host presses and releases keys and moves the mouse between frames.
    /// </summary>
    public static class Input
    {
        private static readonly HashSet<KeyCode> Held = new HashSet<KeyCode>();
        private static readonly HashSet<KeyCode> WentDown = new HashSet<KeyCode>();

        public static Vector3 mousePosition { get; set; }

        public static bool GetKey(KeyCode key) => Held.Contains(key);

        public static bool GetKeyDown(KeyCode key) => WentDown.Contains(key);

        public static float GetAxisRaw(string axisName) => Math.Clamp(axisName == "Horizontal"
            ? Axis(KeyCode.A, KeyCode.D) + Axis(KeyCode.LeftArrow, KeyCode.RightArrow)
            : Axis(KeyCode.S, KeyCode.W) + Axis(KeyCode.DownArrow, KeyCode.UpArrow), -1, 1);

        public static void Press(KeyCode key)
        {
            if (Held.Add(key))
            {
                WentDown.Add(key);
            }
        }

        public static void Release(KeyCode key)
        {
            Held.Remove(key);
        }

        internal static void EndFrame()
        {
            WentDown.Clear();
        }

        internal static void Reset()
        {
            Held.Clear();
            WentDown.Clear();
            mousePosition = Vector3.zero;
        }

        private static float Axis(KeyCode negative, KeyCode positive) => (GetKey(positive) ? 1 : 0) - (GetKey(negative) ? 1 : 0);
    }

    public class Camera : Component
    {
        private const float ScreenWidth = 800;
        private const float ScreenHeight = 600;

        public float orthographicSize = 5;

        public static Camera main => FindObjectOfType<Camera>();

        public Vector3 ScreenToWorldPoint(Vector3 screen)
        {
            float unitsPerPixel = orthographicSize * 2 / ScreenHeight;
            return new Vector3(transform.position.x + (screen.x - ScreenWidth / 2) * unitsPerPixel,
                transform.position.y + (screen.y - ScreenHeight / 2) * unitsPerPixel);
        }

        public Vector3 WorldToScreenPoint(Vector3 world)
        {
            float pixelsPerUnit = ScreenHeight / (orthographicSize * 2);
            return new Vector3(ScreenWidth / 2 + (world.x - transform.position.x) * pixelsPerUnit,
                ScreenHeight / 2 + (world.y - transform.position.y) * pixelsPerUnit);
        }
    }

    public class Animator : Component
    {
        private readonly Dictionary<int, bool> _values = new Dictionary<int, bool>();

        public static int StringToHash(string name) => name.GetHashCode();

        public void SetBool(int id, bool value) => _values[id] = value;

        public void SetBool(string name, bool value) => SetBool(StringToHash(name), value);

        public void SetTrigger(string name) => SetBool(name, true);

        /// <summary>
        /// Reads a bool, or whether a trigger was set.
        /// </summary>
        public bool GetBool(string name) => _values.GetValueOrDefault(StringToHash(name));
    }

    public class Sprite : Object
    {
        public Sprite(string name)
        {
            this.name = name;
        }
    }

    public class SpriteRenderer : Component
    {
        public Sprite sprite;
        public Color color = Color.white;
    }

    public class AudioClip : Object
    {
        public AudioClip(string name)
        {
            this.name = name;
        }
    }

    public class AudioSource : Component
    {
        public AudioClip clip;
        public float volume = 1;
        public float pitch = 1;
        public bool loop;

        public bool isPlaying { get; private set; }

        public void Play() => isPlaying = true;

        public void Stop() => isPlaying = false;
    }

    public class ParticleSystem : Component
    {
        public bool isPlaying { get; private set; }

        public void Play() => isPlaying = true;
    }

    public class AsyncOperation
    {
        internal readonly string sceneName;

        internal AsyncOperation(string sceneName)
        {
            this.sceneName = sceneName;
            SceneManagement.SceneManager.pending = this;
        }

        public float progress => isDone ? 1 : 0.9f;
        public bool isDone { get; internal set; }

        /// <summary>
        /// The scene loads at the end of the frame while its activation is allowed.
        /// </summary>
        public bool allowSceneActivation
        {
            set => SceneManagement.SceneManager.pending = value ? this : null;
        }
    }

    public class SerializeField : Attribute
    {
    }

    public class HideInInspector : Attribute
    {
    }

    public class MultilineAttribute : Attribute
    {
    }

    public class SpaceAttribute : Attribute
    {
    }

    public class HeaderAttribute : Attribute
    {
        public HeaderAttribute(string header)
        {
        }
    }

    public class TooltipAttribute : Attribute
    {
        public TooltipAttribute(string tooltip)
        {
        }
    }

    public class RangeAttribute : Attribute
    {
        public RangeAttribute(float min, float max)
        {
        }
    }
}
