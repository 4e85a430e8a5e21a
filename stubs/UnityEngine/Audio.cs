// Stand-in for the Unity engine: a sound device that prints what plays and what stops, not Unity itself.
namespace UnityEngine
{
    public class AudioClip : Object
    {
    }

    public static class AudioListener
    {
        public static float volume = 1;
    }

    public class AudioSource : Component
    {
        public AudioClip clip;

        public void Play() => Engine.Out.WriteLine("play " + clip.name);
        public void Stop() => Engine.Out.WriteLine("stop " + clip.name);
        public void PlayOneShot(AudioClip clip, float volumeScale = 1) => Engine.Out.WriteLine("play " + clip.name);
    }
}
