// Stand-in for Unity's animation, sound, cameras, renderer hooks, display, quality and application.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    // The controller asset is not rebuilt: the scene gives each bool parameter the state it leads to. Clips last 1 s.
    public class Animator : Component
    {
        /// <summary>
        /// Each bool is mapped straight to a state name here; Unity instead sets a named parameter
        /// that the controller's transitions read.
        /// </summary>
        public Dictionary<string, string> states = new Dictionary<string, string>();
        internal string state = "";
        internal float time;

        public void SetBool(string name, bool value)
        {
            if (!states.TryGetValue(name, out var target)) return;
            if (value && state != target) Play(target);
            else if (!value && state == target) state = "";
        }

        public void Play(string stateName)
        {
            state = stateName;
            time = 0;
        }

        /// <summary>
        /// The layer index is ignored in this stub, while Unity answers for the layer asked.
        /// </summary>
        public AnimatorStateInfo GetCurrentAnimatorStateInfo(int layerIndex) => new AnimatorStateInfo { state = state, normalizedTime = time };
    }

    public struct AnimatorStateInfo
    {
        internal string state;
        public float normalizedTime;

        public bool IsName(string name) => name == state;
    }

    public class AudioClip : Object { }

    public class AudioSource : Component
    {
        public AudioClip clip;
        public bool playOnAwake = true;

        /// <summary>
        /// The stub only writes "sound " and the clip's name to the console, unlike Unity, which
        /// plays the clip.
        /// </summary>
        public void PlayOneShot(AudioClip clip) => Console.WriteLine("sound " + clip.name);
    }

    public class Camera : Behaviour
    {
        public static Camera main => Engine.Live<Camera>().FirstOrDefault(c => c.enabled && c.tag == "MainCamera");
    }

    public class Material : Object { }

    public class RenderTexture : Object { }

    // The renderer is not rebuilt: nothing is drawn.
    public static class Graphics
    {
        public static void Blit(RenderTexture source, RenderTexture dest, Material mat) { }
    }

    public static class Gizmos
    {
        public static Color color { get; set; }

        public static void DrawWireSphere(Vector3 center, float radius) { }
    }

    public static class Shader
    {
        static readonly Dictionary<string, Vector4> globals = new Dictionary<string, Vector4>();

        public static void SetGlobalVector(string name, Vector4 value) => globals[name] = value;

        public static Vector4 GetGlobalVector(string name) => globals.TryGetValue(name, out var value) ? value : default;
    }

    public struct Resolution
    {
        public int width, height;
    }

    public static class Screen
    {
        public static bool fullScreen = true;
        public static Resolution currentResolution = new Resolution { width = 1920, height = 1080 };

        // The display's modes.
        public static Resolution[] resolutions => new[]
        {
            new Resolution { width = 1280, height = 720 }, new Resolution { width = 1920, height = 1080 }, new Resolution { width = 2560, height = 1440 }
        };

        public static void SetResolution(int width, int height, bool fullscreen)
        {
            currentResolution = new Resolution { width = width, height = height };
            fullScreen = fullscreen;
        }
    }

    public static class QualitySettings
    {
        static int level;

        public static void SetQualityLevel(int index) => level = index;

        public static int GetQualityLevel() => level;
    }

    public static class Application
    {
        public static Action quitting;

        public static void Quit() => quitting?.Invoke();
    }
}

namespace UnityEngine.Audio
{
    public class AudioMixer : Object
    {
        readonly Dictionary<string, float> parameters = new Dictionary<string, float>();

        /// <summary>
        /// Any name is stored and true is returned in this stub, unlike Unity, which returns false
        /// for a parameter the mixer does not expose.
        /// </summary>
        public bool SetFloat(string name, float value)
        {
            parameters[name] = value;
            return true;
        }

        public bool GetFloat(string name, out float value) => parameters.TryGetValue(name, out value);
    }
}
