/*
 * Plays music and sound effects through two AudioSources whose volumes are integer levels from 0
 * to MaxVolumeLevel, each step worth 0.2. Awake loads the levels from PlayerPrefs, but they reach
 * the sources only when a setter runs or something plays. Saving is a separate, explicit call.
 */
using UnityEngine;

public class YSSoundManager : MonoBehaviour
{

    #region Singleton
    public static YSSoundManager Instance;
    #endregion

    #region Editor Variables

    public AudioSource m_bgmAudioSource;

    public AudioSource m_fxAudioSource;


    #endregion

    #region Game Variables
    /// <summary>
    /// The level times 0.2 gives the AudioSource volume: 5 gives 1.0 and 3 gives 0.6. The setters
    /// do not clamp the level.
    /// </summary>
    public const int MaxVolumeLevel = 5;

    private int m_bgmVolumeLevel = MaxVolumeLevel;

    public int BGMVolumeLevel
    {
        get
        {
            return m_bgmVolumeLevel;
        }
        set
        {
            m_bgmVolumeLevel = value;

            ApplyBGMVolume();
        }
    }

    private int m_fxVolumeLevel = MaxVolumeLevel;

    public int FXVolumeLevel
    {
        get
        {
            return m_fxVolumeLevel;
        }
        set
        {
            m_fxVolumeLevel = value;

            ApplyFXVolume();
        }
    }

    #endregion

    void Awake()
    {
        Instance = this;

        LoadVolumeLevels();
    }

    public void PauseBGM()
    {
        if (m_bgmAudioSource != null)
        {
            m_bgmAudioSource.Pause();
        }
    }

    public void ResumeBGM()
    {
        if (m_bgmAudioSource != null)
        {
            m_bgmAudioSource.UnPause();
        }
    }

    public void PlayFx(AudioClip audioClip)
    {
        ApplyFXVolume();

        if (audioClip != null)
        {
            // PlayOneShot's scale multiplies the source volume already set, so level 3 plays at
            // 0.6 × 0.6 = 0.36.
            m_fxAudioSource.PlayOneShot(audioClip, m_fxVolumeLevel * 0.2f);
        }
    }

    public void PlayBGM(AudioClip audioClip)
    {
        ApplyBGMVolume();

        if (m_bgmAudioSource != null)
        {
            m_bgmAudioSource.clip = audioClip;
            m_bgmAudioSource.Play();
        }
    }

    public void StopFx()
    {
        m_fxAudioSource.Stop();
    }

    private void ApplyBGMVolume()
    {
        m_bgmAudioSource.volume = m_bgmVolumeLevel * 0.2f;
    }

    private void ApplyFXVolume()
    {
        m_fxAudioSource.volume = m_fxVolumeLevel * 0.2f;
    }

    /// <summary>
    /// The setters do not persist anything; call this to keep levels across sessions.
    /// </summary>
    public void SaveVolumeLevels()
    {
        PlayerPrefs.SetInt("bgm_volume_level", m_bgmVolumeLevel);
        PlayerPrefs.SetInt("fx_volume_level", m_fxVolumeLevel);
    }

    public void LoadVolumeLevels()
    {
        // Missing keys fall back to full volume. The fields are assigned directly, so the sources
        // keep their old volume until the next play or setter call.
        m_fxVolumeLevel = PlayerPrefs.HasKey("fx_volume_level") ? PlayerPrefs.GetInt("fx_volume_level") : MaxVolumeLevel;
        m_bgmVolumeLevel = PlayerPrefs.HasKey("bgm_volume_level") ? PlayerPrefs.GetInt("bgm_volume_level") : MaxVolumeLevel;
    }
}
