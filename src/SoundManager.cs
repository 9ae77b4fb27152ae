/*
 * Plays effects picked by index from soundEffects and single clips through oneShotSource; Awake
 * publishes the instance in a static field.
 */
using UnityEngine;

public class SoundManager : MonoBehaviour
{
    public static SoundManager instance;

    public AudioSource[] soundEffects;
    public AudioSource oneShotSource;

    public AudioClip inAppSuccess;
    public AudioClip levelComplete;

    private void Awake()
    {
        instance = this;
    }

    public void playSoundEffect(int val)
    {
        // Play is skipped while the effect is already playing, so repeated calls don't restart it.
        if (!soundEffects[val].isPlaying)
            soundEffects[val].Play();
    }

    public void stopSoundEffect(int val)
    {
        soundEffects[val].Stop();
    }

    public void soundEffectPlay(AudioClip clip)
    {
        oneShotSource.clip = clip;
        oneShotSource.Play();
    }
}
