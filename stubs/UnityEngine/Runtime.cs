// Stand-in for the Unity engine's runtime services: PlayerPrefs kept in a file, Resources over the
// placeholder art, Debug's log, the screen and camera, sound, the Animator, and the components the
// scenes hold (colliders, canvas groups).
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;

namespace UnityEngine
{
    [AttributeUsage(AttributeTargets.Field)]
    public class SerializeFieldAttribute : Attribute
    {
    }

    public static class Debug
    {
        public static void Log(object message)
        {
            // A null message throws NullReferenceException here, where Unity's Debug.Log prints
            // "Null".
            Engine.Log.Add(message.ToString());
            Console.WriteLine(message);
        }
    }

    /// <summary>Kept in PlayerPrefs.txt beside the program; Save writes it and the next start reads it.</summary>
    public static class PlayerPrefs
    {
        private static readonly string _path = Path.Combine(AppContext.BaseDirectory, "PlayerPrefs.txt");
        private static Dictionary<string, object> _values;

        private static Dictionary<string, object> Values
        {
            get
            {
                if (_values == null)
                {
                    _values = new Dictionary<string, object>();
                    var lines = File.Exists(_path) ? File.ReadAllLines(_path) : new string[0];
                    foreach (var parts in lines.Select(a => a.Split('\t')))
                    {
                        _values[parts[0]] = parts[1] == "int" ? (object)int.Parse(parts[2], CultureInfo.InvariantCulture)
                            : float.Parse(parts[2], CultureInfo.InvariantCulture);
                    }
                }
                return _values;
            }
        }

        public static int GetInt(string key)
        {
            object value;
            return Values.TryGetValue(key, out value) && value is int ? (int)value : 0;
        }

        public static float GetFloat(string key)
        {
            object value;
            return Values.TryGetValue(key, out value) && value is float ? (float)value : 0f;
        }

        public static void SetInt(string key, int value)
        {
            Values[key] = value;
        }

        public static void SetFloat(string key, float value)
        {
            Values[key] = value;
        }

        public static void DeleteAll()
        {
            Values.Clear();
        }

        public static void Save()
        {
            File.WriteAllLines(_path, Values.Select(a => a.Key + "\t" + (a.Value is int ? "int" : "float") + "\t"
                + ((IFormattable)a.Value).ToString(null, CultureInfo.InvariantCulture)));
        }
    }

    /// <summary>Finds the art under Resources/ beside the program.</summary>
    public static class Resources
    {
        public static T Load<T>(string path) where T : Object, new()
        {
            var file = Path.Combine(AppContext.BaseDirectory, "Resources", path + ".png");
            return File.Exists(file) ? new T { name = path } : null;
        }
    }

    public class Sprite : Object
    {
    }

    public class AudioClip : Object
    {
    }

    public class AudioSource : Component
    {
        public void PlayOneShot(AudioClip clip)
        {
            Debug.Log("Sound: " + clip.name);
        }
    }

    public class Collider2D : Component
    {
    }

    public class CanvasGroup : Component
    {
        public float alpha { get; set; }

        public bool interactable { get; set; }

        public bool blocksRaycasts { get; set; }
    }

    public class RectOffset
    {
        public RectOffset(int left, int right, int top, int bottom)
        {
            this.left = left;
            this.right = right;
            this.top = top;
            this.bottom = bottom;
        }

        public int left { get; set; }

        public int right { get; set; }

        public int top { get; set; }

        public int bottom { get; set; }
    }

    public static class Screen
    {
        /// <summary>
        /// Fixed at 1920 by 1080 here, where Unity reports the real display's size.
        /// </summary>
        public static int width { get { return 1920; } }

        public static int height { get { return 1080; } }
    }

    public class Camera : Component
    {
        public float orthographicSize { get; set; } = 5f;

        /// <summary>
        /// First active camera of any tag here; Unity's Camera.main takes the first enabled camera
        /// tagged MainCamera.
        /// </summary>
        public static Camera main { get { return Engine.Active<Camera>().FirstOrDefault(); } }
    }

    public struct AnimatorStateInfo
    {
        public float length;
    }

    /// <summary>Keeps its parameters; its current state lasts CurrentStateLength seconds.</summary>
    public class Animator : Component
    {
        private readonly Dictionary<string, object> _parameters = new Dictionary<string, object>();

        public float CurrentStateLength { get; set; }

        public void SetInteger(string name, int value) { _parameters[name] = value; }

        /// <summary>
        /// An unset name throws KeyNotFoundException here, where Unity warns that the parameter
        /// does not exist and returns 0.
        /// </summary>
        public int GetInteger(string name) { return (int)_parameters[name]; }

        public void SetBool(string name, bool value) { _parameters[name] = value; }

        public void SetTrigger(string name) { _parameters[name] = true; }

        public bool GetBool(string name) { return (bool)_parameters[name]; }

        public AnimatorStateInfo GetCurrentAnimatorStateInfo(int layerIndex)
        {
            // layerIndex is ignored and the length is whatever the host set, where Unity reads the
            // playing state of that layer.
            return new AnimatorStateInfo { length = CurrentStateLength };
        }
    }
}
