/*
 * Plays background music, sound effects and voice clips through three AudioSources found by the
 * object names Music, SE and Voice. Start applies the stored volume preferences, with music scaled
 * by 0.5 and effects by 0.7. MusicPlay fades the current track out over about one second, waits,
 * and then starts the chosen clip at the stored volume. SEPlay and VocalsPlay load clips from the
 * SE and Meow resource folders and play each one once.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;

public class _04_MusicControl : MonoBehaviour {
    [Header("主要使用的音樂")]
    public AudioClip Usually_Music;
    public AudioClip Battel_Music;
    public AudioClip Tightness_Music;
    public AudioClip Exercise_Music;
    public AudioSource[] voiceCoin = new AudioSource[3];
    /// <summary>
    /// Slot 0 holds the current background track; slots 1 and 2 hold the last loaded effect and
    /// voice clip.
    /// </summary>
    AudioClip[] Music = new AudioClip[3];

    void Start() {
        voiceCoin[0] = GameObject.Find("Music").GetComponent<AudioSource>();
        voiceCoin[1] = GameObject.Find("SE").GetComponent<AudioSource>();
        voiceCoin[2] = GameObject.Find("Voice").GetComponent<AudioSource>();
        voiceCoin[0].volume = PlayerPrefs.GetFloat("Music_Value") * 0.5f;
        voiceCoin[1].volume = PlayerPrefs.GetFloat("SE_Value") * 0.7f;
        voiceCoin[2].volume = PlayerPrefs.GetFloat("Voice_Value") * 1f;
    }

    public void MusicPlay(int x,float m_wait) {
        StartCoroutine(MusicMix(x, m_wait));
    }
    
    /// <summary>
    /// Ten steps of 0.1 seconds each lower the volume to 90%, 80% and so on, down to about 0 of
    /// Music_Value. A zero music setting skips both the fade and the pause. The new track starts
    /// about 1.4 + m_wait seconds after the call with the fade, and 0.4 + m_wait seconds without
    /// it.
    /// </summary>
    public IEnumerator MusicMix(int name, float m_wait) {
        float SlowDown = 1f;
        float Music_Value = PlayerPrefs.GetFloat("Music_Value") * 0.5f;
        if (PlayerPrefs.GetFloat("Music_Value") > 0) {
            for (int i = 0; i < 10; i++) {
                SlowDown -= 0.1f;
                yield return new WaitForSeconds(0.1f);
                voiceCoin[0].volume = Music_Value * SlowDown;
            }
            voiceCoin[0].Pause();
        }
        yield return new WaitForSeconds(0.4f + m_wait);
        voiceCoin[0].volume = Music_Value;
        // Only 0, 1 and 2 select a clip; any other value plays again whatever slot 0 last held.
        switch (name) {
            case 0:
                Music[0] = Usually_Music;
                break;
            case 1:
                Music[0] = Battel_Music;
                break;
            case 2:
                Music[0] = Tightness_Music;
                break;
        }
        voiceCoin[0].clip = Music[0];
        voiceCoin[0].Play();
    }

    public void SEPlay(string Clip_Name) {
        Music[1] = (AudioClip)Resources.Load("SE/" + Clip_Name);
        voiceCoin[1].PlayOneShot(Music[1]);
    }
    public void VocalsPlay(string Clip_Name) {
        Music[2] = (AudioClip)Resources.Load("Meow/" + Clip_Name);
        voiceCoin[2].PlayOneShot(Music[2]);
    }
}
