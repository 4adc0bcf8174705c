// Stand-ins for Unity's assets and services: Resources, PlayerPrefs, Sprite, AudioClip, the audio
// output, SpriteRenderer, Camera and Debug. Not Unity: plain replacements with the members the
// game's scripts call. Art and sound are blank placeholders; nothing is drawn or heard.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class Sprite : Object { }

    public class AudioClip : Object { }

    public class AudioSource : Behaviour
    {
        /// <summary>The plain audio output: there is no sound device, so the clip is accepted and not heard.</summary>
        public static void PlayClipAtPoint(AudioClip clip, Vector3 position) { }
    }

    public class SpriteRenderer : Behaviour
    {
        public Sprite sprite;
        public Color color = Color.white;
        public int sortingOrder;
    }

    public class Camera : Behaviour
    {
        internal float orthographicSize = 5;
        internal int pixelWidth = 1920, pixelHeight = 1080;

        public static Camera main => Engine.objects.Where(o => o.tag == "MainCamera" && o.inScene && o.activeInHierarchy)
            .Select(o => o.GetComponent<Camera>()).FirstOrDefault(c => c != null && c.enabled);

        /// <summary>Orthographic: a pixel position to the world point it shows.</summary>
        public Vector3 ScreenToWorldPoint(Vector3 position)
        {
            float height = orthographicSize * 2, width = height * pixelWidth / pixelHeight;
            Vector3 center = transform.position;
            return new Vector3(center.x + (position.x / pixelWidth - 0.5f) * width, center.y + (position.y / pixelHeight - 0.5f) * height, center.z + position.z);
        }
    }

    public static class Resources
    {
        internal static readonly Dictionary<string, Object[]> assets = new Dictionary<string, Object[]>();

        /// <summary>Host-facing (not Unity): what the project's Resources folder holds under a path.</summary>
        public static void Register(string path, params Object[] objects) => assets[path] = objects;

        public static Object Load(string path) => assets.TryGetValue(path, out var found) ? found[0] : null;
        public static T Load<T>(string path) where T : Object => Load(path) as T;
        public static Object[] LoadAll(string path) => assets.TryGetValue(path, out var found) ? found.ToArray() : new Object[0];
    }

    /// <summary>Settings kept in memory for the run.</summary>
    public static class PlayerPrefs
    {
        internal static readonly Dictionary<string, int> values = new Dictionary<string, int>();

        public static int GetInt(string key, int defaultValue = 0) => values.TryGetValue(key, out int value) ? value : defaultValue;
        public static void SetInt(string key, int value) => values[key] = value;
    }

    public static class Debug
    {
        internal static void LogError(object message)
        {
            Engine.ErrorCount++;
            Console.Error.WriteLine("[error] " + message);
        }

        internal static void LogException(Exception exception) => LogError(exception);
    }
}
