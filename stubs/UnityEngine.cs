// Stand-in for the Unity engine, which no package serves: what src/ calls, and the engine's loop.
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;

namespace UnityEngine;

public record struct Vector2(float x, float y)
{
    public static Vector2 right => new(1, 0);
    public static Vector2 up => new(0, 1);
    public static Vector2 operator -(Vector2 v) => new(-v.x, -v.y);
}

public struct Quaternion
{
    public static Quaternion identity => new();
}

public enum KeyCode { UpArrow, DownArrow, LeftArrow, RightArrow }

public class Object
{
    public string name;

    public static GameObject Instantiate(GameObject prefab, Vector2 position, Quaternion rotation)
    {
        // Each component is a shallow copy and the copy starts active whatever the prefab's state,
        // unlike Unity, whose copy keeps the prefab's active state.
        var copy = new GameObject(prefab.name) { tag = prefab.tag };
        prefab.components.ForEach(c => copy.Add((Component)c.MemberwiseClone()));
        copy.transform.position = position;
        return copy;
    }

    /// <summary>
    /// The object leaves the scene at once, and a component passed in removes nothing, unlike
    /// Unity, which destroys at the end of the frame and can destroy a single component.
    /// </summary>
    public static void Destroy(Object obj) => Engine.objects.Remove(obj as GameObject);
}

public class GameObject : Object
{
    public string tag;
    public bool activeSelf = true;
    public Transform transform = new();
    public List<Component> components = new();

    // As in the engine, a new object goes into the loaded scene.
    public GameObject(string name)
    {
        this.name = name;
        Engine.objects.Add(this);
    }

    public static GameObject Find(string name) => Engine.objects.FirstOrDefault(o => o.activeSelf && o.name == name);

    public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();

    public T AddComponent<T>() where T : Component, new() => (T)Add(new T());

    public Component Add(Component component)
    {
        component.gameObject = this;
        components.Add(component);
        return component;
    }

    public void SetActive(bool value) => activeSelf = value;
}

public class Transform
{
    public Vector2 position;

    public void Translate(Vector2 v) => position = new(position.x + v.x, position.y + v.y);
}

public class Component : Object
{
    public GameObject gameObject;
    public Transform transform => gameObject.transform;
    public T GetComponent<T>() => gameObject.GetComponent<T>();
}

public class MonoBehaviour : Component
{
    public void InvokeRepeating(string methodName, float time, float repeatRate) => Engine.invokes.Add((this, methodName, Engine.time + time, repeatRate));

    public void CancelInvoke(string methodName) => Engine.invokes.RemoveAll(i => i.script == this && i.method == methodName);

    public void Call(string method, params object[] args) => GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)?.Invoke(this, args);
}

public class Collider2D : Component
{
    public Vector2 size;
}

public class AudioClip : Object { }

// The sound device's stand-in: Play records the clip that sounded.
public class AudioSource : Component
{
    public static AudioClip played;
    public AudioClip clip;

    public void Play() => played = clip;
}

public static class Random
{
    static System.Random source = new();

    /// <summary>
    /// The maximum is never returned, as NextDouble stays below 1, unlike Unity's float Range,
    /// which can return it.
    /// </summary>
    public static float Range(float min, float max) => min + (float)source.NextDouble() * (max - min);
}

public static class Input
{
    public static string[] keys;

    public static bool GetKey(KeyCode key) => GetKeyDown(key.ToString().Replace("Arrow", "").ToLower());

    public static bool GetKeyDown(string name) => keys.Contains(name);
}

public static class Debug
{
    public static void Log(object message) => System.Console.WriteLine(message);
}

public static class Application
{
    public static bool hasQuit;

    public static void Quit() => hasQuit = true;
}

// Kept in files beside the build output, so that they last from run to run.
public static class PlayerPrefs
{
    static string FileOf(string key) => System.AppContext.BaseDirectory + key + ".pref";

    public static int GetInt(string key) => File.Exists(FileOf(key)) ? int.Parse(File.ReadAllText(FileOf(key))) : 0;

    public static void SetInt(string key, int value) => File.WriteAllText(FileOf(key), value.ToString());

    public static void DeleteAll() => Directory.GetFiles(System.AppContext.BaseDirectory, "*.pref").ToList().ForEach(File.Delete);
}

// The engine's loop, which the host drives.
public static class Engine
{
    public static Dictionary<string, System.Action> scenes = new();
    public static List<GameObject> objects = new();
    public static List<(MonoBehaviour script, string method, float next, float rate)> invokes = new();
    public static string nextScene;
    public static float time;
    static HashSet<(Collider2D, Collider2D)> touching = new();

    static List<T> InPlay<T>() => objects.Where(o => o.activeSelf).SelectMany(o => o.components.OfType<T>()).ToList();

    public static void Load(string name)
    {
        objects.Clear();
        invokes.Clear();
        nextScene = null;
        scenes[name]();
        InPlay<MonoBehaviour>().ForEach(s => s.Call("Awake"));
        InPlay<MonoBehaviour>().ForEach(s => s.Call("Start"));
    }

    public static void Frame(float deltaTime)
    {
        time += deltaTime;
        InPlay<MonoBehaviour>().ForEach(s => s.Call("Update"));
        for (int i = 0; i < invokes.Count; i++)
        {
            var due = invokes[i];
            if (due.next <= time)
            {
                invokes[i] = due with { next = due.next + due.rate };
                due.script.Call(due.method);
            }
        }
        var boxes = InPlay<Collider2D>();
        var now = boxes.SelectMany(a => boxes.Where(b => a != b && Overlap(a, b)).Select(b => (a, b))).ToHashSet();
        foreach (var (a, b) in now.Except(touching))
        {
            a.gameObject.components.OfType<MonoBehaviour>().ToList().ForEach(s => s.Call("OnTriggerEnter2D", b));
        }
        touching = now;
        if (nextScene != null)
        {
            Load(nextScene);
        }
    }

    static bool Overlap(Collider2D a, Collider2D b) =>
        System.Math.Abs(a.transform.position.x - b.transform.position.x) < (a.size.x + b.size.x) / 2 &&
        System.Math.Abs(a.transform.position.y - b.transform.position.y) < (a.size.y + b.size.y) / 2;
}
