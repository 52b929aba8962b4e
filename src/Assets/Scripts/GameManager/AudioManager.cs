using System;
using UnityEngine;

/// <summary>
/// 声音管理: 背景音乐和音效(Resources下PVZ/Audio/),音量和静音跟随游戏设置
/// </summary>
public class AudioManager : IDisposable, ManagerInterface
{
    private GameObject audioRoot;
    private AudioSource musicSource;
    private AudioSource soundSource;

    public void Initialize()
    {
        if (audioRoot == null)
        {
            audioRoot = new GameObject("AudioManager");
            musicSource = audioRoot.AddComponent<AudioSource>();
            musicSource.loop = true;
            soundSource = audioRoot.AddComponent<AudioSource>();
        }
        ChangeVolume(GameManager.GetInstance().GameSettingManager.GetGameSoundVolume());
        ChangeSoundMute(GameManager.GetInstance().GameSettingManager.GetGameAudioMute());
    }

    public void Dispose()
    {
        if (musicSource != null)
        {
            musicSource.Stop();
        }
    }

    /// <summary>
    /// 播放一次音效
    /// </summary>
    public void AddSound(string soundName)
    {
        if (soundSource == null || soundSource.mute)
        {
            return;
        }
        AudioClip clip = Resources.Load(ResourceManager.ResourceAudioPathRoot + soundName) as AudioClip;
        if (clip != null)
        {
            soundSource.PlayOneShot(clip, soundSource.volume);
        }
    }

    /// <summary>
    /// 循环播放背景音乐
    /// </summary>
    public void CreateBackMusic(string musicName)
    {
        if (musicSource == null)
        {
            return;
        }
        musicSource.Stop();
        musicSource.clip = Resources.Load(ResourceManager.ResourceAudioPathRoot + musicName) as AudioClip;
        if (musicSource.clip != null)
        {
            musicSource.Play();
        }
    }

    public void ChangeVolume(float volume)
    {
        if (musicSource != null)
        {
            musicSource.volume = volume;
            soundSource.volume = volume;
        }
    }

    public void ChangeSoundMute(bool isMute)
    {
        if (musicSource != null)
        {
            musicSource.mute = isMute;
            soundSource.mute = isMute;
        }
    }
}
