// Stands in for Unity's value types and static services: Vector3, Quaternion (here a facing
// direction alone), Color, Ray, RaycastHit, Time, Input, PlayerPrefs, Random, Debug, LayerMask and
// Physics.Raycast against sphere colliders. Input's setters are the device's part, for the start
// and the tests.
using System;
using System.Collections.Generic;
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

        public static Vector3 zero => new Vector3(0, 0, 0);
        public static Vector3 up => new Vector3(0, 1, 0);
        public static Vector3 forward => new Vector3(0, 0, 1);

        public float magnitude => (float)Math.Sqrt(Dot(this, this));

        public Vector3 normalized => magnitude > 0 ? this * (1 / magnitude) : zero;

        public void Set(float x, float y, float z) => this = new Vector3(x, y, z);

        public static float Dot(Vector3 a, Vector3 b) => a.x * b.x + a.y * b.y + a.z * b.z;

        public static float Distance(Vector3 a, Vector3 b) => (a - b).magnitude;

        public static Vector3 operator +(Vector3 a, Vector3 b) => new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
        public static Vector3 operator -(Vector3 a, Vector3 b) => new Vector3(a.x - b.x, a.y - b.y, a.z - b.z);
        public static Vector3 operator *(Vector3 a, float d) => new Vector3(a.x * d, a.y * d, a.z * d);
        public static Vector3 operator *(float d, Vector3 a) => a * d;

        public override string ToString() => $"({x:F1}, {y:F1}, {z:F1})";
    }

    public struct Quaternion
    {
        public Vector3 forward;

        public static Quaternion identity => new Quaternion { forward = Vector3.forward };
    }

    public struct Color
    {
        public float r, g, b, a;

        public static Color black => new Color { a = 1 };
        public static Color white => new Color { r = 1, g = 1, b = 1, a = 1 };
    }

    public class Material
    {
        public Color color = Color.white;
    }

    public struct Ray
    {
        public Vector3 origin, direction;
    }

    public struct RaycastHit
    {
        public Collider collider;
        public Vector3 point, normal;
    }

    public static class Time
    {
        public static float timeScale = 1;
        public static float fixedDeltaTime => 0.02f;
        public static float deltaTime => 0.02f * timeScale;
        public static float time => (float)Engine.now;
    }

    public enum KeyCode { Space }

    public static class Input
    {
        static readonly HashSet<string> held = new HashSet<string>(), pressed = new HashSet<string>();
        static readonly Dictionary<string, float> axes = new Dictionary<string, float>();

        public static bool GetKey(string name) => held.Contains(name);

        public static bool GetKeyDown(KeyCode key) => pressed.Contains(key.ToString().ToLower());

        public static float GetAxis(string axisName) => axes.TryGetValue(axisName, out float value) ? value : 0;

        /// <summary>Holds a key down, or lets it go; GetKeyDown sees it in the frame it went down.</summary>
        public static void SetKey(string name, bool down)
        {
            if (!down) held.Remove(name);
            else if (held.Add(name)) pressed.Add(name);
        }

        public static void SetAxis(string axisName, float value) => axes[axisName] = value;

        internal static void EndFrame() => pressed.Clear();

        internal static void Reset()
        {
            held.Clear();
            pressed.Clear();
            axes.Clear();
        }
    }

    public static class PlayerPrefs
    {
        static readonly Dictionary<string, string> strings = new Dictionary<string, string>();

        public static string GetString(string key) => strings.TryGetValue(key, out string value) ? value : "";

        public static void SetString(string key, string value) => strings[key] = value;

        public static void DeleteAll() => strings.Clear();
    }

    public static class Random
    {
        static readonly System.Random random = new System.Random();

        public static int Range(int min, int max) => random.Next(min, max);
    }

    public static class Debug
    {
        public static void Log(object message) => Console.WriteLine(message);
    }

    public static class LayerMask
    {
        static readonly List<string> names = new List<string> { "Default" };

        public static int NameToLayer(string layerName)
        {
            if (!names.Contains(layerName)) names.Add(layerName);
            return names.IndexOf(layerName);
        }

        public static int GetMask(params string[] layerNames) => layerNames.Sum(n => 1 << NameToLayer(n));
    }

    public static class Physics
    {
        /// <summary>Finds the nearest enabled collider of an active object on the mask's layers that the ray
        /// meets within maxDistance, each collider a sphere of its radius round its transform.</summary>
        public static bool Raycast(Ray ray, out RaycastHit hitInfo, float maxDistance, int layerMask)
        {
            hitInfo = default;
            float nearest = maxDistance;
            Vector3 dir = ray.direction.normalized;
            foreach (GameObject o in Engine.objects.Where(o => o.activeInHierarchy && (layerMask & 1 << o.layer) != 0))
            {
                Collider c = o.GetComponent<Collider>();
                if (c == null || !c.enabled) continue;
                Vector3 toCenter = o.transform.position - ray.origin;
                float along = Vector3.Dot(toCenter, dir);
                float across = Vector3.Dot(toCenter, toCenter) - along * along;
                if (across > c.radius * c.radius) continue;
                float half = (float)Math.Sqrt(c.radius * c.radius - across);
                float t = along - half >= 0 ? along - half : along + half;
                if (t < 0 || t > nearest) continue;
                nearest = t;
                hitInfo.collider = c;
                hitInfo.point = ray.origin + dir * t;
                hitInfo.normal = (hitInfo.point - o.transform.position).normalized;
            }
            return hitInfo.collider != null;
        }
    }
}
