// Stand-ins for UnityEngine's Animator, AnimatorStateInfo and AudioSource. They keep their state and
// animate or play nothing. The current state's normalizedTime is the game time since the last
// Play/CrossFade or since the animator was enabled, at one second per pass. An AudioSource plays
// from Play until Stop or Pause.
using System.Collections.Generic;

namespace UnityEngine
{
    public struct AnimatorStateInfo
    {
        internal AnimatorStateInfo(float normalizedTime) { this.normalizedTime = normalizedTime; }

        public float normalizedTime { get; }
    }

    public class Animator : Behaviour
    {
        string state;
        float stateStart;
        Dictionary<string, bool> parameters;   // bools and triggers by name

        public float speed { get; set; } = 1f;

        void OnEnable() { stateStart = Time.time; }

        Dictionary<string, bool> Parameters { get { return parameters ?? (parameters = new Dictionary<string, bool>()); } }

        public void SetBool(string name, bool value) { Parameters[name] = value; }
        public void SetTrigger(string name) { Parameters[name] = true; }
        public void ResetTrigger(string name) { Parameters[name] = false; }

        public void Play(string stateName)
        {
            state = stateName;
            stateStart = Time.time;
        }

        public void CrossFade(string stateName, float normalizedTransitionDuration) { Play(stateName); }

        public AnimatorStateInfo GetCurrentAnimatorStateInfo(int layerIndex)
        {
            return new AnimatorStateInfo(Time.time - stateStart);
        }
    }

    public class AudioSource : Behaviour
    {
        bool paused;

        public AudioClip clip { get; set; }
        public float volume { get; set; } = 1f;
        public bool loop { get; set; }
        public bool playOnAwake { get; set; } = true;
        public int priority { get; set; } = 128;
        public bool isPlaying { get; private set; }

        public void Play() { isPlaying = true; paused = false; }
        public void Stop() { isPlaying = false; paused = false; }

        public void Pause()
        {
            paused = isPlaying;
            isPlaying = false;
        }

        public void UnPause()
        {
            if (paused) isPlaying = true;
            paused = false;
        }

        /// A one-shot sound plays over the source without changing its clip; nothing is heard.
        public void PlayOneShot(AudioClip clip, float volumeScale) { }
    }
}
