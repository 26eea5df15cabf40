using UnityEngine;

/// <summary>
/// Plays the battle and menu sound effects. PlaySnd uses one main source (one sound at a time,
/// optionally looped); PlaySndOne fires overlapping one-shots at a given pitch, except the reel
/// wind, which has its own source so StopSnd_ReelWind can cut it.
/// </summary>
public class SoundManager : MonoBehaviour
{
    public enum eSoundIndex
    {
        RodCast,
        LureShot,
        LureFall,
        Bite,
        ReelWind,
        ReelRelease,
        FishGuard,
        BlockCrazy,
        Reward,
        BoxBounce,
    }

    /// <summary>
    /// Indexed by eSoundIndex; assigned in the scene.
    /// </summary>
    public AudioClip[] soundClips = new AudioClip[System.Enum.GetValues(typeof(eSoundIndex)).Length];

    AudioSource sndSource;
    AudioSource oneShotSource;
    AudioSource reelWindSource;

    static SoundManager inst = null;
    public static SoundManager Instance()
    {
        if (inst == null)
        {
            inst = FindObjectOfType(typeof(SoundManager)) as SoundManager;
        }
        return inst;
    }

    void Awake()
    {
        sndSource = gameObject.AddComponent<AudioSource>();
        oneShotSource = gameObject.AddComponent<AudioSource>();
        reelWindSource = gameObject.AddComponent<AudioSource>();
        sndSource.playOnAwake = false;
        oneShotSource.playOnAwake = false;
        reelWindSource.playOnAwake = false;
        reelWindSource.clip = soundClips[(int)eSoundIndex.ReelWind];

        if (SettingData.Instance() != null)
        {
            SetVolume(SettingData.Instance().soundVolume);
        }
    }

    void OnDestroy()
    {
        inst = null;
    }

    /// <summary>
    /// Replaces whatever the main source is playing.
    /// </summary>
    public void PlaySnd(eSoundIndex index, bool loop = false)
    {
        sndSource.Stop();
        sndSource.clip = soundClips[(int)index];
        sndSource.loop = loop;
        sndSource.Play();
    }

    /// <summary>
    /// The reel wind restarts only once it has finished, so winding every frame does not stack
    /// copies of it; other sounds overlap freely.
    /// </summary>
    public void PlaySndOne(eSoundIndex index, float pitch)
    {
        if (index == eSoundIndex.ReelWind)
        {
            if (!reelWindSource.isPlaying)
            {
                reelWindSource.pitch = pitch;
                reelWindSource.Play();
            }
            return;
        }

        oneShotSource.pitch = pitch;
        oneShotSource.PlayOneShot(soundClips[(int)index]);
    }

    public void StopSnd()
    {
        sndSource.Stop();
        sndSource.loop = false;
    }

    public void StopSnd_ReelWind()
    {
        reelWindSource.Stop();
    }

    public void SetVolume(float volume)
    {
        sndSource.volume = volume;
        oneShotSource.volume = volume;
        reelWindSource.volume = volume;
    }

    /// <summary>
    /// True while the main source plays (PlaySnd); one-shots do not count.
    /// </summary>
    public bool IsPlaySnd()
    {
        return sndSource.isPlaying;
    }
}
