// Stand-in for the Unity engine (not Unity itself): values, the mouse and the one plain ray,
// time, random numbers, saved values, resources, the log, sound and the few components the
// game's scripts touch. Nothing is drawn.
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

        public static Vector3 up => new Vector3(0, 1, 0);
        public static Vector3 operator +(Vector3 a, Vector3 b) => new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
        public static Vector3 operator -(Vector3 a, Vector3 b) => new Vector3(a.x - b.x, a.y - b.y, a.z - b.z);
    }

    public struct Color
    {
        public float r, g, b, a;

        public Color(float r, float g, float b, float a)
        {
            this.r = r;
            this.g = g;
            this.b = b;
            this.a = a;
        }
    }

    public struct Ray
    {
        public Vector3 origin;
        public Vector3 direction;
    }

    public struct RaycastHit
    {
        public Vector3 point;
        public Transform transform;
    }

    public static class Input
    {
        public static Vector3 mousePosition;
        internal static bool Down;
        internal static bool Up;

        public static bool GetMouseButtonDown(int button) => button == 0 && Down;
        public static bool GetMouseButtonUp(int button) => button == 0 && Up;

        /// <summary>
        /// The host presses (true) or releases (false) the left button for the next frame.
        /// </summary>
        public static void SetMouseButton(bool down)
        {
            Down = down;
            Up = !down;
        }
    }

    public class Camera : Behaviour
    {
        public static Camera main => FindObjectOfType<Camera>();

        // Plain view: a screen point is an offset from the camera, and the view looks along +z.
        public Ray ScreenPointToRay(Vector3 pos)
        {
            return new Ray { origin = transform.position + new Vector3(pos.x, pos.y, 0), direction = new Vector3(0, 0, 1) };
        }
    }

    public class BoxCollider : Component
    {
        public Vector3 size = new Vector3(1, 1, 1);
    }

    public static class Physics
    {
        /// <summary>
        /// Hits the nearest active object with a collider whose box the ray passes through.
        /// </summary>
        public static bool Raycast(Ray ray, out RaycastHit hit, float maxDistance)
        {
            hit = default;
            float nearest = maxDistance;
            foreach (GameObject g in GameObject.Scene)
            {
                BoxCollider box = g.GetComponent<BoxCollider>();
                Vector3 p = g.transform.position;
                float distance = p.z - ray.origin.z;
                if (box != null && g.activeInHierarchy && Math.Abs(p.x - ray.origin.x) <= box.size.x / 2 && Math.Abs(p.y - ray.origin.y) <= box.size.y / 2 && distance >= 0 && distance < nearest)
                {
                    nearest = distance;
                    hit = new RaycastHit { point = new Vector3(ray.origin.x, ray.origin.y, p.z), transform = g.transform };
                }
            }
            return hit.transform != null;
        }
    }

    public static class Time
    {
        public static float deltaTime => 0.02f;
        public static float fixedDeltaTime => 0.02f;
    }

    public static class Random
    {
        static readonly System.Random Source = new System.Random();

        public static int Range(int min, int max) => Source.Next(min, max);
        public static float Range(float min, float max) => min + (float)Source.NextDouble() * (max - min);
    }

    /// <summary>
    /// Saved values, kept in the file at Path ("key=value" a line) so that they last from run to run.
    /// </summary>
    public static class PlayerPrefs
    {
        static string File = "PlayerPrefs.txt";
        static Dictionary<string, int> Values;

        public static string Path
        {
            get => File;
            set
            {
                File = value;
                Values = null;
            }
        }

        public static int GetInt(string key)
        {
            Load();
            return Values.TryGetValue(key, out int value) ? value : 0;
        }

        public static void SetInt(string key, int value)
        {
            Load();
            Values[key] = value;
            System.IO.File.WriteAllLines(File, Values.Select(v => v.Key + "=" + v.Value));
        }

        static void Load()
        {
            if (Values != null)
            {
                return;
            }
            Values = new Dictionary<string, int>();
            if (System.IO.File.Exists(File))
            {
                foreach (string line in System.IO.File.ReadAllLines(File))
                {
                    string[] pair = line.Split('=');
                    Values[pair[0]] = int.Parse(pair[1]);
                }
            }
        }
    }

    public static class Resources
    {
        internal static readonly Dictionary<string, GameObject> Prefabs = new Dictionary<string, GameObject>();

        public static Object Load(string path) => Prefabs.TryGetValue(path, out GameObject prefab) ? prefab : null;

        /// <summary>
        /// The host registers a prefab: it leaves the scene and is only copied from.
        /// </summary>
        public static void Register(string path, GameObject prefab)
        {
            Prefabs[path] = prefab;
            prefab.MakeAsset();
        }
    }

    public static class Debug
    {
        public static void Log(object message) => Console.WriteLine(message);
    }

    public static class Application
    {
        /// <summary>
        /// Set by Quit; the host ends the program.
        /// </summary>
        public static bool Quitting;

        public static void Quit()
        {
            Debug.Log("Application.Quit");
            Quitting = true;
        }
    }

    [AttributeUsage(AttributeTargets.Field)]
    public class HideInInspector : Attribute
    {
    }

    public class Material : Object
    {
    }

    public class MeshRenderer : Component
    {
        public Material material;
    }

    public class ParticleSystem : Component
    {
    }

    public class AudioClip : Object
    {
    }

    // The sound device: playing a clip prints its name.
    public class AudioSource : Behaviour
    {
        public void PlayOneShot(AudioClip clip) => Console.WriteLine("sound: " + clip.name);
    }
}

namespace UnityEngine.UI
{
    public class Image : Behaviour
    {
        public Color color;
        public float fillAmount = 1;
    }
}
