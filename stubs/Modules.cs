// Stand-in for Unity's engine modules (time, input, rendering, animation, audio, physics bodies and colliders,
// camera, screen, logging, files and JSON): not the game's own code. There is no window, sound or art here:
// renderers and audio only keep their state.
using System;
using System.Collections.Generic;
using System.IO;
using System.Text.Json;

namespace UnityEngine
{
    public static class Time
    {
        public static float time { get; internal set; }
        /// <summary>The frame's scaled length; inside FixedUpdate the fixed step.</summary>
        public static float deltaTime { get; internal set; }
        public static float fixedDeltaTime { get; set; } = 0.02f;
        public static float timeScale { get; set; } = 1;
    }

    /// <summary>The host sets what the keys hold with SetAxis and SetButton.</summary>
    public static class Input
    {
        static readonly Dictionary<string, float> axes = new Dictionary<string, float>();
        static readonly HashSet<string> buttons = new HashSet<string>();
        public static float GetAxis(string axisName) => axes.TryGetValue(axisName, out float v) ? v : 0;
        public static bool GetButton(string buttonName) => buttons.Contains(buttonName);
        public static void SetAxis(string axisName, float value) => axes[axisName] = value;
        public static void SetButton(string buttonName, bool down) { if (down) buttons.Add(buttonName); else buttons.Remove(buttonName); }
    }

    public static class Debug
    {
        public static void Log(object message) => Console.Error.WriteLine(message);
        public static void LogException(Exception exception) => Console.Error.WriteLine(exception);
    }

    public static class Application
    {
        /// <summary>Where saves go; the host may point it at another folder.</summary>
        public static string persistentDataPath { get; set; } =
            Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "SpaceShooter");
    }

    /// <summary>Hands on to System.Text.Json, with public fields as Unity's serialiser takes them.</summary>
    public static class JsonUtility
    {
        static readonly JsonSerializerOptions options = new JsonSerializerOptions { IncludeFields = true };
        public static string ToJson(object obj) => JsonSerializer.Serialize(obj, obj.GetType(), options);
        public static T FromJson<T>(string json) => JsonSerializer.Deserialize<T>(json, options);
    }

    public static class Screen
    {
        public static int width { get; set; } = 1920;
        public static int height { get; set; } = 1080;
    }

    public class Camera : Behaviour
    {
        public float aspect = (float)Screen.width / Screen.height;
        public float orthographicSize = 5;
        /// <summary>The camera tagged "MainCamera".</summary>
        public static Camera main => GameObject.FindGameObjectWithTag("MainCamera")?.GetComponent<Camera>();

        /// <summary>Orthographic: the screen spans 2 * orthographicSize high and aspect times that wide.</summary>
        public Vector3 ScreenToWorldPoint(Vector3 p)
        {
            Vector3 c = transform.position;
            return new Vector3(c.x + (p.x / Screen.width - 0.5f) * 2 * orthographicSize * aspect,
                c.y + (p.y / Screen.height - 0.5f) * 2 * orthographicSize, p.z);
        }
    }

    public class Renderer : Component
    {
        public bool enabled = true;
    }

    public class SpriteRenderer : Renderer
    {
        public Color color = Color.white;
    }

    public struct AnimatorStateInfo
    {
        public float normalizedTime;
    }

    /// <summary>Plays a named state for `length` seconds (1 unless set); it starts with its default state.</summary>
    public class Animator : Behaviour
    {
        public float length = 1;
        public string state = "";
        float startTime = Time.time;

        public void Play(string stateName)
        {
            state = stateName;
            startTime = Time.time;
        }
        public AnimatorStateInfo GetCurrentAnimatorStateInfo(int layerIndex) =>
            new AnimatorStateInfo { normalizedTime = (Time.time - startTime) / length };
    }

    /// <summary>A legacy animation that plays for `length` seconds from its creation.</summary>
    public class Animation : Behaviour
    {
        public float length = 1;
        readonly float startTime = Time.time;
        public bool isPlaying => Time.time - startTime < length;
    }

    public class AudioClip : Object { }

    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        /// <summary>No sound device here: nothing is heard.</summary>
        public void PlayOneShot(AudioClip audioClip) { }
    }

    public class ParticleSystem : Component
    {
        bool emitting = true;
        public EmissionModule emission => new EmissionModule(this);

        public struct EmissionModule
        {
            readonly ParticleSystem system;
            internal EmissionModule(ParticleSystem system) { this.system = system; }
            public bool enabled { get => system.emitting; set => system.emitting = value; }
        }
    }

    public enum ForceMode2D { Force }

    /// <summary>Moves its object by its velocity each fixed step; drag slows it as Unity's linear drag does.</summary>
    public class Rigidbody2D : Component
    {
        public Vector2 velocity;
        public float mass = 1;
        public float drag;

        public void AddForce(Vector2 force, ForceMode2D mode) => velocity += force / mass * Time.fixedDeltaTime;

        internal void Step()
        {
            velocity = velocity * (1 / (1 + drag * Time.fixedDeltaTime));
            transform.position += (Vector3)(velocity * Time.fixedDeltaTime);
        }
    }

    /// <summary>2D colliders are boxes of `size` around the object, scaled by its scale.</summary>
    public class Collider2D : Behaviour
    {
        public bool isTrigger;
        public Vector2 size = new Vector2(1, 1);
        public Vector2 offset;
    }
    public class BoxCollider2D : Collider2D { }
    public class PolygonCollider2D : Collider2D { }

    public class Collision2D
    {
        readonly Collider2D collider;
        internal Collision2D(Behaviour other) { collider = (Collider2D)other; }
        public GameObject gameObject => collider.gameObject;
        public Transform transform => collider.transform;
    }

    /// <summary>3D colliders are boxes too, apart from the 2D ones.</summary>
    public class Collider : Behaviour
    {
        public bool isTrigger;
        public Vector3 size = Vector3.one;
        public Vector3 center;
    }
    public class BoxCollider : Collider { }
}
