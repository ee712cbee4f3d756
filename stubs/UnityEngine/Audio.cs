// Stand-in for Unity's audio: sources keep what they were told (clip, volume, mute, playing); no sound.
namespace UnityEngine
{
    public class AudioClip : Object { }

    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public float volume = 1f;
        public float pitch = 1f;
        public bool loop;
        public bool playOnAwake;
        public int priority;
        public bool mute;
        public bool isPlaying;
        public float time;
        public AudioClip lastOneShot;

        public void Play() { isPlaying = true; }
        public void Pause() { isPlaying = false; }
        public void Stop() { isPlaying = false; time = 0; }
        public void PlayOneShot(AudioClip c) { lastOneShot = c; }
    }
}
