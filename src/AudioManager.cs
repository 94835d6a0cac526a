/*
 * Keeps one persistent object that carries two AudioSources: one for a looping background track
 * and one for one-shot effects. Both load clips from Resources/Audio by the enum's name. The music
 * on/off flag lives in MediaTool, while the effect flag is held only here and starts on.
 */
using UnityEngine;

/// <summary>
/// 音频管理: 背景音乐和音效的音源在常驻物体上
/// </summary>
public class AudioManager
{
    AudioSource bgAudio;
    AudioSource effectAudio;
    bool soundBool = true;

    public AudioManager()
    {
        GameObject audioObj = new GameObject("AudioManager");
        Object.DontDestroyOnLoad(audioObj);
        bgAudio = audioObj.AddComponent<AudioSource>();
        effectAudio = audioObj.AddComponent<AudioSource>();
    }

    /// <summary>
    /// 播放背景音乐,音乐关闭时静音播放
    /// </summary>
    public void PlayBGAudio(MusicType musicType)
    {
        bgAudio.clip = Resources.Load<AudioClip>("Audio/" + musicType);
        bgAudio.loop = true;
        // Muting instead of skipping Play lets SetBGM unmute the track later without restarting
        // it.
        bgAudio.mute = !MediaTool.Instance.bgmBool;
        bgAudio.Play();
    }

    public void PlayAudioEffect(MusicType musicType)
    {
        if (soundBool)
        {
            effectAudio.PlayOneShot(Resources.Load<AudioClip>("Audio/" + musicType));
        }
    }

    public void SetSound(bool isOn)
    {
        soundBool = isOn;
    }

    public void SetBGM(bool isOn)
    {
        MediaTool.Instance.bgmBool = isOn;
        bgAudio.mute = !isOn;
    }
}
