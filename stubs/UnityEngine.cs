// Stand-in for Unity's UnityEngine objects, components and transforms: only the members the game's
// scripts call. Engine.cs runs the frame loop and sends the messages.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class Object
    {
        public string name;
        internal bool destroyed;

        /// <summary>
        /// A destroyed object compares equal to null and is false as a bool, as in the engine.
        /// </summary>
        public static bool operator ==(Object a, Object b)
        {
            bool aNull = a is null || a.destroyed, bNull = b is null || b.destroyed;
            return aNull || bNull ? aNull && bNull : ReferenceEquals(a, b);
        }

        public static bool operator !=(Object a, Object b) => !(a == b);

        public static implicit operator bool(Object o) => o != null;

        public static void Destroy(Object o) => Engine.Destroy((o as Component)?.gameObject ?? (GameObject)o);

        public static void DontDestroyOnLoad(Object o) => ((o as Component)?.gameObject ?? (GameObject)o).kept = true;

        public static T FindObjectOfType<T>() where T : Component
        {
            return Engine.objects.Where(g => g.activeInHierarchy).Select(g => g.GetComponent<T>()).FirstOrDefault(c => c != null);
        }
    }

    public class GameObject : Object
    {
        public string tag = "Untagged";
        public bool activeSelf { get; private set; } = true;
        public Transform transform { get; private set; }
        internal bool kept;
        internal readonly List<Component> components = new List<Component>();

        public GameObject(string name, bool ui = false)
        {
            this.name = name;
            transform = ui ? new RectTransform() : new Transform();
            Attach(transform);
            Engine.objects.Add(this);
        }

        public bool activeInHierarchy => activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);

        public void SetActive(bool value)
        {
            var before = Engine.Subtree(this).Where(o => o.activeInHierarchy).ToList();
            activeSelf = value;
            foreach (var o in Engine.Subtree(this).Where(o => o.activeInHierarchy != before.Contains(o)))
            {
                Engine.Enable(o, value);
            }
        }

        public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();

        public Component GetComponent(System.Type type) => components.FirstOrDefault(type.IsInstanceOfType);

        public T AddComponent<T>() where T : Component, new()
        {
            T c = Attach(new T());
            if (activeInHierarchy)
            {
                Engine.Enable(this, true);
            }
            return c;
        }

        T Attach<T>(T c) where T : Component
        {
            c.gameObject = this;
            components.Add(c);
            return c;
        }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject.transform;
        public string tag => gameObject.tag;
        internal bool awoken, started;

        public T GetComponent<T>() => gameObject.GetComponent<T>();
    }

    public class MonoBehaviour : Component
    {
    }

    public class Transform : Component
    {
        public Transform parent;
        public Vector3 localPosition;
        public Vector3 localScale = Vector3.one;
        Vector3 angles;

        public Vector3 position
        {
            // Only adds the parent's position; Unity's position also applies the parent's rotation
            // and scale to localPosition.
            get => parent == null ? localPosition : parent.position + localPosition;
            set => localPosition = parent == null ? value : value - parent.position;
        }

        /// <summary>
        /// Kept in 0..360 on each axis.
        /// </summary>
        public Vector3 localEulerAngles
        {
            get => angles;
            set => angles = new Vector3(Wrap(value.x), Wrap(value.y), Wrap(value.z));
        }

        public Vector3 eulerAngles
        {
            // Adds parent and local angles axis by axis, where Unity composes the rotations; the
            // two agree only for turns about a single axis.
            get => parent == null ? angles : parent.eulerAngles + angles;
            set => localEulerAngles = parent == null ? value : value - parent.eulerAngles;
        }

        /// <summary>
        /// Built from yaw alone, so pitch and roll never tilt it, unlike Unity's forward and right,
        /// which follow the full rotation.
        /// </summary>
        public Vector3 forward => new Vector3(Mathf.Sin(Yaw), 0, Mathf.Cos(Yaw));
        public Vector3 right => new Vector3(Mathf.Cos(Yaw), 0, -Mathf.Sin(Yaw));
        float Yaw => eulerAngles.y * Mathf.Deg2Rad;

        /// <summary>
        /// Turns the yaw and pitch toward the point.
        /// </summary>
        public void LookAt(Vector3 target)
        {
            Vector3 d = target - position;
            float flat = Mathf.Sqrt(d.x * d.x + d.z * d.z);
            eulerAngles = new Vector3(-Mathf.Atan2(d.y, flat), Mathf.Atan2(d.x, d.z), 0) * Mathf.Rad2Deg;
        }

        internal bool IsUnder(Transform t) => this == t || parent != null && parent.IsUnder(t);

        static float Wrap(float a) => (a % 360 + 360) % 360;
    }

    public class RectTransform : Transform
    {
        public Vector2 anchoredPosition;
        public Vector2 sizeDelta;
    }
}
