/*
 * Plays game audio through one persistent shared instance: short effects go to throwaway objects
 * parented to the main camera, while two reusable AudioSources act as numbered channels for music
 * or longer clips. Clips are found by name in the clips array, and every play path reads the
 * per-channel mute flags, so muting zeroes both the current source and later plays on that
 * channel. Any channel number other than 1 selects channel 2.
 */
using UnityEngine;

[RequireComponent(typeof(AudioSource))]
public class AudioManager : MonoBehaviour
{
    public static AudioManager SharedInstance;
    public AudioClip[] clips;
    public bool mutedChannel1;
    public bool mutedChannel2;
    public AudioSource loopSource1;
    public AudioSource loopSource2;

    void OnEnable()
    {
        // The first instance to enable becomes the shared one and is kept across scene loads; a
        // later copy destroys its own object so calls reach a single manager.
        if (SharedInstance == null)
        {
            SharedInstance = this;
            DontDestroyOnLoad(gameObject);//El singleton persiste durante toda la aplicación a pesar de los cambios de escena
        }
        else if (!SharedInstance.Equals(this))
        {
            Destroy(gameObject);
        }

        // The default is written only when the key is absent, so a stored choice survives
        // restarts.
        if (!PlayerPrefs.HasKey("AudioState"))
        {
            PlayerPrefs.SetString("AudioState", "ALL SOUNDS");
        }
    }

    /*********************************************************BUENO********************************************************************/
    public void PlayOneShotClip(string clipName, float volume = 1)
    {
        // An unknown name returns null, which Unity treats as false, so nothing plays; the lookup
        // runs again on the next line.
        if (GetClipByName(clipName))
        {
            // Effects use the channel 2 mute flag, and parenting the temporary object to the
            // camera makes the sound move with it.
            var source = PlayClipAt(GetClipByName(clipName), Camera.main.transform.position, mutedChannel2 ? 0 : volume);
            source.transform.parent = Camera.main.transform;
        }
    }

    private AudioSource PlayClipAt(AudioClip clip, Vector3 pos, float volume)
    {
        GameObject tempAudio = new GameObject("TempAudio");
        tempAudio.transform.position = pos;
        var aSource = tempAudio.AddComponent<AudioSource>();
        aSource.clip = clip;
        aSource.volume = volume;
        aSource.Play();
        // The temporary object removes itself after the clip's length in seconds, so each one-shot
        // cleans up without being tracked.
        Destroy(tempAudio, clip.length);
        return aSource;
    }
    /******************************************************************************************************************************/

    /*********************************************************BUENO********************************************************************/
    public void PlayChanneledClip(string clipName, int channel = 2, float volume = 1)
    {
        //loopSource 1 o 2
        if (channel == 1)
        {
            // Stopping and clearing loop makes the clip play once from its start even if the
            // channel was looping.
            loopSource1.Stop();
            loopSource1.loop = false;
            SetClipAndVolume(loopSource1, clipName, mutedChannel1 ? 0 : volume);
            loopSource1.Play();   //PlayOneShot le saca el modo loop   
        }
        else
        {
            loopSource2.Stop();
            loopSource2.loop = false;
            SetClipAndVolume(loopSource2, clipName, mutedChannel2 ? 0 : volume);
            loopSource2.Play();   //PlayOneShot le saca el modo loop
        }
    }
    /******************************************************************************************************************************/

    /*********************************************************BUENO********************************************************************/
    public void FadeInChannel(int channel, float volume = 1.0f)
    {
        if (channel == 1)
        {
            // iTween moves the source's volume to the target over one second with pitch held at 1;
            // a muted channel fades to 0 instead.
            iTween.AudioTo(loopSource1.gameObject, mutedChannel1 ? 0 : volume, 1f, 1f);
        }
        else
        {
            iTween.AudioTo(loopSource2.gameObject, mutedChannel2 ? 0 : volume, 1f, 1f);
        }
    }

