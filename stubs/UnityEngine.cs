// Stand-in for the Unity engine, which can't be had here: only the members that the project's
// scripts, the example and the tests call, with real vector and rotation maths in Unity's
// conventions (left-handed, degrees) and the engine's part of calling the scripts' messages.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
    public struct Vector3
    {
        public float x, y, z;
        public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }
        public static Vector3 up => new Vector3(0, 1, 0);
        public static Vector3 right => new Vector3(1, 0, 0);
        public static Vector3 forward => new Vector3(0, 0, 1);
        public float magnitude => MathF.Sqrt(x * x + y * y + z * z);
        /// <summary>
        /// A zero-length vector gives NaN components here, whereas Unity returns the zero vector.
        /// </summary>
        public Vector3 normalized => this * (1 / magnitude);
        public static Vector3 operator +(Vector3 a, Vector3 b) => new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
        public static Vector3 operator -(Vector3 a, Vector3 b) => new Vector3(a.x - b.x, a.y - b.y, a.z - b.z);
        public static Vector3 operator *(Vector3 a, float d) => new Vector3(a.x * d, a.y * d, a.z * d);
        public static Vector3 Cross(Vector3 a, Vector3 b) => new Vector3(a.y * b.z - a.z * b.y, a.z * b.x - a.x * b.z, a.x * b.y - a.y * b.x);
        public static Vector3 Lerp(Vector3 a, Vector3 b, float t) => a + (b - a) * Math.Clamp(t, 0, 1);
        public override string ToString() => $"({x:F2}, {y:F2}, {z:F2})";
    }

    public struct Quaternion
    {
        public float x, y, z, w;
        public static Quaternion identity => new Quaternion { w = 1 };

        public static Quaternion AngleAxis(float angle, Vector3 axis)
        {
            Vector3 v = axis.normalized * MathF.Sin(angle * Mathf.Deg2Rad / 2);
            return new Quaternion { x = v.x, y = v.y, z = v.z, w = MathF.Cos(angle * Mathf.Deg2Rad / 2) };
        }

        public static Quaternion operator *(Quaternion a, Quaternion b)
        {
            Vector3 u = new Vector3(a.x, a.y, a.z), v = new Vector3(b.x, b.y, b.z);
            Vector3 r = v * a.w + u * b.w + Vector3.Cross(u, v);
            return new Quaternion { x = r.x, y = r.y, z = r.z, w = a.w * b.w - u.x * v.x - u.y * v.y - u.z * v.z };
        }

        public static Vector3 operator *(Quaternion q, Vector3 v)
        {
            Vector3 u = new Vector3(q.x, q.y, q.z), t = Vector3.Cross(u, v) * 2;
            return v + t * q.w + Vector3.Cross(u, t);
        }
    }

    public static class Mathf
    {
        public const float PI = MathF.PI, Deg2Rad = PI / 180;
        public static float Sqrt(float f) => MathF.Sqrt(f);
        public static float Sin(float f) => MathF.Sin(f);
        public static float Cos(float f) => MathF.Cos(f);
    }

    public static class Time
    {
        public static float deltaTime, smoothDeltaTime;
    }

    public class Object
    {
        public string name;
        bool destroyed;

        public static implicit operator bool(Object o) => o is not null && !o.destroyed;

        public static void Destroy(Object o)
        {
            // Destruction here is immediate and sends no OnDisable or OnDestroy, whereas Unity
            // delays it to the end of the frame and sends both.
            o.destroyed = true;
            if (o is GameObject g) g.components.ForEach(c => c.destroyed = true);
        }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject.transform;
    }

    public class Behaviour : Component
    {
        bool isEnabled = true;

        public bool enabled
        {
            get => isEnabled;
            set { if (isEnabled != value) { isEnabled = value; Send(value ? "OnEnable" : "OnDisable"); } }
        }

        // Scripts write their messages as private methods, so the engine finds them by name.
        internal void Send(string message) =>
            GetType().GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)?.Invoke(this, null);
    }

    public class MonoBehaviour : Behaviour { }

    public class Camera : Behaviour { }

    public class ParticleSystem : Component
    {
        public bool isPlaying { get; private set; }
        public void Play() => isPlaying = true;
        public void Stop() => isPlaying = false;
    }

    public class Transform : Component
    {
        public Vector3 position;
        public Quaternion rotation = Quaternion.identity;
        public Vector3 right => rotation * Vector3.right;
        public Vector3 up => rotation * Vector3.up;
        public Vector3 forward => rotation * Vector3.forward;

        public void RotateAround(Vector3 point, Vector3 axis, float angle)
        {
            Quaternion turn = Quaternion.AngleAxis(angle, axis);
            position = point + turn * (position - point);
            rotation = turn * rotation;
        }

        public void LookAt(Transform target) => LookAt(target.position);

        // Turns about world up, then pitches about the local right axis, so no roll is added.
        public void LookAt(Vector3 point)
        {
            Vector3 f = (point - position).normalized;
            float yaw = MathF.Atan2(f.x, f.z) / Mathf.Deg2Rad, pitch = -MathF.Asin(f.y) / Mathf.Deg2Rad;
            rotation = Quaternion.AngleAxis(yaw, Vector3.up) * Quaternion.AngleAxis(pitch, Vector3.right);
        }
    }

    public class GameObject : Object
    {
        internal static readonly List<GameObject> all = new List<GameObject>();
        internal readonly List<Component> components = new List<Component>();
        public readonly Transform transform;
        public string tag = "Untagged";
        // default(Scene) is no scene, as for a prefab asset.
        public Scene scene = new Scene { valid = true };

        public GameObject(string name = "GameObject")
        {
            this.name = name;
            transform = new Transform { gameObject = this };
            all.Add(this);
        }

        public T AddComponent<T>() where T : Component, new()
        {
            // No Awake or OnEnable is sent for a component added after Load, unlike Unity, which
            // sends them at once.
            T component = new T { gameObject = this };
            components.Add(component);
            return component;
        }

        public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();

        // No hierarchy here: the object itself is all there is.
        public T GetComponentInChildren<T>() => GetComponent<T>();

        /// <summary>
        /// Any object not destroyed is found here, while Unity skips inactive objects and throws
        /// for a tag that is not defined.
        /// </summary>
        public static GameObject FindGameObjectWithTag(string tag) => all.Find(g => g && g.tag == tag);
    }

    public class SerializeField : Attribute { }

    public class SpaceAttribute : Attribute { }

    // The engine's part: loading the scene and running its frames.
    public static class Engine
    {
        static List<Behaviour> Scripts(bool enabledOnly) => GameObject.all.Where(g => g).SelectMany(g => g.components)
            .OfType<MonoBehaviour>().Where(b => b && (b.enabled || !enabledOnly)).ToList<Behaviour>();

        public static void Load()
        {
            // All Awake calls come before any OnEnable here, while Unity sends each script's
            // OnEnable straight after its own Awake.
            Scripts(false).ForEach(b => b.Send("Awake"));
            Scripts(true).ForEach(b => b.Send("OnEnable"));
            Scripts(true).ForEach(b => b.Send("Start"));
        }

        public static void Frame(float seconds)
        {
            // smoothDeltaTime is just the frame length here, and FixedUpdate runs exactly once per
            // frame, unlike Unity's fixed-timestep loop, which may run it zero or several times.
            Time.deltaTime = Time.smoothDeltaTime = seconds;
            Scripts(true).ForEach(b => b.Send("FixedUpdate"));
            Scripts(true).ForEach(b => b.Send("Update"));
        }

        public static void Unload() => GameObject.all.Clear();
    }
}

namespace UnityEngine.SceneManagement
{
    public struct Scene
    {
        internal bool valid;
        public bool IsValid() => valid;
    }
}

namespace UnityEngine.Serialization { }
