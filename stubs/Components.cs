// A plain stand-in for the Unity engine, which is not rebuilt: the components, input and console
// that the game's scripts use, doing only the work that the scripts rely on.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    [AttributeUsage(AttributeTargets.Field)]
    public sealed class SerializeField : Attribute
    {
    }

    public class Rigidbody2D : Component
    {
        public Vector2 velocity;
    }

    public class Collider2D : Behaviour
    {
    }

    public class CircleCollider2D : Collider2D
    {
        public float radius = 0.5f;
    }

    public class SpriteRenderer : Behaviour
    {
    }

    public class Canvas : Behaviour
    {
    }

    /* Its colliders within reach are hit while it plays with emission on */
    public class ParticleSystem : Component
    {
        public float reach;
        public bool enableEmission = true;
        public bool isPlaying { get; private set; }

        public void Play(bool withChildren) => isPlaying = true;

        public void Pause(bool withChildren) => isPlaying = false;

        public void Clear(bool withChildren)
        {
        }
    }

    /* A trigger tied to a clip, or the entry clip, calls the clip's animation event on the object's
     * scripts when the clip ends; other triggers change nothing */
    public class Animator : Behaviour
    {
        private const string ENTRY = "Entry";

        private readonly Dictionary<string, (float length, string animationEvent)> clips = new Dictionary<string, (float, string)>();
        private (double time, string trigger, string animationEvent)? playing;

        public void AddClip(string trigger, float length, string animationEvent) => clips[trigger] = (length, animationEvent);

        /* The entry state's clip, which starts each time the object becomes active */
        public void SetEntryClip(float length, string animationEvent)
        {
            AddClip(ENTRY, length, animationEvent);
            enter();
        }

        internal void enter()
        {
            playing = null;
            SetTrigger(ENTRY);
        }

        /* The trigger whose clip is playing, or null, for the host to show */
        public string playingTrigger => playing?.trigger;

        // A trigger's clip replaces the one playing, as one state replaces another.
        public void SetTrigger(string name)
        {
            if (clips.TryGetValue(name, out var clip))
            {
                playing = (Engine.time + clip.length, name, clip.animationEvent);
            }
        }

        internal void step()
        {
            if (playing is (double time, _, string animationEvent) && isActiveAndEnabled && Engine.time >= time - 1e-6)
            {
                playing = null;
                Engine.send(gameObject, animationEvent);
            }
        }
    }

    public class AudioSource : Behaviour
    {
        private bool isPaused;
        public bool isPlaying { get; private set; }

        public void Play()
        {
            isPlaying = true;
            isPaused = false;
        }

        public void Stop()
        {
            isPlaying = false;
            isPaused = false;
        }

        public void Pause()
        {
            isPaused = isPlaying;
            isPlaying = false;
        }

        public void UnPause()
        {
            isPlaying |= isPaused;
            isPaused = false;
        }
    }

    public class TextAsset : Object
    {
        public string text { get; }

        public TextAsset(string text)
        {
            this.text = text;
        }

        public override string ToString() => text;
    }

    public static class Debug
    {
        public static void Log(object message) => Console.WriteLine(message);

        public static void LogError(object message) => Console.WriteLine("Error: " + message);
    }

    /* The host presses buttons and holds axes; a press lasts one frame */
    public static class Input
    {
        private static readonly HashSet<string> buttonsDown = new HashSet<string>();
        private static readonly Dictionary<string, float> axes = new Dictionary<string, float>();

        public static bool GetButtonDown(string buttonName) => buttonsDown.Contains(buttonName);

        public static float GetAxisRaw(string axisName) => axes.TryGetValue(axisName, out float value) ? value : 0;

        public static void PressButton(string buttonName) => buttonsDown.Add(buttonName);

        public static void SetAxis(string axisName, float value) => axes[axisName] = value;

        internal static void endFrame() => buttonsDown.Clear();

        internal static void clear()
        {
            buttonsDown.Clear();
            axes.Clear();
        }
    }
}
