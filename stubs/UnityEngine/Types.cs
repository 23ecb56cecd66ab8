// Stand-in for the rest of the Unity engine that the scripts use: math, 2D, camera, sound, prefs, resources.
// Nothing is drawn and no sound is played: what would be seen or heard is printed.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace UnityEngine
{
    public struct Vector3
    {
        public float x, y, z;

        public Vector3(float x, float y, float z)
        {
            this.x = x;
            this.y = y;
            this.z = z;
        }

        public static Vector3 operator +(Vector3 a, Vector3 b) => new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
        public static Vector3 operator -(Vector3 a, Vector3 b) => new Vector3(a.x - b.x, a.y - b.y, a.z - b.z);
        public static Vector3 operator *(Vector3 a, float k) => new Vector3(a.x * k, a.y * k, a.z * k);

        public override string ToString()
        {
            return $"({x:F1}, {y:F1}, {z:F1})";
        }
    }

    public struct Color
    {
        public float r, g, b, a;

        public Color(float r, float g, float b)
        {
            this.r = r;
            this.g = g;
            this.b = b;
            a = 1;
        }
    }

    public class HeaderAttribute : Attribute
    {
        public HeaderAttribute(string header)
        {
        }
    }

    public class Sprite : Object
    {
    }

    public class AudioClip : Object
    {
    }

    public class SpriteRenderer : Component
    {
        public Sprite sprite;
    }

    public class Rigidbody2D : Component
    {
        public Vector3 velocity;
    }

    public class Collider2D : Behaviour
    {
    }

    public class BoxCollider2D : Collider2D
    {
        public Vector3 size = new Vector3(1, 1, 0);
    }

    public class Light : Behaviour
    {
        public float intensity = 1;
    }

    public class Canvas : Behaviour
    {
        public Camera worldCamera;
    }

    public class Camera : Behaviour
    {
        public float orthographicSize = 5;

        public static Camera main => GameObject.FindGameObjectWithTag("MainCamera")?.GetComponent<Camera>();

        // orthographic: the camera sees 2 x orthographicSize units from bottom to top
        public Vector3 ScreenToWorldPoint(Vector3 p)
        {
            float k = 2 * orthographicSize / Screen.height;
            return new Vector3(transform.position.x + (p.x - Screen.width / 2f) * k, transform.position.y + (p.y - Screen.height / 2f) * k, p.z);
        }
    }

    public class Animator : Behaviour
    {
        static List<string> names = new List<string>();

        /// <summary>
        /// IDs here count names in the order they are first seen, not Unity's hash of the name, so
        /// a value taken from Unity would not match.
        /// </summary>
        public static int StringToHash(string name)
        {
            if (!names.Contains(name))
            {
                names.Add(name);
            }
            return names.IndexOf(name);
        }

        public void SetTrigger(int id)
        {
            Debug.Log("Animator " + name + ": " + names[id]);
        }
    }

    public class AudioSource : Behaviour
    {
        public bool mute;

        public static void PlayClipAtPoint(AudioClip clip, Vector3 position)
        {
            Debug.Log("Sound: " + clip.name);
        }
    }

    public static class Screen
    {
        public static int width = 1080, height = 1920;
    }

    public static class Application
    {
        public static void OpenURL(string url)
        {
            Debug.Log("Open URL: " + url);
        }

        // tells the host to stop
        public static void Quit()
        {
            Debug.Log("Application.Quit");
            Host.quit = true;
        }
    }

    public static class Debug
    {
        public static List<string> log = new List<string>();

        public static void Log(object message)
        {
            log.Add("" + message);
            Console.WriteLine(message);
        }
    }

    public static class Random
    {
        /// <summary>
        /// Seeded with 1, so every run draws the same numbers, unlike Unity, whose seed differs
        /// from run to run.
        /// </summary>
        internal static System.Random rng = new System.Random(1);

        public static int Range(int min, int max)
        {
            return rng.Next(min, max);
        }
    }

    // kept in a file, so that settings last from one run to the next
    public static class PlayerPrefs
    {
        public static string path = Path.Combine(AppContext.BaseDirectory, "PlayerPrefs.txt");
        internal static string loaded;
        static Dictionary<string, string> prefs;

        static Dictionary<string, string> Prefs()
        {
            if (loaded != path)
            {
                loaded = path;
                prefs = File.Exists(path) ? File.ReadAllLines(path).Select(l => l.Split('=', 2)).ToDictionary(p => p[0], p => p[1]) : new Dictionary<string, string>();
            }
            return prefs;
        }

        public static string GetString(string key)
        {
            return Prefs().TryGetValue(key, out var v) ? v : "";
        }

        public static int GetInt(string key)
        {
            int.TryParse(GetString(key), out int i);
            return i;
        }

        public static void SetString(string key, string value)
        {
            Prefs()[key] = value;
            File.WriteAllLines(path, prefs.Select(p => p.Key + "=" + p.Value));
        }

        public static void SetInt(string key, int value)
        {
            SetString(key, value.ToString());
        }
    }

    // a Sprite for each file under Resources/<path> beside the build output, named by the file
    public static class Resources
    {
        /// <summary>
        /// The type argument is ignored and every file, of any kind, becomes an empty Sprite, while
        /// Unity loads assets of that type from its Resources folders.
        /// </summary>
        public static Object[] LoadAll(string path, Type type)
        {
            Debug.Log("Resources loaded: " + path);
            return Directory.GetFiles(Path.Combine(AppContext.BaseDirectory, "Resources", path)).Order().Select(f => new Sprite { name = Path.GetFileNameWithoutExtension(f) }).ToArray();
        }
    }
}
