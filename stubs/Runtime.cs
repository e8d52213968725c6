// Stand-in for the Unity engine (UnityEngine): time, input that the host sets, sound, animation
// parameters and the other plain components the scripts use. Nothing is drawn or heard.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public static class Time
    {
        public static float deltaTime { get; internal set; }
        public static float time { get; internal set; }
        public static float timeScale = 1f;
    }

    public static class Debug
    {
        public static void Log(object message) => Console.Error.WriteLine(message);
    }

    /// <summary>Editor drawing: does nothing here.</summary>
    public static class Gizmos
    {
        public static Color color;
        public static void DrawWireSphere(Vector3 center, float radius) { }
        public static void DrawRay(Vector3 from, Vector3 direction) { }
    }

    public static class RenderSettings
    {
        public static bool fog;
        public static float fogDensity;
        public static Color fogColor;
    }

    [AttributeUsage(AttributeTargets.Field)]
    public class SerializeField : Attribute { }

    public enum KeyCode { A, B, D, E, I, M, N, P, Q, S, W, Mouse0, Mouse1 }

    /// <summary>
    /// Keys and buttons are held by name ("E", "Fire1", "Mouse0"); the host holds, releases and sets
    /// axes. Down and Up mean the state changed since the last frame.
    /// </summary>
    public static class Input
    {
        static HashSet<string> held = new HashSet<string>(), before = new HashSet<string>();
        static readonly Dictionary<string, float> axes = new Dictionary<string, float>();

        public static void Hold(string name) => held.Add(name);
        public static void Release(string name) => held.Remove(name);
        public static void SetAxis(string name, float value) => axes[name] = value;

        public static void ReleaseAll()
        {
            held.Clear();
            before.Clear();
            axes.Clear();
        }

        internal static void EndFrame() => before = new HashSet<string>(held);

        public static bool GetKey(KeyCode key) => GetButton(key.ToString());
        public static bool GetKeyDown(KeyCode key) => GetButtonDown(key.ToString());
        public static bool GetKeyUp(KeyCode key) => GetButtonUp(key.ToString());
        public static bool GetButton(string name) => held.Contains(name);
        public static bool GetButtonDown(string name) => held.Contains(name) && !before.Contains(name);
        public static bool GetButtonUp(string name) => !held.Contains(name) && before.Contains(name);
        public static bool GetMouseButtonDown(int button) => GetButtonDown("Mouse" + button);
        public static float GetAxis(string name) => axes.TryGetValue(name, out var v) ? v : 0f;
        public static float GetAxisRaw(string name) => GetAxis(name);
    }

    public class Camera : Behaviour
    {
        public static Camera main => GameObject.FindGameObjectWithTag("MainCamera")?.GetComponent<Camera>();
    }

    public class SpriteRenderer : Component
    {
        public Color color = Color.white;
    }

    public class Texture : Object
    {
        public Texture(string name) { this.name = name; }
    }

    public class AudioClip : Object
    {
        public float length { get; }

        public AudioClip(string name, float length) { this.name = name; this.length = length; }
    }

    /// <summary>Plays silently: isPlaying is true for its clip's length after Play.</summary>
    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        float endsAt = -1f;

        public bool isPlaying => Time.time < endsAt;
        public void Play() => endsAt = Time.time + (clip == null ? 0f : clip.length);
        public void Stop() => endsAt = -1f;
    }

    public class Light : Behaviour
    {
        public float intensity = 1f;
    }

    public class AnimationClip : Object { }

    public struct AnimatorClipInfo
    {
        public AnimationClip clip;
    }

    /// <summary>
    /// Keeps its parameters and the state playing. Unity's animation controller is the host's part:
    /// Controller is told of every trigger, plays the clip and calls the clip's event methods.
    /// </summary>
    public class Animator : Behaviour
    {
        public static Action<Animator, string> Controller;

        Dictionary<string, bool> bools = new Dictionary<string, bool>();
        Dictionary<string, float> floats = new Dictionary<string, float>();
        HashSet<string> triggers = new HashSet<string>();
        string state = "Idle";
        float stateEndsAt = float.PositiveInfinity;

        /// <summary>The state playing; a clip played for a time returns to Idle after it.</summary>
        public string CurrentState => Time.time < stateEndsAt ? state : "Idle";

        public void SetBool(string name, bool value) => bools[name] = value;
        public bool GetBool(string name) => bools.TryGetValue(name, out var v) && v;
        public void SetFloat(string name, float value) => floats[name] = value;
        public float GetFloat(string name) => floats.TryGetValue(name, out var v) ? v : 0f;
        public bool GetTrigger(string name) => triggers.Contains(name);
        public void ResetTrigger(string name) => triggers.Remove(name);

        public void SetTrigger(string name)
        {
            triggers.Add(name);
            Controller?.Invoke(this, name);
        }

        public void Play(string stateName, float seconds = float.PositiveInfinity)
        {
            state = stateName;
            stateEndsAt = Time.time + seconds;
        }

        public AnimatorClipInfo[] GetCurrentAnimatorClipInfo(int layerIndex) =>
            new[] { new AnimatorClipInfo { clip = new AnimationClip { name = CurrentState } } };

        internal override void Cloned()
        {
            bools = new Dictionary<string, bool>(bools);
            floats = new Dictionary<string, float>(floats);
            triggers = new HashSet<string>(triggers);
        }
    }
}
