// Stand-in for Unity's AudioSource and AudioClip: no audio device here. Play records the clip and
// isPlaying stays true for the clip's length.
namespace UnityEngine
{
    public class AudioClip : Object
    {
        public AudioClip(string name = "clip", float length = 2f) { this.name = name; this.length = length; }
        public float length { get; }
    }

    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public bool mute;
        float playedAt = float.NegativeInfinity, playLength;

        public bool isPlaying => Time.time < playedAt + playLength;
        public void Play()
        {
            if (clip == null) return;
            playedAt = Time.time;
            playLength = clip.length;
        }
    }
}
