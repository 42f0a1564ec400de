// A plain stand-in for the Unity engine (TMPro.cs: TextMeshPro's TMP_Text): the members that
// src/ calls, plus Engine, Input.axes/pressed and Application.quitting for the example (the host).
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine;

public static class Engine
{
    public static readonly List<GameObject> objects = new();
    internal static readonly List<(GameObject obj, float time)> doomed = new();

    public static void Frame()
    {
        Time.realtimeSinceStartup += Time.deltaTime;
        (Input.down, Input.pressed) = (Input.pressed, new()); // a button is down for one frame
        StartPending();
        foreach (var c in Active()) Call(c, "FixedUpdate");
        foreach (var body in Active().OfType<Rigidbody>()) body.Step();
        foreach (var c in Active()) Call(c, "Update");
        foreach (var animator in Active().OfType<Animator>()) animator.Step();
        foreach (var c in Active()) Call(c, "LateUpdate");
        DestroyDue();
    }

    // A contact or click, within a frame.
    public static void Send(GameObject target, string message, object value = null)
    {
        StartPending();
        target.SendMessage(message, value);
        DestroyDue();
    }

    internal static void Call(Component c, string method, object value = null)
    {
        var m = c.GetType().GetMethod(method, BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance);
        if (m == null) return;
        try
        {
            m.Invoke(c, m.GetParameters().Length == 0 ? null : new[] { value });
        }
        catch (TargetInvocationException e)
        {
            Debug.Log(e.InnerException.GetType().Name + ": " + e.InnerException.Message);
        }
    }

    internal static List<Component> Active() => objects.Where(o => o.activeSelf).SelectMany(o => o.components).ToList();

    static void StartPending()
    {
        foreach (var c in Active().Where(c => !c.started))
        {
            c.started = true;
            Call(c, "Start");
        }
    }

    static void DestroyDue()
    {
        foreach (var due in doomed.Where(d => d.time <= Time.realtimeSinceStartup).ToList())
        {
            doomed.Remove(due);
            objects.Remove(due.obj);
            due.obj.destroyed = true;
        }
    }
}

public class Object
{
    public string name;
    internal bool destroyed;

    // As in Unity, a destroyed object compares equal to null.
    public static bool operator ==(Object a, Object b) => a is null || a.destroyed ? b is null || b.destroyed : ReferenceEquals(a, b);
    public static bool operator !=(Object a, Object b) => !(a == b);

    public static GameObject Instantiate(GameObject original)
    {
        // The copy keeps the original's name and starts active even when the original is inactive,
        // unlike Unity, which appends "(Clone)" to the name and copies the active state.
        var copy = new GameObject(original.name) { tag = original.tag };
        copy.components.Clear();
        foreach (var c in original.components)
        {
            var component = (Component)c.MemberwiseClone();
            component.gameObject = copy;
            copy.components.Add(component);
        }
        copy.SendMessage("Awake");
        return copy;
    }

    public static void Destroy(GameObject obj, float t = 0) => Engine.doomed.Add((obj, Time.realtimeSinceStartup + t));
    public static T FindAnyObjectByType<T>() => Engine.Active().OfType<T>().FirstOrDefault();
}

public class GameObject : Object
{
    public string tag = "Untagged";
    internal readonly List<Component> components = new();

    public GameObject(string name)
    {
        this.name = name;
        AddComponent<Transform>();
        Engine.objects.Add(this);
    }

    public bool activeSelf { get; private set; } = true;
    public Transform transform => GetComponent<Transform>();

    public void SetActive(bool value) => activeSelf = value;
    public bool CompareTag(string tag) => this.tag == tag;

    public T AddComponent<T>() where T : Component, new()
    {
        var c = new T { gameObject = this };
        components.Add(c);
        return c;
    }

    public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();

    public void SendMessage(string methodName, object value = null)
    {
        // A message that no component answers is dropped silently, unlike Unity's SendMessage,
        // which by default logs an error when there is no receiver.
        foreach (var c in components.ToList()) Engine.Call(c, methodName, value);
    }

    public static GameObject Find(string name) => Engine.objects.FirstOrDefault(o => o.activeSelf && o.name == name);

    /// <summary>
    /// A tag that is not defined gives an empty array here, unlike Unity, which throws.
    /// </summary>
    public static GameObject[] FindGameObjectsWithTag(string tag) => Engine.objects.Where(o => o.activeSelf && o.tag == tag).ToArray();
}

public class Component : Object
{
    internal bool started;
    public GameObject gameObject { get; internal set; }
    public Transform transform => gameObject.transform;
    public T GetComponent<T>() => gameObject.GetComponent<T>();
}

public class MonoBehaviour : Component { }

public class ScriptableObject : Object { }

public class Texture2D : Object { }

public class Transform : Component
{
    public Vector3 position;
    public Vector3 forward = new(0, 0, 1);

    // Transforms do not rotate here.
    public Vector3 TransformPoint(Vector3 point) => position + point;

