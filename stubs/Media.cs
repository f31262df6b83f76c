// Stand-in for the Unity engine (not Unity's code): a plain Animator (ordered parameter ->
// state list from the host) and plain audio (a clip plays for its length).
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public class Animator : Behaviour
    {
        /// <summary>Set by the host: the state of the first parameter that is true wins, else "idle".</summary>
        public List<(string parameter, string state)> states = new List<(string, string)>();
        readonly Dictionary<string, bool> values = new Dictionary<string, bool>();

        public void SetBool(string name, bool value) => values[name] = value;
        public void SetTrigger(string name) => values[name] = true;

        public AnimatorStateInfo GetCurrentAnimatorStateInfo(int layerIndex)
        {
            foreach (var (parameter, state) in states)
                if (values.TryGetValue(parameter, out bool on) && on) return new AnimatorStateInfo(state);
            return new AnimatorStateInfo("idle");
        }
    }

    public struct AnimatorStateInfo
    {
        readonly string state;
        internal AnimatorStateInfo(string state) => this.state = state;
        public bool IsName(string name) => state == name;
    }

    public class AudioClip : Object
    {
        public readonly float length;
        public AudioClip(string name, float length = 1f) { this.name = name; this.length = length; }
    }

    public class AudioSource : Behaviour
    {
        public float pitch = 1;
        double playingUntil = -1;

        public bool isPlaying => Time.now < playingUntil;
        public void PlayOneShot(AudioClip clip) => playingUntil = Math.Max(playingUntil, Time.now + clip.length);
        public void Stop() => playingUntil = -1;
    }

    public static class AudioListener
    {
        public static float volume = 1;
    }
}
