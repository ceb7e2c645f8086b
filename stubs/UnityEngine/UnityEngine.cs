// A plain stand-in for the Unity engine, which no registry serves: only the members that src/ calls
// and what the host needs to lay out a scene, plus Engine, the frame loop that the real engine runs.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public struct Vector3
    {
        public float x, y, z;
        public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }
        public override string ToString() => $"({x}, {y}, {z})";
    }

    public struct Quaternion
    {
        public float x, y, z, w;
        public Quaternion(float x, float y, float z, float w) { this.x = x; this.y = y; this.z = z; this.w = w; }
    }

    /// <summary>
    /// The default value is clear (0, 0, 0, 0).
    /// </summary>
    public struct Color
    {
        public float r, g, b, a;
        public Color(float r, float g, float b, float a) { this.r = r; this.g = g; this.b = b; this.a = a; }
        public static Color white => new Color(1, 1, 1, 1);
        public static Color black => new Color(0, 0, 0, 1);
    }

    /// <summary>
    /// Every ray of this stand-in is cast along +z.
    /// </summary>
    public struct Ray
    {
        public Vector3 origin;
    }

    public struct RaycastHit
    {
        public Vector3 point;
        public Collider collider;
    }

    public class Object
    {
        public string name;

        public static GameObject Instantiate(GameObject original, Vector3 position, Quaternion rotation)
        {
            var clone = new GameObject(original.name + "(Clone)") { tag = original.tag };
            clone.transform.position = position;
            return clone;
        }

        public static void Destroy(Object obj) => Engine.s_Scene.Remove(obj as GameObject);
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
    }

    public class Behaviour : Component { }

    public class MonoBehaviour : Behaviour
    {
        internal bool m_Started;
    }

    public class Transform : Component
    {
        public Vector3 position;
    }

    public class SpriteRenderer : Component
    {
        public Color color;
        public int sortingOrder;
    }

    public class Collider : Component { }

    public class BoxCollider : Collider
    {
        public Vector3 center;
        public Vector3 size = new Vector3(1, 1, 1);
    }

    /// <summary>
    /// An orthographic camera that looks along +z: a screen point is a world x, y.
    /// </summary>
    public class Camera : Behaviour
    {
        public static Camera main => GameObject.FindGameObjectsWithTag("MainCamera").FirstOrDefault()?.GetComponent<Camera>();

        public Ray ScreenPointToRay(Vector3 position) =>
            new Ray { origin = new Vector3(position.x, position.y, gameObject.transform.position.z) };
    }

    /// <summary>
    /// Every object is a root: this stand-in has no hierarchy.
    /// </summary>
    public class GameObject : Object
    {
        public string tag = "Untagged";
        public Transform transform { get; }
        internal readonly List<Component> m_Components = new List<Component>();

        /// <summary>
        /// Joins the loaded scene; made before the first load, it stays out of every scene, as an asset.
        /// </summary>
        public GameObject(string name)
        {
            this.name = name;
            transform = AddComponent<Transform>();
            Engine.s_Scene?.Add(this);
        }

        public T AddComponent<T>() where T : Component, new()
        {
            var component = new T { gameObject = this };
            m_Components.Add(component);
            return component;
        }

        public T GetComponent<T>() => m_Components.OfType<T>().FirstOrDefault();

        public static GameObject Find(string name) => Engine.s_Scene.FirstOrDefault(o => o.name == name.TrimStart('/'));

        public static GameObject[] FindGameObjectsWithTag(string tag) => Engine.s_Scene.Where(o => o.tag == tag).ToArray();
    }

    public static class Input
    {
        internal static bool s_Down;
        public static Vector3 mousePosition { get; internal set; }

        public static bool GetMouseButtonDown(int button) => button == 0 && s_Down;
    }

    public static class Physics
    {
        /// <summary>
        /// Hits the nearest box ahead of the ray whose x, y extent holds it, on the box's front face.
        /// </summary>
        public static bool Raycast(Ray ray, out RaycastHit hitInfo)
        {
            hitInfo = default;
            foreach (var box in Engine.s_Scene.Select(o => o.GetComponent<BoxCollider>()).Where(b => b != null))
            {
                var p = box.gameObject.transform.position;
                float front = p.z + box.center.z - box.size.z / 2;
                if (Math.Abs(ray.origin.x - p.x - box.center.x) <= box.size.x / 2
                    && Math.Abs(ray.origin.y - p.y - box.center.y) <= box.size.y / 2
                    && front >= ray.origin.z && (hitInfo.collider == null || front < hitInfo.point.z))
                    hitInfo = new RaycastHit { point = new Vector3(ray.origin.x, ray.origin.y, front), collider = box };
            }
            return hitInfo.collider != null;
        }
    }

    public static class Time
    {
        public static float deltaTime { get; internal set; }
    }

    public static class Random
    {
        private static readonly System.Random s_Random = new System.Random();

        public static int Range(int minInclusive, int maxExclusive) => s_Random.Next(minInclusive, maxExclusive);
    }

    /// <summary>
    /// Not Unity's API: the engine's loop, which the host drives.
    /// </summary>
    public static class Engine
    {
        internal static List<GameObject> s_Scene;
        internal static bool s_Reload;
        private static Action s_BuildScene;

        /// <summary>
        /// Sets what scene 0 builds and loads it.
        /// </summary>
        public static void Load(Action buildScene)
        {
            s_BuildScene = buildScene;
            s_Reload = false;
            s_Scene = new List<GameObject>();
            s_BuildScene();
        }

        /// <summary>
        /// One frame: a click, if any, happens at the given point. Start runs once on each new
        /// MonoBehaviour before its first Update, and a LoadScene takes effect at the end.
        /// </summary>
        public static void Frame(float deltaTime, Vector3? click = null)
        {
            Time.deltaTime = deltaTime;
            Input.s_Down = click.HasValue;
            Input.mousePosition = click ?? Input.mousePosition;
            var behaviours = s_Scene.SelectMany(o => o.m_Components).OfType<MonoBehaviour>().ToList();
            foreach (var behaviour in behaviours.Where(b => !b.m_Started))
            {
                behaviour.m_Started = true;
                Call(behaviour, "Start");
            }
            foreach (var behaviour in behaviours)
                Call(behaviour, "Update");
            if (s_Reload)
                Load(s_BuildScene);
        }

        private static void Call(MonoBehaviour behaviour, string method) =>
            behaviour.GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)?.Invoke(behaviour, null);
    }
}

namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
        /// <summary>
        /// Takes effect at the end of the frame. Scene 0 is the only scene.
        /// </summary>
        public static void LoadScene(int sceneBuildIndex) => Engine.s_Reload = true;
    }
}
