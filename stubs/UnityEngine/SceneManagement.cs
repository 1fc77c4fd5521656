// Stand-in for Unity's scene manager, with the loading that the scene files would do.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine.UI;

namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
        // Scene name to the script that the scene holds; the player fills it.
        public static readonly Dictionary<string, Type> Scenes = new Dictionary<string, Type>();

        private static readonly Queue<string> pending = new Queue<string>();

        public static string CurrentScene { get; private set; }

        public static MonoBehaviour CurrentScript { get; private set; }

        // As in Unity, the load takes effect after the running call returns.
        public static void LoadScene(string sceneName)
        {
            pending.Enqueue(sceneName);
        }

        // Loads the pending scenes in order; a load that a scene's Start asks for follows it.
        public static void ApplyPendingLoads()
        {
            Exception failure = null;
            while (pending.Count > 0)
            {
                try
                {
                    Open(pending.Dequeue());
                }
                catch (TargetInvocationException e)
                {
                    failure = failure ?? e.InnerException;
                }
            }
            if (failure != null)
            {
                throw failure;
            }
        }

        private static void Open(string sceneName)
        {
            // Scene names are matched ignoring case, as in Unity.
            string key = Scenes.Keys.FirstOrDefault(k => string.Equals(k, sceneName, StringComparison.OrdinalIgnoreCase));
            if (key == null)
            {
                throw new TargetInvocationException(new ArgumentException("Scene '" + sceneName + "' is not in the build"));
            }
            MonoBehaviour script = (MonoBehaviour)new GameObject(key).GetComponent(Scenes[key]);
            Wire(script);
            CurrentScene = key;
            CurrentScript = script;
            MethodInfo start = script.GetType().GetMethod("Start", BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
            start?.Invoke(script, null);
        }

        // The script's public object fields that it leaves empty get fresh objects named after the field,
        // as the Inspector would wire them.
        private static void Wire(MonoBehaviour script)
        {
            foreach (FieldInfo field in script.GetType().GetFields(BindingFlags.Instance | BindingFlags.Public))
            {
                Type type = field.FieldType;
                if (type == typeof(GameObject) && field.GetValue(script) == null)
                {
                    field.SetValue(script, new GameObject(field.Name));
                }
                else if (type == typeof(GameObject[]) || type == typeof(Button[]) || type == typeof(Sprite[]))
                {
                    Array array = (Array)field.GetValue(script);
                    for (int i = 0; array != null && i < array.Length; i++)
                    {
                        if (array.GetValue(i) == null)
                        {
                            array.SetValue(Make(type.GetElementType(), field.Name + "[" + i + "]"), i);
                        }
                    }
                }
            }
        }

        private static object Make(Type type, string name)
        {
            if (type == typeof(Sprite))
            {
                return new Sprite { name = name };
            }
            GameObject made = new GameObject(name);
            return type == typeof(Button) ? made.GetComponent<Button>() : made;
        }
    }
}
