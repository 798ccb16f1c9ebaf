// A plain stand-in for the Unity engine, not the engine. A collider counts as the point where its object stands.
global using System.Numerics;
global using Mathf = System.MathF;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine;

public static class Unity
{
    extension(Vector3 v)
    {
        public float x => v.X;
        public float y => v.Y;
        public float z => v.Z;
    }

    extension(Vector2 v)
    {
        public float x => v.X;
        public float y => v.Y;
        public float magnitude => v.Length();
    }

    extension(Quaternion)
    {
        public static Quaternion Euler(float x, float y, float z) => Quaternion.CreateFromYawPitchRoll(y * MathF.PI / 180, x * MathF.PI / 180, z * MathF.PI / 180);
        public static Quaternion LookRotation(Vector3 f) => Quaternion.CreateFromYawPitchRoll(MathF.Atan2(f.X, f.Z), -MathF.Asin(f.Y / f.Length()), 0);
    }
}

public static class Time { public static float time, deltaTime; }

public class HideInInspector : Attribute { }

public record WaitForSeconds(float seconds);

public enum ForceMode { VelocityChange }

public record struct LayerMask(string[] names)
{
    public static LayerMask GetMask(params string[] names) => new(names);
}

public static class Physics
{
    public static Vector3 gravity = new(0, -9.81f, 0);
    public static Collider[] OverlapSphere(Vector3 position, float radius, LayerMask mask) => GameObject.Find<Collider>(g => mask.names.Contains(g.layer) && Vector3.Distance(g.transform.position, position) <= radius).ToArray();
}

public class Object
{
    public static implicit operator bool(Object o) => o is GameObject g ? GameObject.all.Contains(g) : o is Component c && c.gameObject;
    /// <summary>
    /// Removes the object and its descendants at once, where Unity defers destruction until after
    /// the current frame's update loop.
    /// </summary>
    public static void Destroy(GameObject g) => GameObject.all.RemoveAll(c => c.transform.IsUnder(g.transform));

    public static GameObject Instantiate(GameObject original, Vector3 position, Quaternion rotation, Transform parent = null)
    {
        var copy = new GameObject { tag = original.tag, layer = original.layer, transform = { position = position, rotation = rotation, parent = parent } };
        // Only the object's own components are copied, and its transform is skipped, whereas
        // Unity's Instantiate also copies the children.
        foreach (var c in original.comps.Skip(1)) copy.Add((Component)c.MemberwiseClone());
        return copy;
    }
}

public class GameObject : Object
{
    internal static List<GameObject> all = new();
    internal List<Component> comps = new();
    public string tag = "Untagged", layer;
    public readonly Transform transform = new();

    public GameObject()
    {
        Add(transform);
        all.Add(this);
    }

    internal Component Add(Component c)
    {
        c.gameObject = this;
        comps.Add(c);
        if (c is MonoBehaviour b) Engine.Call(b, "Awake");
        return c;
    }

    internal static List<T> Find<T>(Func<GameObject, bool> where) => all.Where(where).SelectMany(g => g.comps.OfType<T>()).ToList();
    public T AddComponent<T>() where T : Component, new() => (T)Add(new T());
    public T GetComponent<T>() => comps.OfType<T>().FirstOrDefault();
    public static GameObject[] FindGameObjectsWithTag(string tag) => all.Where(g => g.tag == tag).ToArray();
    /// <summary>
    /// An undefined tag gives null here, where Unity throws.
    /// </summary>
    public static GameObject FindWithTag(string tag) => all.Find(g => g.tag == tag);
}

public class Component : Object
{
    public GameObject gameObject { get; internal set; }
    public Transform transform => gameObject.transform;
    public string tag => gameObject.tag;
    public T GetComponent<T>() => gameObject.GetComponent<T>();
    public T[] GetComponentsInChildren<T>() => GameObject.Find<T>(g => g.transform.IsUnder(transform)).ToArray();
}

public class Transform : Component
{
    public Vector3 position;
    public Quaternion rotation = Quaternion.Identity;
    public Transform parent;
    public Vector3 forward => Vector3.Transform(Vector3.UnitZ, rotation);
    public void Rotate(Vector3 eulers) => rotation *= Quaternion.Euler(eulers.X, eulers.Y, eulers.Z);
    internal bool IsUnder(Transform t) => this == t || parent?.IsUnder(t) == true;
}

public class Behaviour : Component { public bool enabled = true; }

/// <summary>
/// Runs the routine to its first yield at once, as Unity does, but any yield other than
/// WaitForSeconds fails here.
/// </summary>
public class MonoBehaviour : Behaviour { public void StartCoroutine(IEnumerator routine) => Engine.Step(routine); }

public class Light : Behaviour { public float intensity; }

public class Animator : Behaviour { public void SetBool(string name, bool value) { } }

public class ParticleSystem : Component { public bool isPlaying; public void Play() => isPlaying = true; }

public class Collider : Component { }

public class Rigidbody : Component
{
    public bool isKinematic;
    public Vector3 velocity;
    public void AddForce(Vector3 force, ForceMode mode) => velocity += force;
    public void MovePosition(Vector3 position) => transform.position = position;
    public void MoveRotation(Quaternion rotation) => transform.rotation = rotation;
}

public static class Engine
{
    static Dictionary<IEnumerator, float> waiting = new();
    static HashSet<MonoBehaviour> started = new();

    public static void Reset()
    {
        GameObject.all.Clear();
        Time.time = 0;
    }

    public static void Frame(float deltaTime)
    {
        Time.time += Time.deltaTime = deltaTime;
        var behaviours = GameObject.Find<MonoBehaviour>(g => true);
        behaviours.FindAll(started.Add).ForEach(b => Call(b, "Start"));
        // FixedUpdate runs once per frame whatever deltaTime is, and disabled behaviours still get
        // every call, unlike Unity's fixed timestep and enabled check.
        behaviours.ForEach(b => Call(b, "FixedUpdate"));
        foreach (var r in GameObject.Find<Rigidbody>(g => true).FindAll(r => !r.isKinematic))
            r.transform.position += (r.velocity += Physics.gravity * deltaTime) * deltaTime;
        behaviours.ForEach(b => Call(b, "Update"));
        foreach (var (routine, due) in waiting.ToList())
            if (due <= Time.time && waiting.Remove(routine)) Step(routine);
    }

    internal static void Step(IEnumerator routine)
    {
        if (routine.MoveNext()) waiting[routine] = Time.time + ((WaitForSeconds)routine.Current).seconds;
    }

    public static void Call(MonoBehaviour b, string name, params object[] args) => b.GetType().GetMethod(name, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)?.Invoke(b, args);
}
