// Stand-in for the Unity engine: plain objects for what the plugin and the other stand-ins call; nothing renders.
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public class Object { public string name; }

    public class ScriptableObject : Object
    {
        public static T CreateInstance<T>() where T : ScriptableObject, new() => new T();
    }

    public class Component : Object { public GameObject gameObject; }

    public class MonoBehaviour : Component { }

    public class GameObject : Object
    {
        public Transform transform;
        private List<Component> components = new List<Component>();
        public GameObject(string name) { this.name = name; transform = AddComponent<Transform>(); }

        /// <summary>Adds the component and calls its Awake, as Unity does.</summary>
        public T AddComponent<T>() where T : Component, new()
        {
            T component = new T { gameObject = this, name = name };
            components.Add(component);
            // Only Awake is called; Unity also calls OnEnable and later Start on an active object.
            typeof(T).GetMethod("Awake", BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)?.Invoke(component, null);
            return component;
        }

        public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();
    }

    public class Transform : Component
    {
        public Vector3 localScale = Vector3.one, localPosition;
        private List<Transform> children = new List<Transform>();

        /// <summary>
        /// The child is only added to the new parent's children: unlike Unity, it keeps no parent
        /// link and stays under any old parent too.
        /// </summary>
        public void SetParent(Transform parent) => parent.children.Add(this);

        public Transform Find(string path)
        {
            Transform found = this;
            foreach (string part in path.Split('/'))
                if ((found = found.children.FirstOrDefault(child => child.name == part)) == null) return null;
            return found;
        }
    }

    public struct Vector3
    {
        public float x, y, z;
        public static Vector3 one => new Vector3(1f, 1f, 1f);
        public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }
        public static Vector3 operator *(Vector3 a, float d) => new Vector3(a.x * d, a.y * d, a.z * d);
        public static Vector3 operator +(Vector3 a, Vector3 b) => new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
        public override string ToString() => $"({x}, {y}, {z})";
    }

    public class Sprite : Object { }

    /// <summary>A bundle is a plain folder here; an asset is the file at its path.</summary>
    public class AssetBundle : Object
    {
        private string folder;
        public static AssetBundle LoadFromFile(string path) => Directory.Exists(path) ? new AssetBundle { folder = path } : null;

        public T LoadAsset<T>(string path) where T : Object, new()
        {
            string file = Path.Combine(folder, path.Replace('\\', '/'));
            return File.Exists(file) ? new T { name = Path.GetFileNameWithoutExtension(file) } : null;
        }
    }

    /// <summary>
    /// Time.time is writable here so tests can move time; in Unity it is read-only.
    /// </summary>
    public static class Time { public static float time; }
}
