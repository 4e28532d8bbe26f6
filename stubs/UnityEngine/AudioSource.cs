// Stand-in for the Unity engine, which cannot be had here: the speaker prints each sound it plays.
namespace UnityEngine
{
    public class AudioSource : Behaviour
    {
        public void PlayOneShot(AudioClip clip)
        {
            System.Console.WriteLine("[" + Time.time.ToString("0.00") + "s] sound " + clip.name);
        }
    }
}
