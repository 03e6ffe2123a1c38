// Stand-in for the rest of the Unity engine the scripts call: Application, PlayerPrefs (in
// memory), Debug, Random, Screen, audio, Animator, Camera, Material, Gizmos (draw calls kept),
// GUITexture, the attributes the scripts carry, and UnityException.
using System;
using System.Collections.Generic;
using System.IO;

namespace UnityEngine
{
    public static class Application
    {
        public static int targetFrameRate = -1;
        /// <summary>
        /// A new temporary folder for each process, so files saved in one run are gone in the next;
        /// Unity's path stays the same across runs of an app.
        /// </summary>
        public static readonly string persistentDataPath = Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), "game-data-" + Environment.ProcessId)).FullName;
        public static List<string> openedUrls = new List<string>();

        /// <summary>
        /// Nothing opens here; the URL is printed and kept in openedUrls.
        /// </summary>
        public static void OpenURL(string url)
        {
            Console.WriteLine("[open url] " + url);
            openedUrls.Add(url);
        }
    }

    public static class PlayerPrefs
    {
        static readonly Dictionary<string, int> ints = new Dictionary<string, int>();

        public static int GetInt(string key, int defaultValue = 0) => ints.TryGetValue(key, out var v) ? v : defaultValue;
        public static void SetInt(string key, int value) => ints[key] = value;
        public static void DeleteAll() => ints.Clear();
    }

    public static class Debug
    {
        public static void Log(object message) => Console.WriteLine(message);
        public static void LogError(object message) => Console.Error.WriteLine(message);
    }

    public static class Random
    {
        static readonly System.Random random = new System.Random();

        public static int Range(int minInclusive, int maxExclusive) => random.Next(minInclusive, maxExclusive);
    }

    public static class Screen
    {
        public static int width = 640, height = 360;
    }

    public static class AudioListener
    {
        public static float volume = 1f;
    }

    public class AudioSource : Behaviour
    {
        /// <summary>
        /// Unity's isPlaying is read-only and turns false when the clip ends; here Play sets it and
        /// it stays set.
        /// </summary>
        public bool isPlaying;
        public void Play() => isPlaying = true;
    }

    /// <summary>
    /// No animation runs here; the state asked for is kept.
    /// </summary>
    public class Animator : Behaviour
    {
        public string playing;
        public void Play(string stateName) => playing = stateName;
    }

    public class Camera : Behaviour
    {
    }

    public class GUITexture : Behaviour
    {
    }

    public class Material : Object
    {
        public Color color = Color.white;
    }

    public static class Gizmos
    {
        public static Matrix4x4 matrix = Matrix4x4.identity;
        public static Color color = Color.white;
        public static List<(Matrix4x4 matrix, Color color, Vector3 center, Vector3 size)> cubes = new List<(Matrix4x4, Color, Vector3, Vector3)>();

        public static void DrawCube(Vector3 center, Vector3 size) => cubes.Add((matrix, color, center, size));
    }

    public class UnityException : Exception
    {
        public UnityException(string message) : base(message) { }
    }

    [AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
    public sealed class RequireComponent : Attribute
    {
        public readonly Type type;
        public RequireComponent(Type type) => this.type = type;
    }

    public sealed class SerializeField : Attribute
    {
    }

    public sealed class HeaderAttribute : Attribute
    {
        public HeaderAttribute(string header) { }
    }

    public sealed class RangeAttribute : Attribute
    {
        public RangeAttribute(float min, float max) { }
    }

    public sealed class CreateAssetMenuAttribute : Attribute
    {
        public string fileName, menuName;
    }

    public sealed class AddComponentMenu : Attribute
    {
        public AddComponentMenu(string menuName) { }
    }
}
