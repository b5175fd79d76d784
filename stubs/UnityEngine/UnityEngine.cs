// A stand-in for the Unity engine: only what the scripts call and what the frame loop needs.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine;

public struct Vector2
{
    public float x, y;
    public Vector2(float x, float y){ this.x = x; this.y = y; }
    public static Vector2 zero => new Vector2(0, 0);
    public float magnitude => MathF.Sqrt(x * x + y * y);
    public Vector2 normalized { get { Vector2 vector = this; vector.Normalize(); return vector; } }
    public void Normalize(){
        float length = magnitude;
        this = length > 0 ? new Vector2(x / length, y / length) : zero;
    }
    public static Vector2 operator +(Vector2 a, Vector2 b) => new Vector2(a.x + b.x, a.y + b.y);
    public static Vector2 operator *(Vector2 a, float d) => new Vector2(a.x * d, a.y * d);
    public static Vector2 operator *(float d, Vector2 a) => a * d;
    public static implicit operator Vector2(Vector3 v) => new Vector2(v.x, v.y);
}

public struct Vector3
{
    public float x, y, z;
    public Vector3(float x, float y, float z){ this.x = x; this.y = y; this.z = z; }
    public static Vector3 zero => new Vector3(0, 0, 0);
    public static Vector3 operator +(Vector3 a, Vector3 b) => new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
    public static Vector3 operator -(Vector3 a, Vector3 b) => new Vector3(a.x - b.x, a.y - b.y, a.z - b.z);
    public static Vector3 operator *(Vector3 a, float d) => new Vector3(a.x * d, a.y * d, a.z * d);

    public static Vector3 SmoothDamp(Vector3 current, Vector3 target, ref Vector3 currentVelocity, float smoothTime){
        float omega = 2 / smoothTime;
        Vector3 change = current - target;
        Vector3 temp = (currentVelocity + change * omega) * Time.deltaTime;
        float decay = MathF.Exp(-omega * Time.deltaTime);
        currentVelocity = (currentVelocity - temp * omega) * decay;
        return target + (change + temp) * decay;
    }
}

public class SerializeField : Attribute
{
}

public enum KeyCode { Space }

public enum ForceMode2D { Impulse }

public static class Time
{
    public static float deltaTime = 0.02f;
    public static float time;
}

public static class Input
{
    public static Dictionary<string, float> axes = new Dictionary<string, float>();
    public static HashSet<KeyCode> keys = new HashSet<KeyCode>();

    public static float GetAxis(string axisName){
        // An axis that was never set reads 0 here and jumps straight to its value, whereas Unity
        // throws for an unknown axis and smooths keyboard axes over time.
        return axes.GetValueOrDefault(axisName);
    }

    public static bool GetKey(KeyCode key){
        return keys.Contains(key);
    }
}

public class GameObject
{
    public static List<GameObject> scene = new List<GameObject>();
    public string tag;
    public Transform transform = new Transform();
    private List<Component> components = new List<Component>();
    private bool started;

    /// <summary>
    /// The string becomes the tag here, while Unity's constructor uses it as the object's name.
    /// </summary>
    public GameObject(string tag = null){
        this.tag = tag;
        scene.Add(this);
    }

    public T AddComponent<T>() where T : Component, new(){
        T component = new T();
        component.gameObject = this;
        components.Add(component);
        return component;
    }

    public T GetComponent<T>(){
        return components.OfType<T>().FirstOrDefault();
    }

    public void SendMessage(string methodName, object value = null){
        foreach(Component component in components){
            component.Call(methodName, value);
        }
    }

    public static void Frame(){
        Time.time += Time.deltaTime;
        foreach(GameObject gameObject in scene){
            if(!gameObject.started){
                gameObject.started = true;
                gameObject.SendMessage("Start");
            }
            gameObject.SendMessage("FixedUpdate");
            Rigidbody2D body = gameObject.GetComponent<Rigidbody2D>();
            if(body != null){
                body.velocity.y -= 9.81f * Time.deltaTime;
                gameObject.transform.position.x += body.velocity.x * Time.deltaTime;
                gameObject.transform.position.y += body.velocity.y * Time.deltaTime;
            }
            gameObject.SendMessage("Update");
        }
        foreach(var invoke in MonoBehaviour.invokes.FindAll(invoke => invoke.time <= Time.time)){
            MonoBehaviour.invokes.Remove(invoke);
            invoke.behaviour.Call(invoke.methodName);
        }
    }
}

public class Component
{
    public GameObject gameObject;
    public Transform transform => gameObject.transform;

    public T GetComponent<T>(){
        return gameObject.GetComponent<T>();
    }

    internal void Call(string methodName, object value = null){
        MethodInfo method = GetType().GetMethod(methodName, BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance);
        method?.Invoke(this, method.GetParameters().Length == 0 ? null : new[]{ value });
    }
}

public class MonoBehaviour : Component
{
    internal static List<(float time, MonoBehaviour behaviour, string methodName)> invokes = new();

    public void Invoke(string methodName, float time){
        invokes.Add((Time.time + time, this, methodName));
    }
}

public class Transform
{
    public Vector3 position;
    /// <summary>
    /// Always straight up, whereas Unity's up turns with the object's rotation.
    /// </summary>
    public Vector3 up => new Vector3(0, 1, 0);
}

public class Rigidbody2D : Component
{
    public Vector2 velocity;

    /// <summary>
    /// Mode and mass are ignored; Unity adds force divided by mass for an impulse, so this matches
    /// only a body of mass one.
    /// </summary>
    public void AddForce(Vector2 force, ForceMode2D mode){
        velocity += force;
    }
}

public class Collision2D
{
    public GameObject gameObject;
}
