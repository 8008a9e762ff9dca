// Stand-in for the game engine's object model (UnityEngine): game objects with components, the
// transform hierarchy, behaviours, cameras, renderers, mouse input, time and the console log.
// It holds state and does the math; it renders nothing. EngineLoop is the engine's frame loop,
// which the host calls once a frame.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    [AttributeUsage(AttributeTargets.Field)]
    public class SerializeField : Attribute { }

    [AttributeUsage(AttributeTargets.Field)]
    public class HeaderAttribute : Attribute
    {
        public HeaderAttribute(string header) { }
    }

    public enum Space { World, Self }

    public enum PrimitiveType { Sphere }

    public class Object
    {
        string ownName;
        public virtual string name { get => ownName; set => ownName = value; }
    }

    public class GameObject : Object
    {
        /// <summary>Every object of the loaded scene, in creation order.</summary>
        internal static readonly List<GameObject> scene = new List<GameObject>();

        readonly List<Component> components = new List<Component>();
        public Transform transform { get; }
        public bool activeSelf { get; private set; } = true;
        public bool activeInHierarchy =>
            activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);

        public GameObject(string name)
        {
            this.name = name;
            transform = AddComponent<Transform>();
            scene.Add(this);
        }

        public void SetActive(bool value) => activeSelf = value;

        public T GetComponent<T>() where T : class => components.OfType<T>().FirstOrDefault();
        internal IEnumerable<Component> Components => components;

        public T AddComponent<T>() where T : Component, new()
        {
            var component = new T { gameObject = this };
            components.Add(component);
            return component;
        }

        /// <summary>
        /// Finds an active object by name, or by a "Parent/Child" path whose last names must match
        /// the object and its nearest parents ("/Root/Child" must start at a root).
        /// </summary>
        public static GameObject Find(string name)
        {
            string[] parts = name.Split('/');
            bool fromRoot = parts[0].Length == 0;
            if (fromRoot) parts = parts.Skip(1).ToArray();
            foreach (var candidate in scene)
            {
                if (!candidate.activeInHierarchy) continue;
                Transform t = candidate.transform;
                int i = parts.Length - 1;
                while (i >= 0 && t != null && t.gameObject.name == parts[i]) { t = t.parent; i--; }
                if (i < 0 && (!fromRoot || t == null)) return candidate;
            }
            return null;
        }

        public static GameObject CreatePrimitive(PrimitiveType type)
        {
            var primitive = new GameObject(type.ToString());
            primitive.AddComponent<Renderer>();
            return primitive;
        }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject.transform;
        public override string name { get => gameObject.name; set => gameObject.name = value; }
        public T GetComponent<T>() where T : class => gameObject.GetComponent<T>();
    }

    public class Behaviour : Component
    {
        public bool enabled { get; set; } = true;
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool started;
    }

    public class Transform : Component
    {
        readonly List<Transform> children = new List<Transform>();
        public Transform parent { get; private set; }
        public Vector3 localPosition { get; set; }
        public Quaternion localRotation { get; set; } = Quaternion.identity;
        public Vector3 localScale { get; set; } = Vector3.one;

        public int childCount => children.Count;
        public Transform GetChild(int index) => children[index];

        /// <summary>Keeps the world position and rotation, as the engine does by default.</summary>
        public void SetParent(Transform newParent)
        {
            Vector3 worldPosition = position;
            Quaternion worldRotation = rotation;
            parent?.children.Remove(this);
            parent = newParent;
            parent?.children.Add(this);
            position = worldPosition;
            rotation = worldRotation;
        }

        Vector3 TransformPoint(Vector3 point)
        {
            Vector3 p = localPosition + localRotation * Vector3.Scale(localScale, point);
            return parent == null ? p : parent.TransformPoint(p);
        }

        Vector3 InverseTransformPoint(Vector3 point)
        {
            Vector3 p = Quaternion.Inverse(localRotation) * ((parent == null ? point : parent.InverseTransformPoint(point)) - localPosition);
            return new Vector3(p.x / localScale.x, p.y / localScale.y, p.z / localScale.z);
        }

        public Vector3 position
        {
            get => parent == null ? localPosition : parent.TransformPoint(localPosition);
            set => localPosition = parent == null ? value : parent.InverseTransformPoint(value);
        }

        public Quaternion rotation
        {
            get => parent == null ? localRotation : parent.rotation * localRotation;
            set => localRotation = parent == null ? value : Quaternion.Inverse(parent.rotation) * value;
        }

        public Vector3 forward => rotation * Vector3.forward;
        public Vector3 right => rotation * Vector3.right;
        public Vector3 up => rotation * Vector3.up;

        /// <summary>Turns +z towards the point with world up as the roll reference.</summary>
        public void LookAt(Vector3 worldPosition)
        {
            Vector3 direction = worldPosition - position;
            if (direction != Vector3.zero)
                rotation = Quaternion.LookRotation(direction, Vector3.up);
        }

        public void Rotate(Vector3 axis, float angle, Space relativeTo = Space.Self)
        {
            if (relativeTo == Space.Self)
                localRotation = localRotation * Quaternion.AngleAxis(angle, axis);
            else
                rotation = Quaternion.AngleAxis(angle, axis) * rotation;
        }

        /// <summary>Moves along the object's own axes.</summary>
        public void Translate(Vector3 translation) => position = position + rotation * translation;
    }

    public class RectTransform : Component
    {
        public Vector2 sizeDelta { get; set; }
    }

    public class Material
    {
        public Color color = Color.white;
    }

    public class Renderer : Component
    {
        public Material material { get; } = new Material();
    }

    public class Sprite : Object { }

    public class Camera : Behaviour
    {
        /// <summary>The screen's size in pixels, which mouse positions are given in.</summary>
        public const float screenWidth = 1920f, screenHeight = 1080f;

        public Rect rect { get; set; } = new Rect(0, 0, 1, 1);

        public Vector3 ScreenToViewportPoint(Vector3 position) => new Vector3(
            (position.x / screenWidth - rect.x) / rect.width,
            (position.y / screenHeight - rect.y) / rect.height,
            position.z);
    }

    /// <summary>Mouse state; the host sets it, and each frame ends the presses and the scroll.</summary>
    public static class Input
    {
        static readonly bool[] held = new bool[3], pressed = new bool[3];
        public static Vector3 mousePosition { get; set; }
        public static Vector2 mouseScrollDelta { get; set; }

        public static bool GetMouseButton(int button) => held[button];
        public static bool GetMouseButtonDown(int button) => pressed[button];

        public static void SetMouseButton(int button, bool down)
        {
            pressed[button] = down && !held[button];
            held[button] = down;
        }

        internal static void EndFrame()
        {
            Array.Clear(pressed);
            mouseScrollDelta = new Vector2(0, 0);
        }
    }

    public static class Time
    {
        public static float deltaTime { get; set; }
    }

    public static class Debug
    {
        public static void Log(object message) => Console.WriteLine(message);
        public static void LogWarning(object message) => Console.WriteLine("Warning: " + message);
        public static void LogError(object message) => Console.WriteLine("Error: " + message);
        /// <summary>Draws nothing: lines are the renderer's.</summary>
        public static void DrawLine(Vector3 start, Vector3 end, Color color) { }
    }

    /// <summary>
    /// The engine's frame loop. Start runs once, before the first Update, for each enabled
    /// behaviour on an object active in the hierarchy; then every Update, then every LateUpdate.
    /// An exception in one script is logged and the others go on.
    /// </summary>
    public static class EngineLoop
    {
        public static void Frame(float deltaTime)
        {
            Time.deltaTime = deltaTime;
            var behaviours = GameObject.scene.SelectMany(o => o.Components).OfType<MonoBehaviour>().ToList();
            foreach (var b in behaviours.Where(Live).Where(b => !b.started))
            {
                b.started = true;
                Call(b, "Start");
            }
            foreach (var b in behaviours.Where(b => Live(b) && b.started)) Call(b, "Update");
            foreach (var b in behaviours.Where(b => Live(b) && b.started)) Call(b, "LateUpdate");
            Input.EndFrame();
        }

        static bool Live(MonoBehaviour b) =>
            b.enabled && b.gameObject.activeInHierarchy && GameObject.scene.Contains(b.gameObject);

        static void Call(MonoBehaviour b, string method)
        {
            var m = b.GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, Type.EmptyTypes);
            try { m?.Invoke(b, null); }
            catch (TargetInvocationException e)
            {
                Console.WriteLine($"Exception in {b.GetType().Name}.{method}: {e.InnerException.GetType().Name}: {e.InnerException.Message}");
            }
        }
    }
}
