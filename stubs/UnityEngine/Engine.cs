// Stand-in for the Unity engine's static services: Time, Debug, Application, Screen, PlayerPrefs,
// Input (touches), Camera (orthographic main camera), LayerMask and Random.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net.NetworkInformation;

namespace UnityEngine
{
    public static class Time
    {
        public static float deltaTime => 1f / 60;
    }

    public static class Debug
    {
        public static void Log(object message) => Console.WriteLine(message);
        public static void LogError(object message) => Console.WriteLine("ERROR: " + message);
    }

    public enum NetworkReachability { NotReachable, ReachableViaCarrierDataNetwork, ReachableViaLocalAreaNetwork }

    public static class Application
    {
        static NetworkReachability? reported;

        /// <summary>Set by Quit(); the player stops running frames.</summary>
        public static bool isQuitting { get; internal set; }

        public static void Quit() => isQuitting = true;

        /// <summary>This machine's network interfaces: one that is up and not loopback is a local network. A test may set what it reports.</summary>
        public static NetworkReachability internetReachability
        {
            get => reported ?? (NetworkInterface.GetAllNetworkInterfaces().Any(n =>
                n.OperationalStatus == OperationalStatus.Up && n.NetworkInterfaceType != NetworkInterfaceType.Loopback)
                ? NetworkReachability.ReachableViaLocalAreaNetwork : NetworkReachability.NotReachable);
            set => reported = value;
        }
    }

    public static class Screen
    {
        public static int width => 2778;
        public static int height => 1284;
    }

    public static class PlayerPrefs
    {
        static readonly Dictionary<string, object> values = new Dictionary<string, object>();
        public static void SetInt(string key, int value) => values[key] = value;
        public static int GetInt(string key, int defaultValue) => values.TryGetValue(key, out var v) && v is int i ? i : defaultValue;
        public static void SetString(string key, string value) => values[key] = value;
        public static string GetString(string key, string defaultValue) => values.TryGetValue(key, out var v) && v is string s ? s : defaultValue;
        public static bool HasKey(string key) => values.ContainsKey(key);
        public static void DeleteAll() => values.Clear();
    }

    public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }

    public struct Touch
    {
        public Vector2 position;
        public TouchPhase phase;
    }

    public static class Input
    {
        internal static Touch? touch;
        public static int touchCount => touch == null ? 0 : 1;
        public static Touch GetTouch(int index) => touch.Value;
    }

    public class Camera : Behaviour
    {
        public delegate void CameraCallback(Camera cam);
        /// <summary>Called at the end of each frame, once the frame is drawn.</summary>
        public static CameraCallback onPostRender;

        public float orthographicSize = 642;

        /// <summary>The camera tagged MainCamera; the stand-in makes one (at (0, 0, -10), size 642) when the scene has none.</summary>
        public static Camera main
        {
            get
            {
                var cam = EnginePlayer.roots.ToList().SelectMany(EnginePlayer.Objects)
                    .Where(o => o.tag == "MainCamera" && o.activeInHierarchy).Select(o => o.GetComponent<Camera>()).FirstOrDefault(c => c);
                if (cam) return cam;
                var go = new GameObject("Main Camera") { tag = "MainCamera" };
                go.transform.localPosition = new Vector3(0, 0, -10);
                return go.AddComponent<Camera>();
            }
        }

        /// <summary>Orthographic: screen pixels to world units, z the distance along the view.</summary>
        public Vector3 ScreenToWorldPoint(Vector3 p)
        {
            float k = 2 * orthographicSize / Screen.height;
            var local = new Vector3((p.x - Screen.width / 2f) * k, (p.y - Screen.height / 2f) * k, p.z);
            return transform.position + transform.rotation * local;
        }
    }

    public static class LayerMask
    {
        static readonly string[] builtIn = { "Default", "TransparentFX", "Ignore Raycast", null, "Water", "UI" };
        public static int NameToLayer(string layerName) => Array.IndexOf(builtIn, layerName);
    }

    /// <summary>Named by an alias in Main.cs; no member of it is called.</summary>
    public static class Random { }
}
