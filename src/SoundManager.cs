/*
 * Plays one-shot sound effects and a single background track, and applies a sound on/off switch,
 * an ad mute switch and app focus to them. Each effect gets its own child GameObject with an
 * AudioSource, which is destroyed when its clip ends. The children of this transform are therefore
 * the effects still playing, and the switch methods reach those effects by walking the children.
 * The background track uses one serialized AudioSource. The sound switch works through volume for
 * new sounds and the background track, but through mute for effects already playing; the ad switch
 * works through mute.
 */
using UnityEngine;
using UnityEngine.UI;

public class SoundManager : Singleton<SoundManager>
{
    [SerializeField]
    private AudioClip[] se;

    [SerializeField]
    private AudioClip[] bgm;

    [SerializeField]
    private AudioSource bgmAudio;
    [SerializeField]
    private AudioListener audioListener;

    /// <summary>
    /// Each member's value, starting with bbuk at 0 and counting up by one, is an index into se;
    /// MAX comes after the last clip.
    /// </summary>
    public enum SE
    {
        bbuk=0,
        bomb,
        button_click,
        button_over,
        card1,
        card2,
        card3,
        card4,
        card5,
        card6,
        chodan,
        chongtong,
        chungdan,
        count,
        ddadak,
        drop,
        enter,
        event1,
        eventOn,
        eventVic,
        Go_1,
        Go_2,
        Go_3,
        Go_4,
        Go_5,
        Go_6,
        Go_7,
        Go_8,
        Go_9,
        godori,
        hongdan,
        jackPot,
        kiss,
        kwang_3,
        kwang_4,
        kwang_5,
        mission,
        myturn,
        nagari,
        onepi,
        pan,
        shake,
        start,
        twopi,
        win,
        MAX
    }

    public enum BGM
    {
        MAX
    }
    /// <summary>
    /// Last volume given to PlayBGM, kept so SoundOn can restore it after SoundOff has set the BGM
    /// volume to 0.
    /// </summary>
    float fBGMVolume = 1.0f;

    bool bSoundOn = true;
    bool bMuteAds = false;
    private void Awake()
    {
        // Subscribed here and removed again in OnFree, so the handler is attached only while this
        // manager exists.
        Application.focusChanged += OnFocusChanged;
    }
    protected override void OnFree()
    {
        Application.focusChanged -= OnFocusChanged;
    }
    void Start()
    {

    }
    public void PlaySE(SE _eSE, float _fVolume = 1.0f)
    {
        GameObject objSE = new GameObject(_eSE.ToString());
        objSE.transform.SetParent(transform);
        AudioSource playAudio = objSE.AddComponent<AudioSource>();
        playAudio.clip = se[(int)_eSE];
        playAudio.loop = false;

        if (bSoundOn == true)
            playAudio.volume = _fVolume;
        else
            playAudio.volume = 0;

        playAudio.mute = bMuteAds;

        playAudio.Play();
        // Destroys the child once the clip's length in seconds has passed; for example, a 1.5 s
        // clip is removed 1.5 s after Play, and until then the switch methods can reach it.
        Destroy(objSE, playAudio.clip.length);
    }

    public void PlayStereoSE(SE _eSE,float _fStereoPan = 0.0f, float _fVolume = 1.0f)
    {
        GameObject objSE = new GameObject(_eSE.ToString());
        objSE.transform.SetParent(transform);
        AudioSource playAudio = objSE.AddComponent<AudioSource>();
        // Unity's pan range runs from -1 (left) to 1 (right); the default 0 leaves the sound
        // centred.
        playAudio.panStereo = _fStereoPan;
        playAudio.clip = se[(int)_eSE];
        playAudio.loop = false;
        if (bSoundOn == true)
            playAudio.volume = _fVolume;
        else
            playAudio.volume = 0;

        playAudio.mute = bMuteAds;

        playAudio.Play();
        Destroy(objSE, playAudio.clip.length);
    }

    public void PlayBGM(BGM _eBGM,float _fVolume = 1.0f,bool _bLoop = true)
    {
        if (bgmAudio == null)
            return;

        //같은 bgm일경우에는 return 시킨다.
        if (bgmAudio.clip == bgm[(int)_eBGM])
            return;

        fBGMVolume = _fVolume;
        bgmAudio.clip = bgm[(int)_eBGM];
        bgmAudio.loop = _bLoop;
        // Sound off sets the volume to 0 rather than stopping playback, so the track keeps its
        // position and SoundOn only has to restore fBGMVolume.
        if (bSoundOn == true)
            bgmAudio.volume = fBGMVolume;
        else
            bgmAudio.volume = 0;

        bgmAudio.Play();
    }
    public void PauseBGM(bool _bPause)
    {
        if (bgmAudio == null)
            return;

        if (_bPause == true)
            bgmAudio.Pause();
        else
            bgmAudio.UnPause();
    }
    public void StopBgm()
    {
        if (bgmAudio == null)
            return;

        bgmAudio.Stop();
        // Cleared so that the same bgm can be started again.
        bgmAudio.clip = null;
    }

    public void AdsMuteSound(bool _bMute)
    {
        bMuteAds = _bMute;
        if(bgmAudio != null)
            bgmAudio.mute = _bMute;

        // Playing effects stay muted if either the ad mute is on or sound is off. The BGM is muted
        // only by the ad flag, because sound off already zeroes its volume.
        for (int i = 0; i < transform.childCount; i++)
        {
            AudioSource tempSource = transform.GetChild(i).GetComponent<AudioSource>();
            if (tempSource != null)
                tempSource.mute = _bMute || !bSoundOn;
        }
    }

    public void SoundOn()
    {
        bSoundOn = true;
        if (bgmAudio != null)
            bgmAudio.volume = fBGMVolume;
        
        // Unmutes playing effects unless the ad mute is on; SoundOff never changed their volumes.
        for (int i = 0; i < transform.childCount; i++)
        {
            transform.GetChild(i).GetComponent<AudioSource>().mute = bMuteAds;
        }
    }

    public void SoundOff()
    {
        bSoundOn = false;
        if (bgmAudio != null)
            bgmAudio.volume = 0.0f;

        // Playing effects are muted rather than zeroed, so SoundOn can bring them back at their
        // own volumes.
        for (int i = 0; i < transform.childCount; i++)
        {
            transform.GetChild(i).GetComponent<AudioSource>().mute = true;
        }
    }

    public bool IsSoundOn()
    {
        return bSoundOn;
    }

    private void OnFocusChanged(bool focus)
    {
        // Disables the listener while the app lacks focus, silencing all audio without touching
        // any source's volume or mute state.
        audioListener.enabled = focus;
    }
}
