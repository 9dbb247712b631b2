using UnityEngine;

/// <summary>
/// Plays the effects under Resources/Sounds, each on an AudioSource of its own.
/// </summary>
public class SoundLoaderManager : MonoBehaviour
{
    public void AddFxSound(SoundNames sound, bool loop)
    {
        AudioSource source = gameObject.AddComponent<AudioSource>();
        source.clip = Resources.Load("Sounds/" + sound) as AudioClip;
        source.loop = loop;
        source.Play();
    }
}
