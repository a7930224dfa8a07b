// Stand-in for Unity (UnityEngine): Animator (a parameter store), Renderer, ParticleSystem,
// AudioClip/AudioSource/AudioListener, Texture and Camera. Nothing is drawn or heard: a sound
// that plays prints "[sound] <clip name>".
using System.Collections.Generic;

namespace UnityEngine
{
    public class Animator : Behaviour
    {
        // The state GetCurrentAnimatorStateInfo reports; no clips run, so tests and hosts set it.
        public string currentStateName = "Grounded";
        internal readonly Dictionary<string, float> floats = new Dictionary<string, float>();
        internal readonly Dictionary<string, bool> bools = new Dictionary<string, bool>();

        public void SetFloat(string name, float value) { floats[name] = value; }

        public float GetFloat(string name)
        {
            float value;
            floats.TryGetValue(name, out value);
            return value;
        }

        public void SetBool(string name, bool value) { bools[name] = value; }

        // A trigger is a bool that stays set.
        public void SetTrigger(string name) { bools[name] = true; }

        public AnimatorStateInfo GetCurrentAnimatorStateInfo(int layerIndex) { return new AnimatorStateInfo(currentStateName); }
    }

    public struct AnimatorStateInfo
    {
        readonly string state;

        internal AnimatorStateInfo(string state) { this.state = state; }

        public bool IsName(string name) { return name == state || name == "Base Layer." + state; }
    }

    public class Renderer : Component
    {
        public bool enabled = true;

        public bool isVisible { get { return enabled && gameObject.activeInHierarchy; } }
    }

    public class ParticleSystem : Component
    {
        public float duration = 1f;
        // Plays when its object becomes active (Awake or a later SetActive(true)).
        public bool playOnAwake = true;
        internal bool playing;
        internal float playStart;

        public void Play()
        {
            playing = true;
            playStart = Time.time;
        }

        public void Stop() { playing = false; }

        public bool IsAlive() { return playing && Time.time - playStart < duration; }

        internal override void OnAwake() { if (playOnAwake) Play(); }
    }

    public sealed class AudioClip : Object
    {
        readonly float clipLength;

        // The stand-in's way to make a (silent) clip.
        public AudioClip(string name, float length)
        {
            this.name = name;
            clipLength = length;
        }

        public float length { get { return clipLength; } }
    }

    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public bool loop;
        public float volume = 1f;
        internal bool playing;
        internal float playStart;

        public void Play()
        {
            if (!isActiveAndEnabled)
            {
                Debug.LogWarning("Can not play a disabled audio source");
                return;
            }
            if (clip == null) return;
            playing = true;
            playStart = Time.time;
            Host.Print("[sound] " + clip.name + (loop ? " (loop)" : ""));
        }

        public void Stop() { playing = false; }

        // True until the clip's length of game time has passed, or until Stop when looping.
        public bool isPlaying
        {
            get { return playing && clip != null && (loop || Time.time - playStart < clip.length); }
        }
    }

    public class AudioListener : Behaviour
    {
        public static float volume { get { return Host.listenerVolume; } set { Host.listenerVolume = value; } }
    }

    public class Texture : Object { }

    public enum StereoTargetEyeMask { None, Left, Right, Both }

    public class Camera : Behaviour
    {
        public StereoTargetEyeMask stereoTargetEye = StereoTargetEyeMask.Both;

        // The first enabled camera on an active object tagged "MainCamera".
        public static Camera main
        {
            get
            {
                foreach (Camera c in allCameras) if (c.gameObject.tag == "MainCamera") return c;
                return null;
            }
        }

        public static Camera[] allCameras
        {
            get
            {
                List<Camera> cameras = new List<Camera>();
                foreach (Component c in Host.components)
                {
                    Camera cam = c as Camera;
                    if ((object)cam != null && cam.isActiveAndEnabled) cameras.Add(cam);
                }
                return cameras.ToArray();
            }
        }
    }
}
