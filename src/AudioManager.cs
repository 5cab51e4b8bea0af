using System.Collections;
using UnityEngine;

public class AudioManager : MonoBehaviour
{
    public AudioSource[] sounds;

    /// <summary>
    /// Plays the source whose clip has this name.
    /// </summary>
    public void Play(string name)
    {
        Find(name).Play();
    }

    public void FadeOut(string name, float seconds)
    {
        StartCoroutine(Fade(Find(name), seconds));
    }

    private AudioSource Find(string name)
    {
        return System.Array.Find(sounds, sound => sound.clip.name == name);
    }

    // coroutine

    IEnumerator Fade(AudioSource source, float seconds)
    {
        float startVolume = source.volume;
        // Lowers the volume frame by frame to 0 over the given seconds.
        for (float time = 0; time < seconds; time += Time.deltaTime)
        {
            source.volume = startVolume * (1 - time / seconds);
            yield return null;
        }
        source.volume = 0;
    }
}
