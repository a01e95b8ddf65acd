// A stand-in for the Unity engine: the parts of UnityEngine that src/ calls, no more.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public class GameObject
    {
        // The objects of the loaded scene; the engine's part clears it when it loads another.
        public static List<GameObject> all = new List<GameObject>();
        public string name;
        public string tag = "Untagged";
        public bool activeSelf = true;
        public Transform transform;
        private List<Component> components = new List<Component>();

        public GameObject(string name, Transform parent = null)
        {
            this.name = name;
            transform = AddComponent<Transform>();
            transform.parent = parent;
            all.Add(this);
        }

        public bool activeInHierarchy => activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);

        public static GameObject Find(string name) => all.Find(g => g.name == name && g.activeInHierarchy);

        public void SetActive(bool value) => activeSelf = value;

        public T AddComponent<T>() where T : Component, new()
        {
            T c = new T { gameObject = this };
            components.Add(c);
            return c;
        }

        public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();

        public T GetComponentInChildren<T>()
        {
            T c = GetComponent<T>();
            foreach (Transform child in transform.children)
                if (c == null && child.gameObject.activeSelf)
                    c = child.gameObject.GetComponentInChildren<T>();
            return c;
        }

        // Calls the method of that name, private ones too, on every behaviour of this object.
        public void SendMessage(string methodName, object value = null)
        {
            foreach (MonoBehaviour b in components.OfType<MonoBehaviour>())
            {
                MethodInfo m = b.GetType().GetMethod(methodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
                // A method that no behaviour has is skipped silently here, whereas Unity's
                // SendMessage by default logs an error when nothing receives it.
                m?.Invoke(b, m.GetParameters().Length == 0 ? null : new[] { value });
            }
        }
    }

    public class Component
    {
        public GameObject gameObject;
        public Transform transform => gameObject.transform;
        public string name => gameObject.name;
        public T GetComponent<T>() => gameObject.GetComponent<T>();
        public bool CompareTag(string tag) => gameObject.tag == tag;
    }

    public class MonoBehaviour : Component { }

    // Position is kept in world space; rotation as local Euler angles, since the scripts turn about one axis at a time.
    public class Transform : Component
    {
        private Transform parentTransform;
        public List<Transform> children = new List<Transform>();
        public Vector3 position;
        public Quaternion localRotation;

        public Transform parent
        {
            get => parentTransform;
            set
            {
                // Setting the parent only relinks the lists; a child later keeps its position when
                // its parent moves, unlike Unity, where children move with their parent.
                parentTransform?.children.Remove(this);
                parentTransform = value;
                value?.children.Add(this);
            }
        }

        public Vector3 forward
        {
            get
            {
                Vector3 e = localRotation.eulerAngles * (MathF.PI / 180f);
                return new Vector3(MathF.Sin(e.y) * MathF.Cos(e.x), -MathF.Sin(e.x), MathF.Cos(e.y) * MathF.Cos(e.x));
            }
        }

        public Vector3 right
        {
            get
            {
                float y = localRotation.eulerAngles.y * MathF.PI / 180f;
                return new Vector3(MathF.Cos(y), 0, -MathF.Sin(y));
            }
        }

        public void Rotate(Vector3 eulers) => localRotation.eulerAngles += eulers;

        public Transform Find(string name) => children.Find(c => c.name == name);
    }

    public class Collider : Component { }

    // The floor is the plane y = 0.
    public class CharacterController : Collider
    {
        public bool isGrounded;

        public void Move(Vector3 motion)
        {
            Vector3 p = transform.position + motion;
            isGrounded = p.y <= 0f;
            p.y = MathF.Max(p.y, 0f);
            transform.position = p;
        }
    }

    public class Animator : Component
    {
        public Dictionary<string, bool> bools = new Dictionary<string, bool>();
        public void SetBool(string name, bool value) => bools[name] = value;
        public bool GetBool(string name) => bools.TryGetValue(name, out bool v) && v;
    }

    public class AudioSource : Component
    {
        public bool isPlaying;
        public void Play() => isPlaying = true;
        public void Stop() => isPlaying = false;
    }

    public class Canvas : Component
    {
        public float scaleFactor = 1f;
    }

    public class CanvasGroup : Component
    {
        public float alpha = 1f;
        public bool blocksRaycasts = true;
    }

    public class RectTransform : Component
    {
        public Vector2 anchoredPosition;
    }

    public enum KeyCode { None, Space, Escape, A, D, S, W, LeftShift, Mouse0 }

    public enum CursorLockMode { None, Locked }

    public static class Cursor
    {
        public static CursorLockMode lockState;
        public static bool visible = true;
    }

    // The engine's part sets the keys held and pressed and the mouse movement of each frame.
    public static class Input
    {
        public static HashSet<KeyCode> held = new HashSet<KeyCode>();
        public static HashSet<KeyCode> pressed = new HashSet<KeyCode>();
        public static Vector2 mouse;

        public static bool GetKey(KeyCode key) => held.Contains(key);
        public static bool GetMouseButtonDown(int button) => pressed.Contains(KeyCode.Mouse0 + button);
        /// <summary>
        /// Only Jump is mapped, to Space; any other name gives false here, while Unity throws for a
        /// button not set up in its input settings.
        /// </summary>
        public static bool GetButtonDown(string button) => button == "Jump" && pressed.Contains(KeyCode.Space);

        public static float GetAxisRaw(string axis) =>
            axis == "Horizontal" ? Axis(KeyCode.D, KeyCode.A) : axis == "Vertical" ? Axis(KeyCode.W, KeyCode.S) : 0f;

        /// <summary>
        /// Keys give the raw value here, with none of the smoothing Unity applies to GetAxis.
        /// </summary>
        public static float GetAxis(string axis) => axis == "Mouse X" ? mouse.x : axis == "Mouse Y" ? mouse.y : GetAxisRaw(axis);

        private static float Axis(KeyCode plus, KeyCode minus) => (GetKey(plus) ? 1f : 0f) - (GetKey(minus) ? 1f : 0f);
    }

    public static class Time
    {
        /// <summary>
        /// Fixed here; in Unity it is the time the last frame took.
        /// </summary>
        public static float deltaTime = 0.02f;
    }

    public static class Mathf
    {
        /// <summary>
        /// Math.Clamp throws when min exceeds max; Unity's Mathf.Clamp does not throw.
        /// </summary>
        public static float Clamp(float value, float min, float max) => Math.Clamp(value, min, max);
    }

    public static class Debug
    {
        public static void Log(object message) => Console.WriteLine(message);
    }

    public struct Vector3
    {
        public float x, y, z;
        public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }
        public static Vector3 up => new Vector3(0, 1, 0);
        public float magnitude => MathF.Sqrt(x * x + y * y + z * z);
        public Vector3 normalized => magnitude > 1e-5f ? this * (1f / magnitude) : new Vector3();
        public static Vector3 operator +(Vector3 a, Vector3 b) => new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
        public static Vector3 operator *(Vector3 a, float d) => new Vector3(a.x * d, a.y * d, a.z * d);
        public override string ToString() => $"({x:0.00}, {y:0.00}, {z:0.00})";
    }

    public struct Vector2
    {
        public float x, y;
        public Vector2(float x, float y) { this.x = x; this.y = y; }
        public static Vector2 operator +(Vector2 a, Vector2 b) => new Vector2(a.x + b.x, a.y + b.y);
        public static Vector2 operator /(Vector2 a, float d) => new Vector2(a.x / d, a.y / d);
        public override string ToString() => $"({x:0.##}, {y:0.##})";
    }

    public struct Quaternion
    {
        public Vector3 eulerAngles;
        public static Quaternion Euler(float x, float y, float z) => new Quaternion { eulerAngles = new Vector3(x, y, z) };
    }

    public struct Color32
    {
        public byte r, g, b, a;
        public Color32(byte r, byte g, byte b, byte a) { this.r = r; this.g = g; this.b = b; this.a = a; }
        public override string ToString() => $"({r}, {g}, {b}, {a})";
    }

    [AttributeUsage(AttributeTargets.Field)]
    public class SerializeField : Attribute { }
}
