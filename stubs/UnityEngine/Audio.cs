// Stand-in for UnityEngine.AudioClip and UnityEngine.AudioSource (Unity engine). There is no sound here: a clip is a
// name and a length (blank placeholder: 0.5 s); a source plays for the clip's length in unscaled time and remembers
// the last clip it played (HOST: LastPlayed).
namespace UnityEngine
{
    public class AudioClip : Object
    {
        public AudioClip() { }
        public AudioClip(string name, float length = 0.5f)
        {
            this.name = name;
            this.length = length;
        }

        public float length { get; } = 0.5f;
    }

    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public bool mute;
        public bool loop;
        public float volume = 1f;
        bool playing;
        double endTime;

        public string LastPlayed { get; private set; }

        public bool isPlaying => playing && (loop || Time.unscaledD < endTime);

        public void Play()
        {
            if (clip is null) return;
            playing = true;
            endTime = Time.unscaledD + clip.length;
            LastPlayed = clip.name;
        }

        public void Stop() => playing = false;

        public void PlayOneShot(AudioClip oneShot)
        {
            if (!(oneShot is null)) LastPlayed = oneShot.name;
        }
    }
}
