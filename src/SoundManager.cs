/*
 * Plays sound effects as one-shots on its own AudioSource and skips them while
 * DataManager.mbEffect is false. Background music plays on the separate bgmPlayer object, with the
 * clip chosen by DataManager.miBGMIndex.
 */
using UnityEngine;

[RequireComponent(typeof(AudioSource))]
public class SoundManager : MonoBehaviour
{
    const int SEQ_COUNT = 7;
    public AudioClip[] sndEffect;
    public AudioClip[] sndBgm;
    public GameObject bgmPlayer;

    public static SoundManager Instance = null;
    static bool mbCreated;

    int miSequence = 0;

    void Awake()
    {
        if (Instance == null)
        {
            Instance = this;
        }

        // The static flag decides survival, not Instance: the first object persists across scenes
        // and later copies are destroyed.
        if (mbCreated == false)
        {
            DontDestroyOnLoad(gameObject);
            mbCreated = true;
        }
        else
        {
            Destroy(this.gameObject);
        }

    }

    void MakeSound(AudioClip _clip)
    {
        GetComponent<AudioSource>().PlayOneShot(_clip);
    }

    public void PlayButton()
    {
        if (DataManager.mbEffect == false)
        {
            return;
        }

        MakeSound(sndEffect[0]);
    }

    public void PlayEffect(enumSound _idx)
    {
        if (DataManager.mbEffect == false)
        {
            return;
        }

        MakeSound(sndEffect[(int)_idx]);
    }

    public void PlaySequence()
    {
        if (DataManager.mbEffect == false)
        {
            return;
        }

        // Indices 0 through SEQ_COUNT play in turn. After index 7 plays the counter is 8, so the
        // next call wraps to 0.
        if (miSequence > SEQ_COUNT)
        {
            miSequence = 0;
        }

        MakeSound(sndEffect[miSequence]);
        ++miSequence;
    }

    public void PlayBGM()
    {
        // Music playback ignores mbEffect.
        if (bgmPlayer.GetComponent<AudioSource>().isPlaying)
        {
            bgmPlayer.GetComponent<AudioSource>().Stop();
        }

        bgmPlayer.GetComponent<AudioSource>().clip = sndBgm[DataManager.miBGMIndex];
        bgmPlayer.GetComponent<AudioSource>().Play();
    }
}
