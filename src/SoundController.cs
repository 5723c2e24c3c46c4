/*
 * Plays looping music and one-shot effects through one AudioSource on the same object. Each public
 * method hands its clip to one of two helpers, which first check the player's music or sound
 * setting. Music replaces the source's clip, so one track plays at a time, while effects play over
 * it.
 */
using UnityEngine;

/// <summary>
/// Music and sound effects through the AudioSource beside it on the persistent GameController object.
/// </summary>
public class SoundController : MonoBehaviour
{
    public AudioClip mainMenuMusic;
    public AudioClip ingameMusic;
    public AudioClip buttonClickSound;
    public AudioClip cashCollectSound;
    public AudioClip voiceSound;
    public AudioClip punchSound;
    public AudioClip kickSound;
    public AudioClip jumpCrackSound;
    public AudioClip crackEffectSound;

    public void PlayMainMenuMusic()
    {
        PlayMusic(mainMenuMusic);
    }

    public void PlayIngameMusic()
    {
        PlayMusic(ingameMusic);
    }

    public void StopMusic()
    {
        // Stops the source whatever the music setting is.
        GetComponent<AudioSource>().Stop();
    }

    public void ButtonClick()
    {
        PlaySound(buttonClickSound);
    }

    public void CashCollectSound()
    {
        PlaySound(cashCollectSound);
    }

    public void VoiceSound()
    {
        PlaySound(voiceSound);
    }

    public void PlayPunchSound()
    {
        PlaySound(punchSound);
    }

    public void PlayKickSound()
    {
        PlaySound(kickSound);
    }

    public void PlayJumpCrackSound()
    {
        PlaySound(jumpCrackSound);
    }

    public void PlayCrakEffectSound()
    {
        PlaySound(crackEffectSound);
    }

    void PlayMusic(AudioClip music)
    {
        // With music turned off, the call returns before touching the source, so a track already
        // playing keeps playing.
        if (!Constants.isMusicOn())
        {
            return;
        }
        AudioSource source = GetComponent<AudioSource>();
        source.clip = music;
        source.loop = true;
        source.Play();
    }

    void PlaySound(AudioClip sound)
    {
        // An unassigned clip is skipped, as is every effect while sound is off.
        if (Constants.isSoundOn() && sound)
        {
            GetComponent<AudioSource>().PlayOneShot(sound);
        }
    }
}
