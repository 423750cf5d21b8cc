// Stand-in for the Unity engine: only the members that src/ calls, plus a plain frame loop
// (Engine) through which a host builds scenes, runs frames and delivers clicks and hits.
// It renders nothing and has no physics.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public static class Engine
    {
        public static List<GameObject> objects = new List<GameObject>();
        public static Dictionary<string, Action> scenes = new Dictionary<string, Action>();
        public static bool quit;
        static HashSet<MonoBehaviour> started = new HashSet<MonoBehaviour>();

        // Calls Start once on each behaviour of every active object that has not had it yet; a
        // frame, a click, a hit and the host's drawing of the screen come after it.
        public static List<MonoBehaviour> Begin()
        {
            var live = objects.Where(o => o.activeSelf).SelectMany(o => o.components).OfType<MonoBehaviour>().ToList();
            foreach (var b in live.Where(started.Add).ToList())
                b.Call("Start", null);
            return live;
        }

        public static void Step()
        {
            foreach (var b in Begin())
                b.Call("Update", null);
        }

        // A click or a hit: delivered inside a frame, after Start, as Unity's event system and physics do.
        public static void Send(GameObject target, string methodName, object value = null)
        {
            Begin();
            target.SendMessage(methodName, value);
        }
    }

    public enum SendMessageOptions { RequireReceiver, DontRequireReceiver }

    public class Object
    {
        public string name;

        public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
        {
            var source = (GameObject)original;
            // Only a GameObject can be given here, or the cast throws, whereas Unity clones any
            // Object; the components are copied shallowly with MemberwiseClone.
            var copy = new GameObject(source.name + "(Clone)") { tag = source.tag };
            foreach (var c in source.components.Where(c => !(c is Transform)))
                copy.Add(c.Copy());
            copy.transform.position = position;
            copy.transform.rotation = rotation;
            return copy;
        }

        public static void Destroy(Object obj)
        {
            // Removes the object at once and only from the list; Unity destroys at the end of the
            // frame, after which the object compares equal to null, while here it stays usable.
            Engine.objects.Remove(obj as GameObject);
        }
    }

    public class GameObject : Object
    {
        public List<Component> components = new List<Component>();
        public string tag = "Untagged";
        public bool activeSelf = true;
        public Transform transform;

        public GameObject(string name)
        {
            this.name = name;
            transform = (Transform)AddComponent(typeof(Transform));
            Engine.objects.Add(this);
        }

        public static GameObject Find(string name)
        {
            return Engine.objects.FirstOrDefault(o => o.activeSelf && o.name == name);
        }

        public Component AddComponent(Type type)
        {
            return Add((Component)Activator.CreateInstance(type));
        }

        public T AddComponent<T>() where T : Component
        {
            return (T)AddComponent(typeof(T));
        }

        internal Component Add(Component component)
        {
            component.gameObject = this;
            components.Add(component);
            return component;
        }

        public T GetComponent<T>()
        {
            return components.OfType<T>().FirstOrDefault();
        }

        public void SetActive(bool value)
        {
            // Only flips the flag; Unity also calls OnEnable or OnDisable on the object's
            // behaviours when it is switched.
            activeSelf = value;
        }

        public void SendMessage(string methodName, SendMessageOptions options = SendMessageOptions.RequireReceiver)
        {
            SendMessage(methodName, null, options);
        }

        public void SendMessage(string methodName, object value, SendMessageOptions options = SendMessageOptions.RequireReceiver)
        {
            var received = components.Count(c => c.Call(methodName, value));
            if (received == 0 && options == SendMessageOptions.RequireReceiver)
                Console.WriteLine("SendMessage " + methodName + " has no receiver!");
        }
    }

    public class Component : Object
    {
        public GameObject gameObject;

        public Transform transform { get { return gameObject.transform; } }

        public T GetComponent<T>()
        {
            return gameObject.GetComponent<T>();
        }

        internal Component Copy()
        {
            return (Component)MemberwiseClone();
        }

        // Runs the named method, public or not, as Unity runs Start, Update and messages.
        internal bool Call(string methodName, object value)
        {
            var method = GetType().GetMethod(methodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
            method?.Invoke(this, method.GetParameters().Length == 0 ? null : new[] { value });
            return method != null;
        }
    }

    public class MonoBehaviour : Component
    {
        public static void print(object message)
        {
            Console.WriteLine(message);
        }
    }

    public class Transform : Component
    {
        public Vector3 position;
        public Quaternion rotation = Quaternion.identity;

        public void Translate(float x, float y, float z)
        {
            position = new Vector3(position.x + x, position.y + y, position.z + z);
        }
    }

    public struct Vector3
    {
        public float x, y, z;

        public Vector3(float x, float y, float z)
        {
            this.x = x;
            this.y = y;
            this.z = z;
        }
    }

    public struct Quaternion
    {
        public float x, y, z, w;

        public static Quaternion identity { get { return new Quaternion { w = 1 }; } }
    }

    public class Sprite : Object { }

    public class Material : Object { }

    public class Renderer : Component
    {
        public Material material;
    }

    public class Collision
    {
        public GameObject gameObject;
    }

    public static class Time
    {
        public static float timeScale = 1;

        // Each frame is a fixed 0.02 s, scaled as in Unity, so time scale 0 moves nothing.
        public static float deltaTime { get { return 0.02f * timeScale; } }
    }

    public static class Random
    {
        static System.Random random = new System.Random();

        public static int Range(int min, int max)
        {
            return random.Next(min, max);
        }
    }

    // Kept in a file beside the program, so values survive a restart.
    public static class PlayerPrefs
    {
        static string file = Path.Combine(AppContext.BaseDirectory, "PlayerPrefs.txt");
        static Dictionary<string, int> values = File.Exists(file)
            ? File.ReadAllLines(file).Select(l => l.Split('=')).ToDictionary(p => p[0], p => int.Parse(p[1]))
            : new Dictionary<string, int>();

        public static int GetInt(string key)
        {
            return values.TryGetValue(key, out var value) ? value : 0;
        }

        public static void SetInt(string key, int value)
        {
            values[key] = value;
            File.WriteAllLines(file, values.Select(p => p.Key + "=" + p.Value));
        }
    }

    public static class SleepTimeout
    {
        public const int NeverSleep = -1;
    }

    public static class Screen
    {
        public static int sleepTimeout;
    }

    public static class Application
    {
        public static void Quit()
        {
            Engine.quit = true;
        }

        // Clears the scene and has the host build it again.
        public static void LoadLevel(string name)
        {
            // Clears and rebuilds at once, inside the calling method; Unity finishes loading the
            // level in the next frame, after the caller's code has run on.
            Engine.objects.Clear();
            Engine.scenes[name]();
        }
    }

    public static class Resources
    {
        // Loads the file Resources/NAME.png beside the program; null where there is none.
        public static T Load<T>(string path) where T : Object, new()
        {
            return File.Exists(Path.Combine(AppContext.BaseDirectory, "Resources", path + ".png")) ? new T { name = path } : null;
        }
    }
}

namespace UnityEngine.UI
{
    public class Image : Component
    {
        public Sprite sprite;
    }

    public class Button : Component
    {
        public Image image;
    }

    public class Text : Component
    {
        public string text;
    }
}
