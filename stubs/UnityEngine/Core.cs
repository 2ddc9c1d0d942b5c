// Stand-in for Unity: the engine's objects, components, messages and small helpers that the project calls.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        public virtual string name { get; set; }
    }

    public class ScriptableObject : Object { }

    public class Sprite : Object { }

    public class GameObject : Object
    {
        readonly List<Component> components = new List<Component>();

        public GameObject(string name) => this.name = name;

        /// <summary>
        /// Unlike Unity, which calls Awake as soon as a component is added to an active object,
        /// this stub calls nothing. The host sends Awake itself.
        /// </summary>
        public T AddComponent<T>() where T : Component, new()
        {
            T component = new T { gameObject = this };
            components.Add(component);
            return component;
        }

        public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();

        /// <summary>Calls the named method, public or not and declared anywhere up the class chain, on each component.</summary>
        public void SendMessage(string methodName)
        {
            // A message with no receiver is silently skipped here, unlike Unity, whose default
            // options log an error.
            foreach (Component component in components.ToArray())
            {
                for (Type type = component.GetType(); type != null; type = type.BaseType)
                {
                    MethodInfo method = type.GetMethod(methodName, BindingFlags.Instance | BindingFlags.Public |
                        BindingFlags.NonPublic | BindingFlags.DeclaredOnly, null, Type.EmptyTypes, null);
                    if (method == null) continue;
                    method.Invoke(component, null);
                    break;
                }
            }
        }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }

        public override string name { get => gameObject.name; set => gameObject.name = value; }

        public T GetComponent<T>() => gameObject.GetComponent<T>();
    }

    public class MonoBehaviour : Component { }

    public class BoxCollider : Component { }

    public struct Color
    {
        public float r, g, b, a;
        public Color(float r, float g, float b, float a = 1f) { this.r = r; this.g = g; this.b = b; this.a = a; }
        public static Color black => new Color(0f, 0f, 0f);
        public static Color grey => new Color(0.5f, 0.5f, 0.5f);
    }

    public static class Debug
    {
        /// <summary>
        /// Writes to standard error, keeping standard output for the screen.
        /// </summary>
        public static void Log(object message) => Console.Error.WriteLine(message);
        public static void LogError(object message) => Console.Error.WriteLine("ERROR: " + message);
    }

    public static class Mathf
    {
        public static int Clamp(int value, int min, int max) => value < min ? min : value > max ? max : value;
    }

    public enum KeyCode { Escape, F12 }

    public static class Input
    {
        static readonly HashSet<KeyCode> keysDown = new HashSet<KeyCode>();

        public static bool GetKeyDown(KeyCode key) => keysDown.Contains(key);

        /// <summary>The host presses a key for the current frame.</summary>
        public static void PressKey(KeyCode key) => keysDown.Add(key);

        /// <summary>The host ends the frame: every pressed key is released.</summary>
        public static void EndFrame() => keysDown.Clear();
    }

    [AttributeUsage(AttributeTargets.Field)]
    public class SerializeField : Attribute { }

    [AttributeUsage(AttributeTargets.Field)]
    public class HeaderAttribute : Attribute
    {
        public HeaderAttribute(string header) { }
    }

    [AttributeUsage(AttributeTargets.Field)]
    public class TextAreaAttribute : Attribute
    {
        public TextAreaAttribute(int minLines, int maxLines) { }
    }

    [AttributeUsage(AttributeTargets.Class)]
    public class CreateAssetMenuAttribute : Attribute
    {
        public string fileName { get; set; }
        public string menuName { get; set; }
    }
}

namespace UnityEngine.Events
{
    public class UnityEvent { }
}

namespace UnityEngine.Experimental.Rendering
{
    public enum GraphicsFormat { None }
}

namespace TMPro
{
    public class TMP_FontAsset : UnityEngine.Object { }
}