    public void LookAt(Vector3 point) => forward = (point - position) * (1 / (point - position).magnitude);

    public void LookAt(Transform target) => LookAt(target.position);
}

public struct Vector3
{
    public float x, y, z;

    public Vector3(float x, float y, float z) => (this.x, this.y, this.z) = (x, y, z);

    public static Vector3 up => new(0, 1, 0);
    public float magnitude => (float)Math.Sqrt(x * x + y * y + z * z);

    public static Vector3 operator +(Vector3 a, Vector3 b) => new(a.x + b.x, a.y + b.y, a.z + b.z);
    public static Vector3 operator -(Vector3 a, Vector3 b) => new(a.x - b.x, a.y - b.y, a.z - b.z);
    public static Vector3 operator *(Vector3 a, float d) => new(a.x * d, a.y * d, a.z * d);

    public static Vector3 MoveTowards(Vector3 current, Vector3 target, float maxDistanceDelta)
    {
        float distance = (target - current).magnitude;
        return distance <= maxDistanceDelta ? target : current + (target - current) * (maxDistanceDelta / distance);
    }

    public override string ToString() => $"({x:F2}, {y:F2}, {z:F2})";
}

public enum ForceMode { Force, Impulse }

public class Rigidbody : Component
{
    public Vector3 velocity;
    public Vector3 angularVelocity;

    /// <summary>
    /// Mass is ignored here, as if it were 1, unlike Unity, which divides both Force and Impulse by
    /// the body's mass; Step adds no gravity either, which Unity applies by default.
    /// </summary>
    public void AddForce(Vector3 force, ForceMode mode = ForceMode.Force) => velocity = velocity + (mode == ForceMode.Impulse ? force : force * Time.deltaTime);

    public void AddTorque(Vector3 torque) => angularVelocity = angularVelocity + torque * Time.deltaTime;

    // Moves by the velocity plus the roll on the floor without slipping, radius 0.5.
    internal void Step()
    {
        var roll = new Vector3(-angularVelocity.z, 0, angularVelocity.x) * 0.5f;
        transform.position = transform.position + (velocity + roll) * Time.deltaTime;
    }
}

public class Collider : Component { }

public class BoxCollider : Collider { }

public class Collision
{
    public GameObject gameObject;
}

public struct AnimatorStateInfo
{
    public float normalizedTime;
}

public class Animator : Component
{
    readonly Dictionary<string, float> floats = new();
    float normalizedTime;

    public void SetFloat(string name, float value) => floats[name] = value;
    public float GetFloat(string name) => floats.GetValueOrDefault(name);
    public AnimatorStateInfo GetCurrentAnimatorStateInfo(int layerIndex) => new() { normalizedTime = normalizedTime };

    // Layer 0 plays a one-second clip at the speed of the "Direction" parameter.
    internal void Step() => normalizedTime += GetFloat("Direction") * Time.deltaTime;
}

public class Material : Object
{
    readonly Dictionary<string, float> floats = new();

    public void SetFloat(string name, float value) => floats[name] = value;
    public float GetFloat(string name) => floats.GetValueOrDefault(name);

    // No texture is ever set here.
    public Texture2D GetTexture(string name) => null;
}

public class Renderer : Component
{
    public Material material;
}

public class MeshRenderer : Renderer { }

public class AudioSource : Component
{
    public float pitch = 1;
    public bool isPlaying;
    /// <summary>
    /// isPlaying never goes back to false here, unlike Unity, where it does once the clip ends.
    /// </summary>
    public void Play() => isPlaying = true;
}

public static class Time
{
    /// <summary>
    /// Fixed at 0.02 here, unlike Unity, where it is the measured length of the last frame;
    /// realtimeSinceStartup also advances only by this step on each Frame.
    /// </summary>
    public static float deltaTime => 0.02f;
    public static float realtimeSinceStartup { get; internal set; }
}

public static class Input
{
    public static readonly Dictionary<string, float> axes = new();
    public static HashSet<string> pressed = new();
    internal static HashSet<string> down = new();

    public static float GetAxis(string axisName) => axes.GetValueOrDefault(axisName);
    public static bool GetButtonDown(string buttonName) => down.Contains(buttonName);
}

public static class Random
{
    static readonly System.Random random = new();
    public static float Range(float minInclusive, float maxExclusive) => minInclusive + (float)random.NextDouble() * (maxExclusive - minInclusive);
}

public static class Mathf
{
    public static float Clamp01(float value) => Math.Max(0, Math.Min(1, value));
}

public static class Debug
{
    public static void Log(object message) => Console.WriteLine(message);
}

public static class Application
{
    public static event Action quitting;
    /// <summary>
    /// Only raises the event, unlike Unity, which ends the application.
    /// </summary>
    public static void Quit() => quitting?.Invoke();
}

public class SerializeField : Attribute { }

[AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
public class RequireComponent : Attribute
{
    /// <summary>
    /// Does nothing here, unlike Unity, where AddComponent also adds the required components.
    /// </summary>
    public RequireComponent(Type type) { }
}
