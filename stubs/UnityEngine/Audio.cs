// Stand-in for Unity's audio: AudioClip (its length read from a WAV header), AudioSource (playing
// for the clip's length on the engine's clock, or until stopped when looping), AudioListener and
// the UnityEngine.Audio mixer types. No sound is made.
using System;

namespace UnityEngine
{
    public class AudioClip : Object
    {
        public float length { get; private set; }
        public bool loaded { get; private set; }

        internal static AudioClip FromWav(string name, byte[] wav)
        {
            // The byte rate sits at offset 28 of the RIFF header; the data chunk's size follows "data".
            int byteRate = BitConverter.ToInt32(wav, 28);
            int at = 12;
            while (at + 8 <= wav.Length && System.Text.Encoding.ASCII.GetString(wav, at, 4) != "data")
                at += 8 + BitConverter.ToInt32(wav, at + 4);
            int dataSize = at + 8 <= wav.Length ? BitConverter.ToInt32(wav, at + 4) : 0;
            return new AudioClip { name = name, length = byteRate > 0 ? (float)dataSize / byteRate : 0f, loaded = true };
        }

        public bool UnloadAudioData() { loaded = false; return true; }
    }

    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public bool loop;
        public float volume = 1f;
        public Audio.AudioMixerGroup outputAudioMixerGroup;
        bool playing, paused;
        float start, elapsed;

        public bool isPlaying
        {
            get { return playing && clip != null && (loop || Time.time - start < clip.length); }
        }

        public void Play() { playing = true; paused = false; start = Time.time; }
        public void Pause()
        {
            if (!isPlaying) return;
            elapsed = Time.time - start;
            playing = false;
            paused = true;
        }
        public void UnPause()
        {
            if (!paused) return;
            start = Time.time - elapsed;
            playing = true;
            paused = false;
        }
        public void Stop() { playing = false; paused = false; }
    }

    public class AudioListener : Behaviour { }
}

namespace UnityEngine.Audio
{
    public class AudioMixer : Object
    {
        public AudioMixerGroup[] FindMatchingGroups(string subPath) { return new AudioMixerGroup[0]; }
        public bool SetFloat(string name, float value) { return false; }
    }

    public class AudioMixerGroup : Object { }
}
