// Stand-in for Unity's engine (UnityEngine), not rebuilt: animation, audio, rendering and the
// camera keep their values; nothing is drawn or heard.
using System.Collections.Generic;

namespace UnityEngine
{
    public class Animator : Behaviour
    {
        private readonly Dictionary<string, float> parameters = new Dictionary<string, float>();
        private string state;

        public void SetBool(string name, bool value) => parameters[name] = value ? 1 : 0;

        public bool GetBool(string name) => GetFloat(name) != 0;

        public void SetFloat(string name, float value) => parameters[name] = value;

        public float GetFloat(string name) => parameters.GetValueOrDefault(name);

        /// <summary>
        /// The state changes only through Play here; Unity's Animator also moves between states by
        /// its transitions.
        /// </summary>
        public void Play(string stateName) => state = stateName;

        public AnimatorStateInfo GetCurrentAnimatorStateInfo(int layerIndex) => new AnimatorStateInfo(state);
    }

    public struct AnimatorStateInfo
    {
        private readonly string state;

        internal AnimatorStateInfo(string state) => this.state = state;

        public bool IsName(string name) => state == name;
    }

    public class AudioClip : Object
    {
        public float length { get; private set; }

        public static AudioClip Create(string name, int lengthSamples, int channels, int frequency, bool stream) =>
            new AudioClip { name = name, length = (float)lengthSamples / frequency };
    }

    /// <summary>Plays its clip from the start; stops once it has played the clip's length.</summary>
    public class AudioSource : Behaviour
    {
        private bool playing;

        public AudioClip clip;

        internal float time;

        public bool isPlaying => playing && clip != null && time < clip.length;

        public void Play()
        {
            time = 0;
            playing = true;
        }

        public void Pause() => playing = false;
    }

    public class ParticleSystem : Component
    {
        public bool isPlaying { get; private set; } = true;

        public void Stop() => isPlaying = false;
    }

    public class Sprite : Object { }

    public class SpriteRenderer : Component
    {
        public Sprite sprite;
    }

    public class TextMesh : Component
    {
        public string text;
    }

    public class Camera : Behaviour
    {
        public float orthographicSize = 5;
    }
}

namespace UnityEngine.Audio
{
    public class AudioMixer : Object
    {
        private readonly Dictionary<string, float> values = new Dictionary<string, float>();

        /// <summary>
        /// Any name is stored and gives true here; Unity's mixer gives false for a name that is not
        /// an exposed parameter.
        /// </summary>
        public bool SetFloat(string name, float value)
        {
            values[name] = value;
            return true;
        }

        public bool GetFloat(string name, out float value) => values.TryGetValue(name, out value);
    }
}
