// Stand-in for the game engine's audio, animation, rendering, GUI and UI types (UnityEngine,
// UnityEngine.UI). Nothing is drawn; a sound that would be heard prints one line with its clip.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    public class AudioClip : Object { }

    public static class AudioListener
    {
        public static float volume = 1;
        public static bool pause;
    }

    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public float pitch = 1;
        public bool mute;

        public void Play() => PlayOneShot(clip);

        public void PlayOneShot(AudioClip sound)
        {
            if (sound != null && enabled && !mute && gameObject.activeInHierarchy && AudioListener.volume > 0 && !AudioListener.pause)
                EngineHost.Print("[sound] " + sound.name);
        }
    }

    public class AnimationClip : Object { }

    public class AnimationState
    {
        public string name;
        public float speed = 1;
    }

    public class Animation : Behaviour, IEnumerable
    {
        public AnimationClip clip;
        [NonSerialized] readonly Dictionary<string, AnimationState> states = new Dictionary<string, AnimationState>();
        [NonSerialized] string playing;

        public AnimationState this[string name]
        {
            get
            {
                // An unknown name gets a new state here; the engine's indexer returns null.
                if (!states.TryGetValue(name, out var s)) states[name] = s = new AnimationState { name = name };
                return s;
            }
        }

        /// <summary>
        /// Returns true for any name, with or without a clip; the engine returns false when no such
        /// animation can be played.
        /// </summary>
        public bool Play(string name)
        {
            playing = this[name].name;
            return true;
        }

        public bool IsPlaying(string name) => playing == name;
        public IEnumerator GetEnumerator() => new List<AnimationState>(states.Values).GetEnumerator();
    }

    public class Texture : Object { }
    public class Texture2D : Texture { }

    public class Material : Object
    {
        public Texture mainTexture;
        public readonly Dictionary<string, float> floats = new Dictionary<string, float>();
        public readonly Dictionary<string, Vector2> offsets = new Dictionary<string, Vector2>();
        public void SetFloat(string property, float value) => floats[property] = value;
        public void SetTextureOffset(string property, Vector2 offset) => offsets[property] = offset;
    }

    public class Renderer : Behaviour
    {
        public Material[] materials = { new Material() };
        public Material material { get => materials[0]; set => materials[0] = value; }
    }

    public class SpriteRenderer : Renderer { }

    public static class RenderSettings
    {
        public static Material skybox;
    }

    [Serializable]
    public class GUIStyleState
    {
        public Texture2D background;
    }

    [Serializable]
    public class GUIStyle
    {
        public GUIStyleState normal = new GUIStyleState(), hover = new GUIStyleState(), active = new GUIStyleState();
    }

    // Draws nothing; a button reports no click.
    public static class GUI
    {
        public static Color color = new Color(1, 1, 1, 1);
        public static bool Button(Rect position, string text, GUIStyle style) => false;
        public static void DrawTexture(Rect position, Texture image) { }
        public static void BeginGroup(Rect position) { }
        public static void EndGroup() { }
    }
}

namespace UnityEngine.UI
{
    public class Text : Behaviour
    {
        public string text = "";
    }
}

namespace UnityEngine.SceneManagement { }
