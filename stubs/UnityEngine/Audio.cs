// Stand-in for UnityEngine.AudioClip and UnityEngine.AudioSource (Unity engine). There is no sound here: a clip is a
// name and a length (blank placeholder: 0.5 s); a source plays nothing.
namespace UnityEngine
{
    public class AudioClip : Object
    {
        public AudioClip() { }
        /// <summary>
        /// Unity has no public AudioClip constructor; clips come from assets or AudioClip.Create.
        /// </summary>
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

        public void Play() { }

        public void PlayOneShot(AudioClip oneShot) { }
    }
}
