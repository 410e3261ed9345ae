// Stand-in for the Unity engine (not Unity itself): the object model that the game's scripts use,
// Instantiate and Destroy, and the frame loop that a host program steps with Engine.Frame.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        public string name;
        internal bool Destroyed;

        static bool Alive(Object o) => !ReferenceEquals(o, null) && !o.Destroyed;
        // A destroyed object equals null, as in Unity.
        public static bool operator ==(Object a, Object b) => Alive(a) ? ReferenceEquals(a, b) : !Alive(b);
        public static bool operator !=(Object a, Object b) => !(a == b);
        public override bool Equals(object o) => ReferenceEquals(this, o);
        public override int GetHashCode() => base.GetHashCode();

        /// <summary>
        /// Copies the object with its children and components. Fields that point inside the original
        /// point at the copies; arrays and [Serializable] plain objects are copied.
        /// </summary>
        public static GameObject Instantiate(GameObject original)
        {
            var copies = new Dictionary<object, object>(ReferenceEqualityComparer.Instance);
            // Copies keep the original's name, unlike Unity, where Instantiate appends "(Clone)".
            GameObject copy = original.Copy(null, copies);
            foreach (object c in copies.Values.ToArray())
            {
                if (c is Component && !(c is Transform))
                {
                    // Every instance field of a script type is carried over and remapped, private
                    // ones included; Unity copies only serialized fields, so there unserialized
                    // private fields start at their defaults.
                    CopyFields(c, copies);
                }
            }
            if (copy.activeInHierarchy)
            {
                copy.Awaken();
            }
            return copy;
        }

        static void CopyFields(object o, Dictionary<object, object> copies)
        {
            for (Type t = o.GetType(); t != typeof(object) && t.Namespace != "UnityEngine"; t = t.BaseType)
            {
                foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    f.SetValue(o, CopyValue(f.GetValue(o), copies));
                }
            }
        }

        static object CopyValue(object v, Dictionary<object, object> copies)
        {
            if (v == null || v is string)
            {
                return v;
            }
            if (copies.TryGetValue(v, out object copy))
            {
                return copy;
            }
            if (v is Array a)
            {
                Array n = (Array)a.Clone();
                for (int i = 0; i < n.Length; i++)
                {
                    n.SetValue(CopyValue(n.GetValue(i), copies), i);
                }
                return n;
            }
            if (v is Object || !v.GetType().IsClass || !v.GetType().IsDefined(typeof(SerializableAttribute), false))
            {
                return v;
            }
            object s = typeof(object).GetMethod("MemberwiseClone", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(v, null);
            CopyFields(s, copies);
            return s;
        }

        /// <summary>
        /// Takes effect at the end of the frame.
        /// </summary>
        public static void Destroy(GameObject obj)
        {
            Engine.DestroyQueue.Add(obj);
        }

        public static T FindObjectOfType<T>() where T : Object
        {
            foreach (GameObject g in GameObject.Scene)
            {
                T found = g.GetComponent<T>();
                if (found != null && g.activeInHierarchy)
                {
                    return found;
                }
            }
            return null;
        }
    }

    public class GameObject : Object
    {
        internal static readonly List<GameObject> Scene = new List<GameObject>();
        public string tag = "Untagged";
        public readonly Transform transform;
        internal readonly List<Component> Components = new List<Component>();
        bool Active = true;
        bool Asset;

        public GameObject(string name)
        {
            this.name = name;
            transform = new Transform { gameObject = this };
            Scene.Add(this);
        }

        public GameObject gameObject => this;
        public bool activeSelf => Active;
        public bool activeInHierarchy => Active && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);

        /// <summary>
        /// No OnEnable or OnDisable is called here, unlike Unity.
        /// </summary>
        public void SetActive(bool value)
        {
            Active = value;
            if (activeInHierarchy)
            {
                Awaken();
            }
        }

        public T AddComponent<T>() where T : Component, new()
        {
            // No Awake runs here, unlike Unity, which wakes a new script at once on an active
            // object; this stub wakes it at the next Frame or SetActive.
            T c = new T { gameObject = this };
            Components.Add(c);
            return c;
        }

        public T GetComponent<T>()
        {
            foreach (Component c in Components)
            {
                if (c is T found)
                {
                    return found;
                }
            }
            return default;
        }

        /// <summary>
        /// Finds an active object of the scene by its name.
        /// </summary>
        public static GameObject Find(string name)
        {
            return Scene.FirstOrDefault(g => g.name == name && g.activeInHierarchy);
        }

        // Awake runs once, when the object first becomes active; assets (prefabs) never wake.
        internal void Awaken()
        {
            AwakeComponents();
            foreach (Transform child in transform.children.ToArray())
            {
                if (child.gameObject.activeSelf)
                {
                    child.gameObject.Awaken();
                }
            }
        }

        internal void AwakeComponents()
        {
            if (Asset || Destroyed)
            {
                return;
            }
            foreach (Component c in Components.ToArray())
            {
                if (c is MonoBehaviour m && !m.Awoken)
                {
                    m.Awoken = true;
                    Engine.Call(m, "Awake");
                }
            }
        }

        internal void MakeAsset()
        {
            Asset = true;
            Scene.Remove(this);
            foreach (Transform child in transform.children)
            {
                child.gameObject.MakeAsset();
            }
        }

        internal GameObject Copy(Transform parent, Dictionary<object, object> copies)
        {
            GameObject g = new GameObject(name) { tag = tag, Active = Active };
            copies[this] = g;
            copies[transform] = g.transform;
            g.transform.parent = parent;
            g.transform.localPosition = transform.localPosition;
            g.transform.eulerAngles = transform.eulerAngles;
            foreach (Component c in Components)
            {
                Component k = c.Clone();
                k.gameObject = g;
                g.Components.Add(k);
                copies[c] = k;
            }
            foreach (Transform child in transform.children)
            {
                child.gameObject.Copy(g.transform, copies);
            }
            return g;
        }

        internal void Destroy()
        {
            transform.parent = null;
            DestroyTree();
        }

        void DestroyTree()
        {
            Destroyed = true;
            transform.Destroyed = true;
            Scene.Remove(this);
            foreach (Component c in Components)
            {
                c.Destroyed = true;
            }
            foreach (Transform child in transform.children)
            {
                child.gameObject.DestroyTree();
            }
        }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject.transform;

        public T GetComponent<T>() => gameObject.GetComponent<T>();
        public bool CompareTag(string tag) => gameObject.tag == tag;

        internal Component Clone()
        {
            Component c = (Component)MemberwiseClone();
            if (c is MonoBehaviour m)
            {
                m.Awoken = false;
                m.Started = false;
            }
            return c;
        }
    }

    public class Behaviour : Component
    {
        public bool enabled = true;
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool Awoken;
        internal bool Started;

        /// <summary>
        /// Runs the routine up to its first yield now, then one step a frame after the Updates.
        /// </summary>
        public void StartCoroutine(IEnumerator routine)
        {
            if (routine.MoveNext())
            {
                Engine.Coroutines.Add((this, routine));
            }
        }
    }

    public enum Space
    {
        World,
        Self
    }

    public class Transform : Component
    {
        Transform Parent;
        internal readonly List<Transform> children = new List<Transform>();
        public Vector3 localPosition;
        Vector3 Euler;

        // Keeps the world position, as Unity does.
        public Transform parent
        {
            get => Parent;
            set
            {
                Vector3 p = position;
                Parent?.children.Remove(this);
                Parent = value;
                Parent?.children.Add(this);
                position = p;
            }
        }

        public Vector3 position
        {
            get => ReferenceEquals(Parent, null) ? localPosition : Parent.position + localPosition;
            set => localPosition = ReferenceEquals(Parent, null) ? value : value - Parent.position;
        }

        /// <summary>
        /// Plain Euler angles in degrees, each kept within 0 to 360.
        /// </summary>
        public Vector3 eulerAngles
        {
            get => Euler;
            set => Euler = new Vector3(Wrap(value.x), Wrap(value.y), Wrap(value.z));
        }

        static float Wrap(float a) => (a % 360 + 360) % 360;

        /// <summary>
        /// Matches a direct child's name only; Unity's Transform.Find also takes paths such as
        /// "a/b".
        /// </summary>
        public Transform Find(string n) => children.Find(c => c.gameObject.name == n);

        /// <summary>
        /// relativeTo is ignored and the move is always along world axes; in Unity, Space.Self
        /// moves along the object's own axes.
        /// </summary>
        public void Translate(float x, float y, float z, Space relativeTo)
        {
            position += new Vector3(x, y, z);
        }

        /// <summary>
        /// relativeTo is ignored and the angles are simply added; Unity composes the rotations,
        /// which in general gives other angles.
        /// </summary>
        public void Rotate(float x, float y, float z, Space relativeTo = Space.Self)
        {
            eulerAngles += new Vector3(x, y, z);
        }

        // Turns the forward axis (+z at no rotation) towards the target.
        public void LookAt(Transform target, Vector3 worldUp)
        {
            // worldUp is ignored and roll is always 0, unlike Unity, which turns the up side
            // towards worldUp.
            Vector3 d = target.position - position;
            float pitch = -(float)Math.Atan2(d.y, Math.Sqrt(d.x * d.x + d.z * d.z));
            float yaw = (float)Math.Atan2(d.x, d.z);
            eulerAngles = new Vector3(pitch * 180 / (float)Math.PI, yaw * 180 / (float)Math.PI, 0);
        }
    }

    /// <summary>
    /// The host's side of the engine: it builds the scene, then calls Frame once a frame.
    /// </summary>
    public static class Engine
    {
        internal static readonly List<(MonoBehaviour Owner, IEnumerator Routine)> Coroutines = new List<(MonoBehaviour, IEnumerator)>();
        internal static readonly List<GameObject> DestroyQueue = new List<GameObject>();
        static readonly Dictionary<(Type, string), MethodInfo> Methods = new Dictionary<(Type, string), MethodInfo>();

        /// <summary>
        /// Destroys the whole scene and the registered prefabs, for a new one.
        /// </summary>
        public static void Reset()
        {
            foreach (GameObject g in GameObject.Scene.Concat(Resources.Prefabs.Values).ToArray())
            {
                g.Destroy();
            }
            Resources.Prefabs.Clear();
            Coroutines.Clear();
            DestroyQueue.Clear();
            Application.Quitting = false;
        }

        /// <summary>
        /// Awake for what became active, Start before the first Update, Update, one step of each
        /// coroutine, then the end of the frame: the mouse buttons are released and Destroy takes effect.
        /// </summary>
        public static void Frame()
        {
            GameObject[] objects = GameObject.Scene.ToArray();
            // Every scene object is in the list, so each wakes only its own components here.
            foreach (GameObject g in objects)
            {
                if (g.activeInHierarchy)
                {
                    g.AwakeComponents();
                }
            }
            // Only Start and Update are called; Unity also calls FixedUpdate, LateUpdate and
            // OnEnable.
            foreach (GameObject g in objects)
            {
                foreach (Component c in g.Components.ToArray())
                {
                    if (c is MonoBehaviour m && m.enabled && !m.Destroyed && g.activeInHierarchy)
                    {
                        if (!m.Started)
                        {
                            m.Started = true;
                            Call(m, "Start");
                        }
                        if (m.enabled)
                        {
                            Call(m, "Update");
                        }
                    }
                }
            }
            // A coroutine steps once a frame whatever it yields, so a yielded wait lasts one
            // frame, unlike Unity; it also keeps running while its object is inactive, whereas
            // Unity stops it.
            foreach (var c in Coroutines.ToArray())
            {
                if (c.Owner.Destroyed || !Step(c.Routine))
                {
                    Coroutines.Remove(c);
                }
            }
            Input.Down = false;
            Input.Up = false;
            foreach (GameObject g in DestroyQueue.ToArray())
            {
                g.Destroy();
            }
            DestroyQueue.Clear();
        }

        static bool Step(IEnumerator routine)
        {
            try
            {
                return routine.MoveNext();
            }
            catch (Exception e)
            {
                Console.WriteLine(e);
                return false;
            }
        }

        // An exception from a script is printed and the frame goes on, as in Unity.
        internal static void Call(MonoBehaviour m, string method)
        {
            if (!Methods.TryGetValue((m.GetType(), method), out MethodInfo info))
            {
                info = m.GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, Type.EmptyTypes);
                Methods[(m.GetType(), method)] = info;
            }
            try
            {
                info?.Invoke(m, null);
            }
            catch (TargetInvocationException e)
            {
                Console.WriteLine(e.InnerException);
            }
        }
    }
}
