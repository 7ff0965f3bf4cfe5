// Stand-in for the Unity engine: a plain stand-in with the members src/ and the host call.
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using Numerics = System.Numerics;

#pragma warning disable 660, 661 // Equals stays reference equality.

namespace UnityEngine;

public class Object
{
    bool destroyed;

    /// <summary>
    /// Unlike Unity, which destroys an object only after the current frame's updates, this stub
    /// marks it at once, so == null is true from the very next line.
    /// </summary>
    public static void Destroy(Object obj) => obj.destroyed = true;

    // Like the engine, an unassigned or destroyed object compares equal to null.
    public static bool operator ==(Object a, Object b)
    {
        bool aNull = (object)a == null || a.destroyed;
        bool bNull = (object)b == null || b.destroyed;
        return aNull || bNull ? aNull == bNull : ReferenceEquals(a, b);
    }

    public static bool operator !=(Object a, Object b) => !(a == b);

    public static implicit operator bool(Object obj) => obj != null;
}

public class GameObject : Object
{
    public string name;
    public Transform transform;
    public bool activeSelf { get; private set; } = true;
    readonly List<Component> components = new List<Component>();

    public GameObject(string name)
    {
        this.name = name;
        transform = AddComponent<Transform>();
    }

    public void SetActive(bool value) => activeSelf = value;

    public T GetComponent<T>() where T : Component => components.OfType<T>().FirstOrDefault();

    public T AddComponent<T>() where T : Component, new()
    {
        T component = new T { gameObject = this };
        components.Add(component);
        return component;
    }

    // As an animation event does: calls the named method, private too, on each component.
    public void SendMessage(string methodName, object value)
    {
        // A name that no component has is silently ignored here, whereas Unity by default logs an
        // error when no receiver is found.
        foreach (Component component in components)
            component.GetType().GetMethod(methodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)?.Invoke(component, new[] { value });
    }
}

public class Component : Object
{
    public GameObject gameObject { get; internal set; }
    public Transform transform => gameObject.transform;
    public T GetComponent<T>() where T : Component => gameObject.GetComponent<T>();
}

public class MonoBehaviour : Component { }

public class Rigidbody : Component
{
    public Vector3 velocity;
}

public class Transform : Component
{
    public Vector3 position;
    public Quaternion rotation = Quaternion.identity;
    public Vector3 forward => rotation * Vector3.forward;
}

public struct Vector3
{
    public float x, y, z;

    public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }

    public static Vector3 zero => new Vector3(0, 0, 0);
    public static Vector3 forward => new Vector3(0, 0, 1);
    public static Vector3 up => new Vector3(0, 1, 0);

    // Zero stays zero.
    public Vector3 normalized => ToNumerics() == Numerics.Vector3.Zero ? zero : From(Numerics.Vector3.Normalize(ToNumerics()));

    public static float Distance(Vector3 a, Vector3 b) => Numerics.Vector3.Distance(a.ToNumerics(), b.ToNumerics());
    public static Vector3 operator +(Vector3 a, Vector3 b) => From(a.ToNumerics() + b.ToNumerics());
    public static Vector3 operator -(Vector3 a, Vector3 b) => From(a.ToNumerics() - b.ToNumerics());
    public static Vector3 operator *(Vector3 a, float d) => From(a.ToNumerics() * d);

    public override string ToString() => string.Format("({0:F2}, {1:F2}, {2:F2})", x, y, z);

    internal Numerics.Vector3 ToNumerics() => new Numerics.Vector3(x, y, z);
    internal static Vector3 From(Numerics.Vector3 v) => new Vector3(v.X, v.Y, v.Z);
}

public struct Quaternion
{
    Numerics.Quaternion value;

    public static Quaternion identity => new Quaternion { value = Numerics.Quaternion.Identity };

    // Degrees; z first, then x, then y, as the engine turns.
    public static Quaternion Euler(float x, float y, float z)
    {
        const float radians = (float)(System.Math.PI / 180);
        return new Quaternion { value = Numerics.Quaternion.CreateFromYawPitchRoll(y * radians, x * radians, z * radians) };
    }

    // Turns z onto forward and y as near upwards as forward allows (CreateWorld looks down -z).
    public static Quaternion LookRotation(Vector3 forward, Vector3 upwards)
    {
        var world = Numerics.Matrix4x4.CreateWorld(Numerics.Vector3.Zero, -forward.ToNumerics(), upwards.ToNumerics());
        return new Quaternion { value = Numerics.Quaternion.CreateFromRotationMatrix(world) };
    }

    public static Vector3 operator *(Quaternion rotation, Vector3 point) => Vector3.From(Numerics.Vector3.Transform(point.ToNumerics(), rotation.value));
}

public static class Random
{
    static readonly System.Random random = new System.Random();

    // max is excluded.
    public static int Range(int min, int max) => random.Next(min, max);
}

/// <summary>
/// Unity's Time.deltaTime is read-only and updated by the engine every frame; this field changes
/// only when code assigns it.
/// </summary>
public static class Time
{
    // Seconds the last frame took; set by the host.
    public static float deltaTime;
}

public class TooltipAttribute : System.Attribute { public TooltipAttribute(string tooltip) { } }
public class HelpURLAttribute : System.Attribute { public HelpURLAttribute(string url) { } }
