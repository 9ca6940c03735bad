// Stand-in for the Unity engine: logging, prefs, resources, animation, audio and the attributes
// that the game's scripts use. Nothing is drawn or heard.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace UnityEngine
{
    [AttributeUsage(AttributeTargets.Field)]
    public class SerializeField : Attribute
    {
    }

    [AttributeUsage(AttributeTargets.Method)]
    public class ContextMenu : Attribute
    {
        public ContextMenu(string itemName)
        {
        }
    }

    [AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
    public class RequireComponent : Attribute
    {
        internal readonly Type type;

        public RequireComponent(Type requiredComponent)
        {
            type = requiredComponent;
        }
    }

    [AttributeUsage(AttributeTargets.Class)]
    public class AddComponentMenu : Attribute
    {
        public AddComponentMenu(string menuName)
        {
        }
    }

    public static class Debug
    {
        public static void Log(object message)
        {
            Console.WriteLine(message);
        }

        public static void LogError(object message)
        {
            Console.Error.WriteLine(message);
        }

        // Rays are drawn only in the editor.
        public static void DrawRay(Vector3 start, Vector3 direction)
        {
        }
    }

    // Gizmos are drawn only in the editor.
    public static class Gizmos
    {
        public static Color color;

        public static void DrawLine(Vector3 from, Vector3 to)
        {
        }
    }

    // Kept in a file beside the program, so what is saved stays for the next start.
    public static class PlayerPrefs
    {
        static readonly string _path = Path.Combine(AppContext.BaseDirectory, "PlayerPrefs.txt");
        static Dictionary<string, int> _values;

        static Dictionary<string, int> Values
        {
            get
            {
                if (_values == null)
                {
                    var lines = File.Exists(_path) ? File.ReadAllLines(_path) : new string[0];
                    _values = lines.Select(l => l.Split('\t')).ToDictionary(p => p[0], p => int.Parse(p[1]));
                }
                return _values;
            }
        }

        public static bool HasKey(string key)
        {
            return Values.ContainsKey(key);
        }

        public static int GetInt(string key)
        {
            int value;
            Values.TryGetValue(key, out value);
            return value;
        }

        public static void SetInt(string key, int value)
        {
            Values[key] = value;
        }

        public static void Save()
        {
            File.WriteAllLines(_path, Values.Select(p => p.Key + "\t" + p.Value));
        }

        public static void DeleteAll()
        {
            _values = new Dictionary<string, int>();
        }
    }

    public class TextAsset : Object
    {
        public TextAsset(string text)
        {
            this.text = text;
        }

        public string text { get; private set; }
    }

    public static class Resources
    {
        // Reads a text asset from the Resources folder beside the program; anything else is null.
        public static T Load<T>(string path) where T : Object
        {
            var file = Path.Combine(AppContext.BaseDirectory, "Resources", path + ".txt");
            if (typeof(T) != typeof(TextAsset) || !File.Exists(file))
                return null;
            return (T)(Object)new TextAsset(File.ReadAllText(file));
        }
    }

    public class Sprite : Object
    {
    }

    // Keeps the parameters that it is told; no animation plays.
    public class Animator : Behaviour
    {
        public float speed = 1;
        readonly Dictionary<string, float> _parameters = new Dictionary<string, float>();

        public void SetTrigger(string name)
        {
            _parameters[name] = 1;
        }

        public void SetFloat(string name, float value)
        {
            _parameters[name] = value;
        }

        public float GetFloat(string name)
        {
            float value;
            _parameters.TryGetValue(name, out value);
            return value;
        }

        public bool GetBool(string name)
        {
            return GetFloat(name) != 0;
        }
    }

    // Its length is set by the host, as an imported clip's would be.
    public class AudioClip : Object
    {
        public float length;
    }

    public class AudioSource : Behaviour
    {
        public float volume = 1;
        public AudioClip clip;

        // Plays the clip on a new object at the point, which goes once the clip has played.
        public static void PlayClipAtPoint(AudioClip clip, Vector3 position)
        {
            var go = new GameObject("One shot audio");
            go.transform.position = position;
            var source = go.AddComponent<AudioSource>();
            source.clip = clip;
            source.Play();
            Destroy(go, clip.length);
        }

        public bool isPlaying { get; private set; }

        public void Play()
        {
            isPlaying = true;
        }

        public void Stop()
        {
            isPlaying = false;
        }
    }

    public class Canvas : Behaviour
    {
        public int sortingOrder;
    }
}
