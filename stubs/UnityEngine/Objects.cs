// Stand-in for the Unity engine (not served here): objects, components, transforms and scripts.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
    public class Object
    {
        internal bool destroyed;

        public virtual string name { get; set; }

        internal virtual bool Alive() => !destroyed;

        public override string ToString() => name;

        // As in the engine, a destroyed object tests false.
        public static implicit operator bool(Object o) => !ReferenceEquals(o, null) && o.Alive();
    }

    public class GameObject : Object
    {
        readonly List<Component> components = new List<Component>();
        public readonly Transform transform;
        public string tag = "Untagged";
        public int layer;

        public bool activeSelf { get; private set; } = true;

        public GameObject gameObject => this;

        public GameObject(string name)
        {
            this.name = name;
            transform = AddComponent<Transform>();
            SceneManager.objects.Add(this);
        }

        public bool activeInHierarchy => activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);

        public bool active
        {
            get { return activeSelf; }
            set { SetActive(value); }
        }

        public T AddComponent<T>() where T : Component, new()
        {
            T component = new T();
            component.gameObject = this;
            components.Add(component);
            if (component is MonoBehaviour script && activeInHierarchy)
            {
                script.Wake();
            }
            return component;
        }

        public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();

        public T[] GetComponents<T>() => components.OfType<T>().ToArray();

        public void SetActive(bool value)
        {
            activeSelf = value;
            Refresh();
        }

        // Runs OnEnable/OnDisable (and Awake on first activation) on this object and its children.
        void Refresh()
        {
            bool on = activeInHierarchy;
            foreach (MonoBehaviour script in GetComponents<MonoBehaviour>())
            {
                if (on)
                {
                    script.Wake();
                }
                else
                {
                    script.Sleep();
                }
            }
            foreach (Transform child in transform.children.ToList())
            {
                child.gameObject.Refresh();
            }
        }

        // The first active object whose name and parents' names end with the path "A/B".
        public static GameObject Find(string name) => SceneManager.objects.FirstOrDefault(g => g.activeInHierarchy && EndsWith(g.transform, name.Split('/')));

        static bool EndsWith(Transform t, string[] path)
        {
            for (int i = path.Length - 1; i >= 0; i--, t = t.parent)
            {
                if (t == null || t.name != path[i])
                {
                    return false;
                }
            }
            return true;
        }

        /// <summary>
        /// A method name that no script defines is skipped silently here; Unity's SendMessage, with
        /// its default options, logs an error that the message has no receiver.
        /// </summary>
        public void SendMessage(string methodName, object value = null)
        {
            foreach (MonoBehaviour script in GetComponents<MonoBehaviour>())
            {
                script.Call(methodName, value);
            }
        }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }

        public Transform transform => gameObject.transform;

        public override string name
        {
            get { return gameObject.name; }
            set { gameObject.name = value; }
        }

        public string tag => gameObject.tag;

        internal override bool Alive() => gameObject.Alive();

        public T GetComponent<T>() => gameObject.GetComponent<T>();

        // Components of the active objects at and below this one.
        public T[] GetComponentsInChildren<T>()
        {
            if (!gameObject.activeInHierarchy)
            {
                return new T[0];
            }
            return gameObject.GetComponents<T>().Concat(transform.children.SelectMany(c => c.GetComponentsInChildren<T>())).ToArray();
        }
    }

    public class Transform : Component
    {
        internal readonly List<Transform> children = new List<Transform>();
        public Vector3 localPosition;
        public Quaternion localRotation = Quaternion.identity;

        public Transform parent { get; private set; }

        public Vector3 position
        {
            get { return parent == null ? localPosition : parent.position + parent.rotation * localPosition; }
            set { localPosition = parent == null ? value : Quaternion.Inverse(parent.rotation) * (value - parent.position); }
        }

        public Quaternion rotation
        {
            get { return parent == null ? localRotation : parent.rotation * localRotation; }
            set { localRotation = parent == null ? value : Quaternion.Inverse(parent.rotation) * value; }
        }

        public Vector3 eulerAngles => rotation.eulerAngles;

        public Vector3 forward => rotation * Vector3.forward;

        public Matrix4x4 localToWorldMatrix => Matrix4x4.TRS(position, rotation, Vector3.one);

        public Matrix4x4 worldToLocalMatrix => Matrix4x4.TRS(Quaternion.Inverse(rotation) * (Vector3.zero - position), Quaternion.Inverse(rotation), Vector3.one);

        public int childCount => children.Count;

        public Transform GetChild(int index) => children[index];

        // Keeps the world position and rotation, as the engine does by default.
        public void SetParent(Transform newParent)
        {
            Vector3 p = position;
            Quaternion r = rotation;
            parent?.children.Remove(this);
            parent = newParent;
            newParent?.children.Add(this);
            SetPositionAndRotation(p, r);
        }

        public Transform Find(string path)
        {
            Transform t = this;
            foreach (string part in path.Split('/'))
            {
                t = t?.children.FirstOrDefault(c => c.name == part);
            }
            return t;
        }

        public void SetPositionAndRotation(Vector3 p, Quaternion r)
        {
            position = p;
            rotation = r;
        }
    }

    public class MonoBehaviour : Component
    {
        static readonly Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();
        bool on = true, awoken;
        internal bool live, started;

        public bool enabled
        {
            get { return on; }
            set
            {
                on = value;
                if (value && gameObject.activeInHierarchy)
                {
                    Wake();
                }
                else
                {
                    Sleep();
                }
            }
        }

        // Awake on first activation, then OnEnable; nothing while the host builds a scene.
        internal void Wake()
        {
            if (SceneManager.building)
            {
                return;
            }
            if (!awoken)
            {
                awoken = true;
                Call("Awake");
            }
            if (on && !live)
            {
                live = true;
                Call("OnEnable");
            }
        }

        internal void Sleep()
        {
            if (live)
            {
                live = false;
                Call("OnDisable");
            }
        }

        internal static MethodInfo Method(Type type, string name)
        {
            if (!methods.TryGetValue((type, name), out MethodInfo m))
            {
                m = methods[(type, name)] = type.GetMethod(name, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
            }
            return m;
        }

        // Calls a method of this script by name, private ones too; an exception is logged, as the
        // engine's console does, and the frame goes on.
        internal void Call(string name, object arg = null)
        {
            MethodInfo m = Method(GetType(), name);
            try
            {
                m?.Invoke(this, m.GetParameters().Length == 0 ? null : new[] { arg });
            }
            catch (TargetInvocationException e)
            {
                Console.WriteLine(e.InnerException.GetType().Name + " in " + GetType().Name + "." + name + ": " + e.InnerException.Message);
            }
        }

        public static void print(object message) => Console.WriteLine(message);

        public void Invoke(string methodName, float time) => Host.invokes.Add(new Host.Pending { owner = this, method = methodName, due = Host.clock + time });

        public void CancelInvoke(string methodName) => Host.invokes.RemoveAll(p => p.owner == this && p.method == methodName);

        public void StartCoroutine(IEnumerator routine) => Begin(routine, null);

        public void StartCoroutine(string methodName) => Begin((IEnumerator)Method(GetType(), methodName).Invoke(this, null), methodName);

        public void StartCoroutine(string methodName, object value) => Begin((IEnumerator)Method(GetType(), methodName).Invoke(this, new[] { value }), methodName);

        // Stops only what was started under the method's name, as in the engine.
        public void StopCoroutine(string methodName) => Host.routines.RemoveAll(r => r.owner == this && r.method == methodName);

        /// <summary>
        /// Starts the routine without checking whether the object is active; Unity logs an error
        /// and starts nothing when the object is inactive.
        /// </summary>
        void Begin(IEnumerator routine, string methodName)
        {
            Host.Routine r = new Host.Routine { body = routine, owner = this, method = methodName };
            if (r.Next())
            {
                Host.routines.Add(r);
            }
        }
    }
}
