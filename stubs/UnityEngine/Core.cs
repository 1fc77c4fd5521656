// Stand-in for Unity's engine core: objects, components, behaviours and the value types the game uses.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        public string name;
    }

    public class Component : Object
    {
        public GameObject gameObject;

        public T GetComponent<T>() where T : Component
        {
            return gameObject.GetComponent<T>();
        }
    }

    public class GameObject : Object
    {
        private readonly List<Component> components = new List<Component>();

        public GameObject(string name)
        {
            this.name = name;
            activeSelf = true;
        }

        public bool activeSelf { get; private set; }

        // Set once a script has shown or hidden the object; the scene would decide the others.
        public bool toggled { get; private set; }

        public void SetActive(bool value)
        {
            activeSelf = value;
            toggled = true;
        }

        // Every object carries the component a script asks for: it is made at the first ask.
        public T GetComponent<T>() where T : Component
        {
            return (T)GetComponent(typeof(T));
        }

        public Component GetComponent(Type type)
        {
            Component found = FindComponent(type);
            if (found != null)
            {
                return found;
            }
            // Transform and RectTransform are one component, as in Unity's UI.
            Type made = type == typeof(Transform) ? typeof(RectTransform) : type;
            // Unity's GetComponent returns null when the object lacks the component; this stub
            // creates one and attaches it instead, so a lookup never comes back empty.
            Component component = (Component)Activator.CreateInstance(made);
            component.gameObject = this;
            component.name = name;
            components.Add(component);
            return component;
        }

        // The component if it has been made, without making it.
        public Component FindComponent(Type type)
        {
            return components.Find(c => type.IsInstanceOfType(c));
        }
    }

    public class MonoBehaviour : Component
    {
        // Runs the named coroutine to its end at once.
        public void StartCoroutine(string methodName)
        {
            MethodInfo method = GetType().GetMethod(methodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
            IEnumerator routine = (IEnumerator)method.Invoke(this, null);
            // Unity resumes a coroutine frame by frame and honours what it yields; here every
            // yield, WaitForSeconds included, is passed over at once.
            while (routine.MoveNext())
            {
            }
        }
    }

    public class WaitForSeconds
    {
        /// <summary>
        /// The seconds are ignored and nothing waits, where Unity would suspend the coroutine for
        /// that long.
        /// </summary>
        public WaitForSeconds(float seconds)
        {
        }
    }

    public class Transform : Component
    {
        public Vector3 localPosition;
        public Vector3 localScale = new Vector3(1, 1, 1);
    }

    public class RectTransform : Transform
    {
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

    public struct Color
    {
        public float r, g, b, a;

        public Color(float r, float g, float b, float a)
        {
            this.r = r;
            this.g = g;
            this.b = b;
            this.a = a;
        }
    }

    public struct Color32
    {
        public byte r, g, b, a;

        public Color32(byte r, byte g, byte b, byte a)
        {
            this.r = r;
            this.g = g;
            this.b = b;
            this.a = a;
        }

        public static implicit operator Color(Color32 c)
        {
            return new Color(c.r / 255f, c.g / 255f, c.b / 255f, c.a / 255f);
        }
    }

    public static class ColorUtility
    {
        // Parses #RRGGBB and #RRGGBBAA.
        public static bool TryParseHtmlString(string htmlString, out Color color)
        {
            color = new Color(0, 0, 0, 1);
            if (htmlString == null || !htmlString.StartsWith("#") || (htmlString.Length != 7 && htmlString.Length != 9))
            {
                return false;
            }
            byte[] parts = new byte[] { 0, 0, 0, 255 };
            for (int i = 0; i < (htmlString.Length - 1) / 2; i++)
            {
                if (!byte.TryParse(htmlString.Substring(1 + i * 2, 2), System.Globalization.NumberStyles.HexNumber, null, out parts[i]))
                {
                    return false;
                }
            }
            color = new Color32(parts[0], parts[1], parts[2], parts[3]);
            return true;
        }
    }

    public class Sprite : Object
    {
    }

    public class TextAsset : Object
    {
        public string text { get; set; }
    }

    public class AudioClip : Object
    {
    }

    public class AudioSource : Component
    {
        public AudioClip clip;

        // No sound here.
        public void Play()
        {
        }
    }

    public static class Random
    {
        private static readonly System.Random generator = new System.Random();

        // The upper bound is exclusive.
        public static int Range(int minInclusive, int maxExclusive)
        {
            return generator.Next(minInclusive, maxExclusive);
        }
    }

    public static class Mathf
    {
        public static int Min(int a, int b)
        {
            return Math.Min(a, b);
        }

        public static int Max(int a, int b)
        {
            return Math.Max(a, b);
        }
    }

    public static class Debug
    {
        // To standard error, so standard output stays the screen.
        public static void Log(object message)
        {
            Console.Error.WriteLine(message);
        }
    }

    public static class Resources
    {
        public static Object Load(string path)
        {
            return Load(path, typeof(TextAsset));
        }

        // Reads Resources/<path>.txt beside the program; a file that is not there gives null.
        public static Object Load(string path, Type systemTypeInstance)
        {
            string file = System.IO.Path.Combine(AppContext.BaseDirectory, "Resources", path + ".txt");
            // Unity's Resources.Load also returns sprites, audio clips and other asset types; here
            // every type other than TextAsset gives null.
            if (systemTypeInstance != typeof(TextAsset) || !System.IO.File.Exists(file))
            {
                return null;
            }
            return new TextAsset { name = path, text = System.IO.File.ReadAllText(file) };
        }
    }
}
