// Stand-in for the Unity player loop: frames of a fixed step, time, input, 2D triggers and scene loading.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public static class Host
    {
        const float Step = 0.02f;
        public static Action[] Scenes;          // a builder for each build index
        public static bool quit;
        internal static int frames, scene = -1, loading = -1;
        internal static bool building;
        internal static List<GameObject> objects = new List<GameObject>();
        internal static List<Object> dying = new List<Object>();
        internal static List<Coroutine> routines = new List<Coroutine>();
        internal static List<Action> later = new List<Action>();
        static HashSet<(BoxCollider2D, BoxCollider2D)> touching = new HashSet<(BoxCollider2D, BoxCollider2D)>();

        // a fresh world: no objects, time 0, no input, no scene
        public static void Reset()
        {
            foreach (var g in objects)
            {
                g.destroyed = true;
                g.comps.ForEach(c => c.destroyed = true);
            }
            objects.Clear();
            dying.Clear();
            routines.Clear();
            later.Clear();
            touching.Clear();
            frames = 0;
            scene = loading = -1;
            quit = false;
            Time.time = Time.timeSinceLevelLoad = Time.realtimeSinceStartup = 0;
            Time.timeScale = 1;
            Input.Clear();
            Debug.log.Clear();
            Social.Reset();
            Random.rng = new System.Random(1);
            PlayerPrefs.loaded = null;
        }

        // runs plugin events on the next frame
        public static void NextFrame(Action action)
        {
            later.Add(action);
        }

        public static void Run(float seconds)
        {
            for (float t = 0; t < seconds - Step / 2 && !quit; t += Step)
            {
                Frame();
            }
        }

        public static void Frame()
        {
            frames++;
            // Every frame counts as a fixed 0.02 s here, for the scaled deltaTime and for
            // realtimeSinceStartup, whereas Unity measures the real time between frames.
            Time.deltaTime = Step * Time.timeScale;
            Time.time += Time.deltaTime;
            Time.timeSinceLevelLoad += Time.deltaTime;
            Time.realtimeSinceStartup += Step;
            var now = later;
            later = new List<Action>();
            now.ForEach(a => a());
            Physics();
            var live = Object.FindObjectsOfType<MonoBehaviour>();
            foreach (var b in live.Where(b => !b.started))
            {
                b.started = true;
                b.Send("Start");
            }
            foreach (var b in live.Where(b => b.gameObject.activeInHierarchy))
            {
                b.Send("Update");
            }
            foreach (var c in routines.ToArray().Where(c => c.frame != frames))
            {
                c.Step();
            }
            for (int i = 0; i < dying.Count; i++)
            {
                Kill(dying[i]);
            }
            dying.Clear();
            Input.Clear();
            if (loading >= 0)
            {
                Load();
            }
        }

        // moves rigidbodies by scaled time; a new overlap sends OnTriggerEnter2D to both objects
        static void Physics()
        {
            foreach (var rb in Object.FindObjectsOfType<Rigidbody2D>())
            {
                // Bodies here move only by their velocity, with no gravity, mass or collision
                // response, unlike Unity's Rigidbody2D, which applies gravity by default.
                rb.transform.position += rb.velocity * Time.deltaTime;
            }
            var cols = Object.FindObjectsOfType<BoxCollider2D>();
            for (int i = 0; i < cols.Length; i++)
            {
                for (int j = i + 1; j < cols.Length; j++)
                {
                    BoxCollider2D a = cols[i], b = cols[j];
                    Vector3 d = a.transform.position - b.transform.position, s = (a.size + b.size) * 0.5f;
                    // Any overlap of two box colliders, where one has a Rigidbody2D, sends
                    // OnTriggerEnter2D in this stub. Unity sends it only when one of the colliders
                    // is a trigger.
                    bool overlap = (a.GetComponent<Rigidbody2D>() ?? b.GetComponent<Rigidbody2D>()) != null && Math.Abs(d.x) < s.x && Math.Abs(d.y) < s.y;
                    if (!overlap)
                    {
                        touching.Remove((a, b));
                    }
                    else if (touching.Add((a, b)))
                    {
                        Send(a.gameObject, "OnTriggerEnter2D", b);
                        Send(b.gameObject, "OnTriggerEnter2D", a);
                    }
                }
            }
        }

        static void Send(GameObject g, string message, params object[] args)
        {
            foreach (var b in g.comps.OfType<MonoBehaviour>().ToArray())
            {
                b.Send(message, args);
            }
        }

        internal static void Wake(GameObject g)
        {
            if (g.activeInHierarchy)
            {
                foreach (var b in g.comps.OfType<MonoBehaviour>().ToArray())    // Awake when first active, OnEnable on each activation
                {
                    if (!b.awake)
                    {
                        b.awake = true;
                        b.Send("Awake");
                    }
                    b.Send("OnEnable");
                }
                foreach (var t in g.transform.children.ToArray())
                {
                    Wake(t.gameObject);
                }
            }
        }

        static void Kill(Object o)
        {
            if (o.destroyed)
            {
                return;
            }
            o.destroyed = true;
            if (o is GameObject g)
            {
                Send(g, "OnDestroy");
                g.comps.ForEach(c => c.destroyed = true);
                objects.Remove(g);
                g.transform.parent = null;
                foreach (var t in g.transform.children.ToArray())
                {
                    Kill(t.gameObject);
                }
            }
        }

        // destroys the old scene's objects but those kept, then builds the new one and wakes it
        static void Load()
        {
            foreach (var g in objects.Where(g => !g.kept && g.transform.parent is null).ToArray())
            {
                Kill(g);
            }
            scene = loading;
            loading = -1;
            Time.timeSinceLevelLoad = 0;
            int first = objects.Count;
            building = true;
            Scenes[scene]();
            building = false;
            foreach (var g in objects.Skip(first).Where(g => g.transform.parent is null).ToArray())
            {
                Wake(g);
            }
        }
    }

    public static class Time
    {
        public static float time, deltaTime, timeScale = 1, timeSinceLevelLoad, realtimeSinceStartup;
    }

    public enum KeyCode
    {
        None, Escape, Z, X, C
    }

    public static class Input
    {
        static KeyCode key;
        static bool touched;
        public static Vector3 mousePosition;

        /// <summary>
        /// Only the last key pressed in a frame counts in this stub, whereas Unity reports every
        /// key pressed that frame.
        /// </summary>
        public static bool GetKeyDown(KeyCode k)
        {
            return key == k;
        }

        public static bool GetMouseButtonDown(int button)
        {
            return touched && button == 0;
        }

        // the host presses a key or touches a screen point for one frame
        public static void Press(KeyCode k)
        {
            key = k;
        }

        public static void Touch(float x, float y)
        {
            touched = true;
            mousePosition = new Vector3(x, y, 0);
        }

        internal static void Clear()
        {
            key = KeyCode.None;
            touched = false;
        }
    }
}

namespace UnityEngine.SceneManagement
{
    public struct Scene
    {
        public int buildIndex;
    }

    public static class SceneManager
    {
        public static void LoadScene(int index)
        {
            Host.loading = index;
        }

        public static Scene GetActiveScene()
        {
            return new Scene { buildIndex = Host.scene };
        }
    }
}
