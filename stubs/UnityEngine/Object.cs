// Stand-in for the Unity engine's objects: Object, GameObject, components and MonoBehaviour messages.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        static int ids;
        int id = ++ids;
        internal bool destroyed;
        public virtual string name { get; set; }

        public int GetInstanceID()
        {
            return id;
        }

        public static bool operator ==(Object a, Object b)
        {
            return a is null || a.destroyed ? b is null || b.destroyed : ReferenceEquals(a, b);
        }

        public static bool operator !=(Object a, Object b)
        {
            return !(a == b);
        }

        public static implicit operator bool(Object o)
        {
            return o != null;
        }

        // the object goes at the end of the frame
        public static void Destroy(Object o)
        {
            Host.dying.Add(o);
        }

        public static void DestroyObject(Object o)
        {
            Destroy(o);
        }

        /// <summary>
        /// A component passed here throws a cast error in this stub, whereas Unity keeps that
        /// component's GameObject.
        /// </summary>
        public static void DontDestroyOnLoad(Object o)
        {
            ((GameObject)o).kept = true;
        }

        public static T[] FindObjectsOfType<T>() where T : Object
        {
            return Host.objects.Where(g => g.activeInHierarchy).SelectMany(g => g.comps.Prepend<Object>(g)).OfType<T>().ToArray();
        }

        // copies the object with its children and components, references into the copy pointed at the copy
        public static T Instantiate<T>(T original) where T : Object
        {
            // Here the original must be a GameObject, the clone keeps the same name, and only
            // public fields are copied. Unity also accepts a component, adds (Clone) to the name
            // and copies private serialized fields.
            var map = new Dictionary<Object, Object>();
            Host.building = true;
            var copy = Clone((GameObject)(Object)original, null, map);
            foreach (var pair in map.Where(p => p.Key is Component))
            {
                foreach (var f in pair.Key.GetType().GetFields(BindingFlags.Public | BindingFlags.Instance))
                {
                    var v = f.GetValue(pair.Key);
                    f.SetValue(pair.Value, v is Object o && map.TryGetValue(o, out var c) ? c : v);
                }
            }
            Host.building = false;
            Host.Wake(copy);
            return (T)(Object)copy;
        }

        static GameObject Clone(GameObject g, Transform parent, Dictionary<Object, Object> map)
        {
            var c = new GameObject(g.name, g.comps.Select(x => x.GetType()).ToArray()) { tag = g.tag, activeSelf = g.activeSelf };
            c.transform.parent = parent;
            map[g] = c;
            for (int i = 0; i < g.comps.Count; i++)
            {
                map[g.comps[i]] = c.comps[i];
            }
            foreach (var t in g.transform.children)
            {
                Clone(t.gameObject, c.transform, map);
            }
            return c;
        }
    }

    public class GameObject : Object
    {
        public string tag = "Untagged";
        public Transform transform;
        internal bool kept;
        internal List<Component> comps = new List<Component>();

        public GameObject(string name, params Type[] components)
        {
            this.name = name;
            transform = (Transform)Add(components.Contains(typeof(RectTransform)) ? typeof(RectTransform) : typeof(Transform));
            foreach (var t in components.Where(t => !typeof(Transform).IsAssignableFrom(t)))
            {
                Add(t);
            }
            Host.objects.Add(this);
        }

        public GameObject gameObject => this;
        public bool activeSelf { get; internal set; } = true;
        public bool activeInHierarchy => activeSelf && (transform.parent is null || transform.parent.gameObject.activeInHierarchy);

        public void SetActive(bool value)
        {
            bool was = activeInHierarchy;
            activeSelf = value;
            if (!was && activeInHierarchy && !Host.building)
            {
                Host.Wake(this);
            }
        }

        Component Add(Type t)
        {
            var c = (Component)Activator.CreateInstance(t);
            c.gameObject = this;
            comps.Add(c);
            return c;
        }

        public T GetComponent<T>()
        {
            return comps.OfType<T>().FirstOrDefault();
        }

        // itself first, then depth first
        public T[] GetComponentsInChildren<T>(bool includeInactive)
        {
            return Tree().Where(g => includeInactive || g.activeInHierarchy).SelectMany(g => g.comps.OfType<T>()).ToArray();
        }

        internal IEnumerable<GameObject> Tree()
        {
            return transform.children.SelectMany(t => t.gameObject.Tree()).Prepend(this);
        }

        public static GameObject FindGameObjectWithTag(string tag)
        {
            // A tag that is not defined gives null in this stub, unlike Unity, which throws.
            return Host.objects.FirstOrDefault(g => g.tag == tag && g.activeInHierarchy);
        }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject.transform;
        public override string name { get => gameObject.name; set => gameObject.name = value; }

        public T GetComponent<T>()
        {
            return gameObject.GetComponent<T>();
        }
    }

    public class Transform : Component
    {
        /// <summary>
        /// In this stub position is a plain field, so a child does not move with its parent, unlike
        /// Unity.
        /// </summary>
        public Vector3 position;
        internal List<Transform> children = new List<Transform>();
        Transform parentTransform;

        public Transform parent
        {
            get { return parentTransform; }
            set
            {
                parentTransform?.children.Remove(this);
                parentTransform = value;
                value?.children.Add(this);
            }
        }
    }

    public class RectTransform : Transform
    {
    }

    public class Behaviour : Component
    {
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool awake, started;

        internal void Send(string message, params object[] args)
        {
            GetType().GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)?.Invoke(this, BindingFlags.DoNotWrapExceptions, null, args, null);
        }

        public Coroutine StartCoroutine(IEnumerator routine)
        {
            var c = new Coroutine { owner = this, routine = routine, frame = Host.frames };
            Host.routines.Add(c);
            c.Step();
            return c;
        }
    }

    public class Coroutine
    {
        internal MonoBehaviour owner;
        internal IEnumerator routine;
        internal int frame;
        internal bool done;

        internal void Step()
        {
            if (owner.destroyed)
            {
                done = true;
            }
            else if (routine.Current is WaitForSeconds w ? Time.time >= w.end : !(routine.Current is Coroutine c) || c.done)
            {
                done = !routine.MoveNext();
            }
            if (done)
            {
                Host.routines.Remove(this);
            }
        }
    }

    public class WaitForSeconds
    {
        internal float end;

        public WaitForSeconds(float seconds)
        {
            end = Time.time + seconds;
        }
    }
}
