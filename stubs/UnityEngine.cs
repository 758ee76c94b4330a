// Stand-in for the Unity engine: objects, the transform tree, components, asset bundles and keys.
// Nothing is rendered; a bundle is a text file listing its asset paths.
using Il2CppInterop.Runtime.InteropTypes;
using System;
using System.Collections.Generic;
using System.IO;

namespace UnityEngine
{
    public class Object : Il2CppObjectBase
    {
        public string name;
    }

    public class GameObject : Object
    {
        public static List<GameObject> registered = new List<GameObject>();
        public Transform transform;
        List<Component> components = new List<Component>();

        public GameObject(string name)
        {
            this.name = name;
            transform = AddComponent<Transform>();
            registered.Add(this);
        }

        public static GameObject Find(string name)
        {
            return registered.Find(g => g.name == name);
        }

        public T GetComponent<T>() where T : Component
        {
            return (T)components.Find(c => c is T);
        }

        public T AddComponent<T>() where T : Component, new()
        {
            T component = new T { gameObject = this };
            components.Add(component);
            return component;
        }
    }

    public class Component : Object
    {
        public GameObject gameObject;
    }

    public class Transform : Component
    {
        List<Transform> children = new List<Transform>();

        public void SetParent(Transform parent)
        {
            // This only adds the child to the new parent's list; unlike Unity, it never detaches
            // the child from an earlier parent.
            parent.children.Add(this);
        }

        public Transform Find(string path)
        {
            Transform found = this;
            foreach (string name in path.Split('/'))
                found = found?.children.Find(c => c.gameObject.name == name);
            return found;
        }
    }

    public class MonoBehaviour : Component
    {
    }

    public class MeshFilter : Component
    {
        public Mesh mesh;
    }

    public class MeshRenderer : Component
    {
        /// <summary>
        /// Unlike Unity, where a new renderer starts enabled, this field starts false.
        /// </summary>
        public bool enabled;
        public Material material;
    }

    public class Mesh : Object
    {
    }

    public class Material : Object
    {
        public Shader shader;
    }

    public class Shader : Object
    {
        public static Shader Find(string name)
        {
            // This always returns a shader, whereas Unity returns null for an unknown name.
            return new Shader { name = name };
        }
    }

    public class AssetBundle : Object
    {
        List<string> paths;

        public static AssetBundle LoadFromFile(string path)
        {
            // A missing file throws here, whereas Unity's LoadFromFile returns null.
            return new AssetBundle { paths = new List<string>(File.ReadAllLines(path)) };
        }

        public Object LoadAsset(string name, Type type)
        {
            if (!paths.Contains(name))
                return null;
            string file = Path.GetFileNameWithoutExtension(name);
            if (type != typeof(GameObject))
            {
                Object asset = (Object)Activator.CreateInstance(type);
                asset.name = file;
                return asset;
            }
            GameObject prefab = new GameObject(file);
            prefab.AddComponent<MeshFilter>().mesh = new Mesh { name = file };
            return prefab;
        }
    }

    public enum KeyCode
    {
        AltGr
    }

    public static class Input
    {
        public static List<KeyCode> keysDown = new List<KeyCode>();

        public static bool GetKeyDown(KeyCode key)
        {
            return keysDown.Contains(key);
        }
    }
}