    public void FadeOutChannel(int channel)
    {
        if (channel == 1)
        {
            iTween.AudioTo(loopSource1.gameObject, 0f, 1f, 1f);
           
        }
        else
        {
            iTween.AudioTo(loopSource2.gameObject, 0f, 1f, 1f);
           
        }
    }
    /******************************************************************************************************************************/

    /*********************************************************BUENO********************************************************************/
    public void PlayDelayedClip(string clipName, float delay)
    {
      
        // Always uses channel 2 at full volume unless that channel is muted; the clip starts after
        // delay seconds.
        SetClipAndVolume(loopSource2, clipName, mutedChannel2? 0 : 1);
        loopSource2.PlayDelayed(delay);
    }
    /******************************************************************************************************************************/

    private AudioClip GetClipByName(string cName)
    {
        // Linear search by exact string comparison; with duplicate names the first entry wins, and
        // no match returns null.
        for (int i = 0; i < clips.Length; i++)
        {
            if (string.Compare(cName, clips[i].name) == 0)
            {
                return clips[i];
            }
        }
        return null;
    }

    private void SetClipAndVolume(AudioSource source, string clipName, float volume = 1)
    {
        // An empty name keeps the source's current clip, which lets the mute methods change only
        // the volume.
        if (clipName != string.Empty)
        {
            source.clip = GetClipByName(clipName);
        }
        source.volume = volume;
    }

    /*********************************************************BUENO********************************************************************/
    public void PlayLoopedClip(string clipName, int channel, float volume = 1, bool fade = false)
    {
        // With fade the source starts silent and FadeInChannel raises it to volume; e.g. volume
        // 0.5 with fade starts at 0 and reaches 0.5 after one second.
        if (channel == 1)
            SetClipAndVolume(loopSource1, clipName, mutedChannel1 || fade ? 0 : volume);
        else
            SetClipAndVolume(loopSource2, clipName, mutedChannel2 || fade ? 0 : volume);

        if (fade)
        {
            FadeInChannel(channel, volume);
        }
        // The overload sets loop and starts playback, so the fade tween and playback run together.
        PlayLoopedClip(channel);
    }

    public void PlayLoopedClip(int channel)
    {
        if (channel == 1)
        {
            loopSource1.loop = true;
            loopSource1.Play();
        }
        else
        {
            loopSource2.loop = true;
            loopSource2.Play();
        }
    }
    /******************************************************************************************************************************/

    /*********************************************************BUENO********************************************************************/
    public void PauseLoopedClip(int channel)
    {
        if (channel == 1)
        {
            loopSource1.Pause();
        }
        else
        {
            loopSource2.Pause();
        }
    }
    /******************************************************************************************************************************/

    /*********************************************************BUENO********************************************************************/
    public void MuteChannel(int channel)
    {
        if (channel == 1)
        {
            mutedChannel1 = true;
            // Sets the flag so later plays on this channel use volume 0, and silences whatever the
            // source holds now without changing its clip.
            SetClipAndVolume(loopSource1, string.Empty, 0);
        }
        else
        {
            mutedChannel2 = true;
            SetClipAndVolume(loopSource2, string.Empty, 0);
        }
    }

    public void UnMuteChannel(int channel, float volume = 1)
    {
        if (channel == 1)
        {
            mutedChannel1 = false;
            // Restores the given volume, default 1, rather than the one used before muting.
            SetClipAndVolume(loopSource1, string.Empty, volume);
        }
        else
        {
            mutedChannel2 = false;
            SetClipAndVolume(loopSource2, string.Empty, volume);
        }
    }
    /******************************************************************************************************************************/

    /*********************************************************BUENO********************************************************************/
    public void StopLoopedClip(int channel)
    {
        if (channel == 1)
        {
            loopSource1.Stop();
        }
        else
        {
            loopSource2.Stop();
           
        }
    }
    /******************************************************************************************************************************/
}
