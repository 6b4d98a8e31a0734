// Stand-in for the Unity engine: the built-in components the lesson's scripts use, as plain stand-ins
// for the engine's physics, sound, animation and renderer. Colliders only mark an object for the trigger
// and mouse checks in Engine.cs; sound writes "Play <clip>" to the console; an animator state lasts one
// second, and when a played state ends, the animator sends its object the method that the scene names for
// that state's clip, as a clip's event at its end does; a camera draws nothing, so a read texture is blank.
// Written for this project; not Unity's code.
using System;
using System.Collections.Generic;
using System.IO;
using SixLabors.ImageSharp;
using SixLabors.ImageSharp.PixelFormats;

namespace UnityEngine
{
    public class Collider : Behaviour { }

    public class Collider2D : Behaviour { }

    public class BoxCollider2D : Collider2D
    {
        public Vector2 size { get; set; }
    }

    public class SpriteRenderer : Behaviour
    {
        public Color32 color { get; set; } = new Color32(255, 255, 255, 255);
    }

    public class AudioClip : Object
    {
        public float length { get; private set; }

        // No sound device: a silent clip of lengthSamples / frequency seconds.
        public static AudioClip Create(string name, int lengthSamples, int channels, int frequency, bool stream) =>
            new AudioClip { name = name, length = (float)lengthSamples / frequency };
    }

    public class AudioSource : Behaviour
    {
        public float volume { get; set; } = 1;
        public float spatialBlend { get; set; }
        public AudioClip clip { get; set; }

        public void Play() => Debug.Log("Play " + clip?.name);

        public void PlayOneShot(AudioClip clip, float volumeScale = 1) => Debug.Log("Play " + clip?.name);
    }

    public struct AnimatorStateInfo
    {
        private readonly string state;

        internal AnimatorStateInfo(string state) { this.state = state; }

        public float length => 1;

        public bool IsName(string name) => state != null && state == name;
    }

    // No animation assets: a played state is current for one second, then its clip's end event is sent.
    public class Animator : Behaviour
    {
        private string state;
        private float stateEnds;
        private string endEvent;
        private Dictionary<string, bool> bools = new Dictionary<string, bool>();
        private Dictionary<string, string> clipEndEvents = new Dictionary<string, string>();

        // The scene's part: the method that the state's clip calls at its end.
        public void SetClipEndEvent(string stateName, string methodName) => clipEndEvents[stateName] = methodName;

        public void Play(string stateName)
        {
            state = stateName;
            stateEnds = Time.time + 1;
            clipEndEvents.TryGetValue(stateName, out endEvent);
        }

        // Every frame after Update: a played state that has ended sends its end event once, as SendMessage does.
        internal void Advance()
        {
            if (endEvent == null || Time.time + Engine.Epsilon < stateEnds) return;
            string method = endEvent;
            endEvent = null;
            gameObject.SendMessage(method);
        }

        public AnimatorStateInfo GetCurrentAnimatorStateInfo(int layerIndex) =>
            new AnimatorStateInfo(Time.time < stateEnds ? state : null);

        public void SetBool(string name, bool value) => bools[name] = value;

        public void StopPlayback() => state = endEvent = null;
    }

    public static class Screen
    {
        public static int width => 1920;
        public static int height => 1080;
    }

    public class Camera : Behaviour
    {
        public RenderTexture targetTexture { get; set; }

        public static Camera main
        {
            get
            {
                foreach (GameObject g in Engine.Tree(null, false))
                    if (g.tag == "MainCamera" && g.GetComponent<Camera>() is Camera camera) return camera;
                return null;
            }
        }

        // Screen points are world points here; z comes from the argument.
        public Vector3 ScreenToWorldPoint(Vector3 position) => position;

        // No renderer: nothing is drawn.
        public void Render() { }
    }

    public class RenderTexture : Object
    {
        public static RenderTexture active { get; set; }

        public int width { get; }
        public int height { get; }

        public RenderTexture(int width, int height, int depth) { this.width = width; this.height = height; }
    }

    public class Texture2D : Object
    {
        public int width { get; }
        public int height { get; }

        public Texture2D(int width, int height) { this.width = width; this.height = height; }

        // Nothing was rendered, so the pixels stay blank.
        public void ReadPixels(Rect source, int destX, int destY) { }

        public void Apply() { }

        public byte[] EncodeToPNG()
        {
            using var image = new Image<Rgb24>(width, height);
            using var stream = new MemoryStream();
            image.SaveAsPng(stream);
            return stream.ToArray();
        }
    }
}
