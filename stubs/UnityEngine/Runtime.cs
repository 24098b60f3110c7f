// Stand-in for Unity's runtime statics (Time, Input, Application, Physics, Debug) and the
// serialization attributes. What a device would show is one line through Debug.Log.
using System;
using System.Collections.Generic;

namespace UnityEngine {
    public static class Time {
        /// <summary>The frame's time times timeScale.</summary>
        public static float deltaTime { get; internal set; }

        /// <summary>Scaled time since the start.</summary>
        public static float time { get; internal set; }

        public static float timeScale { get; set; } = 1f;
    }

    public enum KeyCode {
        R,
        Escape,
        RightControl
    }

    public static class Input {
        internal static HashSet<KeyCode> pressed = new HashSet<KeyCode>();
        internal static HashSet<KeyCode> down = new HashSet<KeyCode>();

        public static Vector3 acceleration { get; internal set; }

        public static bool GetKey(KeyCode key) {
            return down.Contains(key);
        }

        // A key held by the host is down for one frame only, so it is pressed on that frame.
        public static bool GetKeyDown(KeyCode key) {
            return down.Contains(key);
        }
    }

    public enum RuntimePlatform {
        Android
    }

    public enum LogType {
        Log
    }

    public static class Application {
        public delegate void LogCallback(string condition, string stackTrace, LogType type);

        public static event LogCallback logMessageReceived;

        public static int targetFrameRate { get; set; }

        /// <summary>The platform the game is built for.</summary>
        public static RuntimePlatform platform { get { return RuntimePlatform.Android; } }

        public static string productName { get; internal set; } = "Game";

        public static string persistentDataPath { get; internal set; } = Environment.CurrentDirectory;

        public static void Quit() {
            Debug.Log("Application quits.");
            Engine.QuitRequested = true;
        }

        public static void OpenURL(string url) {
            Debug.Log("Opens URL: " + url);
        }

        public static void LoadLevel(string name) {
            SceneManagement.SceneManager.LoadScene(name);
        }

        internal static void Raise(string message) {
            logMessageReceived?.Invoke(message, "", LogType.Log);
        }
    }

    public static class Debug {
        public static void Log(object message) {
            Console.WriteLine(message);
            Application.Raise(message.ToString());
        }
    }

    public struct RaycastHit {
        public Collider collider { get; internal set; }
        public Transform transform { get; internal set; }
    }

    public static class Physics {
        /// <summary>There is no physics world here: a ray hits nothing.</summary>
        public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float maxDistance, int layerMask) {
            hitInfo = new RaycastHit();
            return false;
        }
    }

    public static class LayerMask {
        /// <summary>No layers are defined here, so every name is unknown.</summary>
        public static int NameToLayer(string layerName) {
            return -1;
        }
    }

    [AttributeUsage(AttributeTargets.Field)]
    public sealed class SerializeField : Attribute {
    }

    [AttributeUsage(AttributeTargets.Field)]
    public sealed class RangeAttribute : Attribute {
        public RangeAttribute(float min, float max) {
        }
    }

    [AttributeUsage(AttributeTargets.Field)]
    public sealed class HeaderAttribute : Attribute {
        public HeaderAttribute(string header) {
        }
    }

    [AttributeUsage(AttributeTargets.Field)]
    public sealed class SpaceAttribute : Attribute {
    }

    [AttributeUsage(AttributeTargets.Field)]
    public sealed class TooltipAttribute : Attribute {
        public TooltipAttribute(string tooltip) {
        }
    }
}
