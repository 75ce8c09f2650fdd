// A plain stand-in for the Unity engine, which cannot run here: only the members this project
// calls, doing their real work. host/Host.cs does the editor's part and runs the frames.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine.SceneManagement;

namespace UnityEngine;

/// <summary>Anything the engine holds by name.</summary>
public class Object
{
    public string name;

    public static T FindObjectOfType<T>()
    {
        return Engine.objects.Select(o => o.GetComponent<T>()).FirstOrDefault(c => c != null);
    }
}

/// <summary>An object in the scene, holding its components.</summary>
public class GameObject : Object
{
    public bool activeSelf = true;
    public Transform transform;
    List<Component> components = new();

    public GameObject(string name)
    {
        this.name = name;
        transform = AddComponent<Transform>();
        Engine.objects.Add(this);
    }

    public T AddComponent<T>() where T : Component, new()
    {
        T component = new T { gameObject = this, name = name };
        components.Add(component);
        if (component is MonoBehaviour behaviour)
            Engine.added.Add(behaviour);
        return component;
    }

    public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();

    public void SetActive(bool value) => activeSelf = value;

    public void SendMessage(string methodName, object value)
    {
        foreach (MonoBehaviour behaviour in components.OfType<MonoBehaviour>())
            Engine.Call(behaviour, methodName, value);
    }
}

/// <summary>A part of an object; its name is its object's.</summary>
public class Component : Object
{
    public GameObject gameObject;

    public Transform transform => gameObject.transform;

    public T GetComponent<T>() => gameObject.GetComponent<T>();
}

/// <summary>Where an object is, and the objects parented to it, in the order they were parented.</summary>
public class Transform : Component
{
    public Vector3 position;
    Transform parentTransform;
    List<Transform> children = new();

    public Transform parent
    {
        get { return parentTransform; }
        set
        {
            parentTransform = value;
            value.children.Add(this);
        }
    }

    public Transform GetChild(int index) => children[index];
}

/// <summary>A script on an object: the engine calls its messages by name, private ones included.</summary>
public class MonoBehaviour : Component
{
    public void Invoke(string methodName, float time)
    {
        Engine.invokes.Add((this, methodName, Engine.time + time));
    }

    public void StartCoroutine(IEnumerator routine)
    {
        Engine.Step(routine);
    }

    public static void print(object message) => Debug.Log(message);
}

/// <summary>The engine's own loop; the host runs it a frame at a time.</summary>
public static class Engine
{
    public static List<GameObject> objects = new();
    internal static List<MonoBehaviour> added = new();
    internal static List<MonoBehaviour> behaviours = new();
    internal static List<(MonoBehaviour behaviour, string methodName, float time)> invokes = new();
    internal static List<IEnumerator> routines = new();
    internal static float time, realtime;

    public static void Frame(float seconds)
    {
        // A load asked for in the last frame is carried out first, so the host sees the old
        // scene between the two frames. Static fields live on.
        if (SceneManager.loading >= 0)
        {
            objects.Clear();
            added.Clear();
            behaviours.Clear();
            invokes.Clear();
            routines.Clear();
            SceneManager.scenes[SceneManager.loading]();
            SceneManager.loading = -1;
        }

        Time.deltaTime = seconds * Time.timeScale;
        time += Time.deltaTime;
        realtime += seconds;
        IEnumerator[] waiting = routines.ToArray();
        MonoBehaviour[] starting = added.ToArray();
        added.Clear();
        behaviours.AddRange(starting);
        foreach (MonoBehaviour behaviour in starting)
            Call(behaviour, "Awake");
        foreach (MonoBehaviour behaviour in starting)
            Call(behaviour, "Start");
        foreach (MonoBehaviour behaviour in behaviours.ToArray())
            Call(behaviour, "Update");

        // Invokes run on scaled time, so a time scale of 0 holds them.
        foreach (var invoke in invokes.ToArray())
        {
            if (invoke.time <= time)
            {
                invokes.Remove(invoke);
                Call(invoke.behaviour, invoke.methodName);
            }
        }

        foreach (IEnumerator routine in waiting)
        {
            if (!(routine.Current is WaitForSecondsRealtime wait) || wait.end <= realtime)
            {
                routines.Remove(routine);
                Step(routine);
            }
        }
        Input.inputString = "";
        Input.keyDown = null;
    }

    internal static void Step(IEnumerator routine)
    {
        if (routine.MoveNext())
            routines.Add(routine);
    }

    internal static void Call(MonoBehaviour behaviour, string methodName, params object[] args)
    {
        MethodInfo method = behaviour.GetType().GetMethod(methodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
        method?.Invoke(behaviour, method.GetParameters().Length == 0 ? null : args);
    }
}

/// <summary>A point in space.</summary>
public struct Vector3
{
    public float x, y, z;

    public Vector3(float x, float y, float z)
    {
        this.x = x;
        this.y = y;
        this.z = z;
    }

    public static Vector3 Lerp(Vector3 a, Vector3 b, float t)
    {
        t = Math.Clamp(t, 0, 1);
        return new Vector3(a.x + (b.x - a.x) * t, a.y + (b.y - a.y) * t, a.z + (b.z - a.z) * t);
    }

    public override string ToString() => FormattableString.Invariant($"({x:F2}, {y:F2}, {z:F2})");
}

/// <summary>The keys of this frame; the host sets them and the frame clears them.</summary>
public static class Input
{
    public static string inputString = "";
    public static KeyCode? keyDown;

    public static bool GetKeyDown(KeyCode key) => keyDown == key;
}

public enum KeyCode { A, D, LeftArrow, RightArrow }

/// <summary>The frame's time; a time scale of 0 stops scaled time.</summary>
public static class Time
{
    public static float deltaTime;
    public static float timeScale = 1;
}

/// <summary>Writes to standard output.</summary>
public static class Debug
{
    public static void Log(object message) => Console.WriteLine(message);
}

/// <summary>What an object hit.</summary>
public class Collision
{
}

/// <summary>A text file given in the inspector.</summary>
public class TextAsset
{
    public string text;

    public TextAsset(string text)
    {
        this.text = text;
    }
}

/// <summary>Random numbers.</summary>
public static class Random
{
    public static int Range(int min, int max) => System.Random.Shared.Next(min, max);
}

/// <summary>Makes a coroutine wait on unscaled time.</summary>
public class WaitForSecondsRealtime
{
    internal float end;

    public WaitForSecondsRealtime(float time)
    {
        end = Engine.realtime + time;
    }
}
