using UnityEngine;

/// <summary>
/// Plays the clip named after the sound from Resources/Sounds.
/// </summary>
public static class AudioController
{
    public static void PlaySound(eSoundClip soundClip)
    {
        AudioSource.PlayClipAtPoint(Resources.Load<AudioClip>("Sounds/" + soundClip.ToString()), Vector3.zero);
    }
}
