// Plain stand-ins for Unity's assets and built-in components (audio, animation, particles, line,
// camera, mesh, physics, CanvasGroup), written for this project. Nothing is drawn or heard: they
// keep their values, and plays are reported to the host.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public class Sprite : Object { }
    public class Texture2D : Object { }
    public class Font : Object { }
    public class Material : Object { public Color color = Color.white; }
    public class Mesh : Object
    {
        /// <summary>
        /// These are plain fields, so editing an array the game holds changes the mesh directly. In
        /// Unity, the vertices, triangles and uv properties return copies and only take effect when
        /// assigned back.
        /// </summary>
        public Vector3[] vertices = new Vector3[0];
        public int[] triangles = new int[0];
        public Vector2[] uv = new Vector2[0];
    }

    /// <summary>A placeholder clip: a name and a length in seconds (0 for the blank ones).</summary>
    public class AudioClip : Object
    {
        public float length;
        public static AudioClip Create(string name, float length) => new AudioClip { name = name, length = length };
    }

    public static class AudioListener
    {
        public static float volume = 1;
    }

    /// <summary>A non-looping source stops once its clip's length has passed; a looping one plays until Stop.</summary>
    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public float volume = 1;
        public float pitch = 1;
        public bool loop;
        public bool playOnAwake = true;
        public bool mute;
        bool playing;
        float startedAt;
        /// <summary>
        /// A non-looping sound ends by clip length alone, counted in unscaled seconds, and pitch is
        /// ignored. In Unity a higher pitch plays the clip faster and ends it sooner.
        /// </summary>
        public bool isPlaying => playing && (loop || clip == null || Time.unscaledTime - startedAt < clip.length);
        public void Play()
        {
            playing = true;
            startedAt = Time.unscaledTime;
            Engine.Report("[sound] " + (clip == null ? "none" : clip.name) + (loop ? " loop" : "") + " volume " + volume * AudioListener.volume);
        }
        public void Stop() { playing = false; }
        public void PlayOneShot(AudioClip c) => Engine.Report("[sound] " + c?.name);
    }

    public class Animation : Behaviour
    {
        public bool isPlaying { get; private set; }
        public string lastPlayed;
        public bool Play() { isPlaying = true; return true; }
        public bool Play(string name) { lastPlayed = name; isPlaying = true; return true; }
        public void Stop() { isPlaying = false; }
    }

    public class Animator : Behaviour
    {
        public string state;
        public float speed = 1;
        public void Play(string stateName) { state = stateName; }
    }

    public class ParticleSystem : Component
    {
        public bool isPlaying { get; private set; }
        public void Play() { isPlaying = true; }
        public void Stop() { isPlaying = false; }
    }

    public class Renderer : Component
    {
        public bool enabled = true;
    }
    public class MeshRenderer : Renderer { }
    public class MeshFilter : Component { public Mesh mesh; }

    public class LineRenderer : Renderer
    {
        readonly List<Vector3> points = new List<Vector3>();
        public int positionCount
        {
            get => points.Count;
            set
            {
                while (points.Count < value) points.Add(Vector3.zero);
                if (points.Count > value) points.RemoveRange(value, points.Count - value);
            }
        }
        public void SetPosition(int index, Vector3 p) => points[index] = p;
        public Vector3 GetPosition(int index) => points[index];
    }

    public class Rigidbody : Component
    {
        public bool useGravity = true;
        public Vector3 velocity;
    }

    /// <summary>An orthographic camera: one world unit is 100 screen pixels, centred on the camera.</summary>
    public class Camera : Behaviour
    {
        /// <summary>
        /// Any Camera that is found serves here, while Unity's Camera.main looks only for an
        /// enabled camera tagged MainCamera.
        /// </summary>
        public static Camera main => Object.FindObjectOfType<Camera>();
        public float orthographicSize = Screen.height / 200f;
        public Vector3 ScreenToWorldPoint(Vector3 p)
        {
            float unit = orthographicSize * 2 / Screen.height;
            return transform.position + new Vector3((p.x - Screen.width / 2f) * unit, (p.y - Screen.height / 2f) * unit, p.z);
        }
        public Vector3 WorldToScreenPoint(Vector3 w)
        {
            float unit = orthographicSize * 2 / Screen.height;
            var d = w - transform.position;
            return new Vector3(d.x / unit + Screen.width / 2f, d.y / unit + Screen.height / 2f, d.z);
        }
    }

    public class CanvasGroup : Behaviour
    {
        public float alpha = 1;
        public bool interactable = true;
        public bool blocksRaycasts = true;
    }

    public interface ICanvasRaycastFilter
    {
        bool IsRaycastLocationValid(Vector2 sp, Camera eventCamera);
    }
}
