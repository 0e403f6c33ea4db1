// Stand-in for Unity's runtime services and plain components (UnityEngine): time, keys, quitting, the log,
// the screen, 2D bodies and circle colliders, sound and animator output on the console. Not Unity's code.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public enum KeyCode
    {
        W, A, S, D, UpArrow, LeftArrow, DownArrow, RightArrow, LeftShift, Space, E, Escape,
    }

    public static class Time
    {
        public static float deltaTime => 0.02f;
        public static int frameCount { get; internal set; }
        public static float time => frameCount * deltaTime;
    }

    public static class Input
    {
        internal static KeyCode[] held = Array.Empty<KeyCode>(), last = Array.Empty<KeyCode>();

        public static bool GetKey(KeyCode key) => held.Contains(key);

        public static bool GetKeyDown(KeyCode key) => held.Contains(key) && !last.Contains(key);

        public static bool GetKeyUp(KeyCode key) => !held.Contains(key) && last.Contains(key);

        public static float GetAxis(string axisName) => axisName == "Horizontal"
            ? Axis(KeyCode.D, KeyCode.RightArrow) - Axis(KeyCode.A, KeyCode.LeftArrow)
            : Axis(KeyCode.W, KeyCode.UpArrow) - Axis(KeyCode.S, KeyCode.DownArrow);

        private static float Axis(KeyCode key, KeyCode arrow) => GetKey(key) || GetKey(arrow) ? 1 : 0;
    }

    public static class Application
    {
        public static void Quit() => Engine.quit = true;
    }

    public static class Debug
    {
        public static void Log(object message) => Console.WriteLine(message);
    }

    public static class Screen
    {
        public static int height = 1080;
    }

    public class Rigidbody2D : Component
    {
        public Vector2 velocity;
    }

    public class Collider2D : Component
    {
        public float radius = 0.5f;
    }

    public class PolygonCollider2D : Collider2D
    {
    }

    public class Camera : Component
    {
        public float orthographicSize;
    }

    public class Sprite : Object
    {
    }

    public class SpriteRenderer : Component
    {
        public Sprite sprite;
    }

    public class AudioClip : Object
    {
    }

    public class AudioSource : Component
    {
        public void PlayOneShot(AudioClip clip, float volumeScale = 1) => Debug.Log("Sound: " + clip.name);
    }

    public class Animator : Component
    {
        private readonly Dictionary<string, float> floats = new();

        public void SetTrigger(string name) => Debug.Log(gameObject.name + " animator: " + name);

        public void SetFloat(string name, float value) => floats[name] = value;

        public float GetFloat(string name) => floats.GetValueOrDefault(name);
    }
}
