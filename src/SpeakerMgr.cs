/*
 * Plays sound effects through one AudioSource that Awake adds, so Awake must run before any Play
 * call. Each public Play method passes its clip to PlayEffect. PlayEffect checks the sound switch,
 * which RecordMgr stores in PlayerPrefs, on every call.
 */
using UnityEngine;
using XFramework;

/// <summary>
/// 音效管理: plays the sound effects while the sound switch, kept across runs, is on.
/// The clips are blank placeholders named after their sounds.
/// </summary>
public class SpeakerMgr : XMonoSingleton<SpeakerMgr>
{
    private AudioSource _audioSource;
    private AudioClip _btnClip;
    private AudioClip _cheerClip;
    private AudioClip _downClip;
    private AudioClip _detectionClip;
    private AudioClip _loseClip;

    protected SpeakerMgr() { }

    void Awake()
    {
        _audioSource = gameObject.AddComponent<AudioSource>();
        // Each clip is one mono sample at 44100 Hz, named after its sound.
        _btnClip = AudioClip.Create("btn", 1, 1, 44100, false);
        _cheerClip = AudioClip.Create("cheer", 1, 1, 44100, false);
        _downClip = AudioClip.Create("1010_down", 1, 1, 44100, false);
        _detectionClip = AudioClip.Create("1010_detection", 1, 1, 44100, false);
        _loseClip = AudioClip.Create("1010_lose", 1, 1, 44100, false);
    }

    public bool IsEffectOpen
    {
        // The default of 1 keeps sound on until it is turned off. The setter writes 1 or 0.
        get { return XSingleton<RecordMgr>.Instance.ReadIntConfig("isEffectOpen", 1) == 1; }
        set { XSingleton<RecordMgr>.Instance.WriteIntConfig("isEffectOpen", value ? 1 : 0); }
    }

    private void PlayEffect(AudioClip clip)
    {
        if (IsEffectOpen)
        {
            _audioSource.PlayOneShot(clip);
        }
    }

    public void PlayEffectBtn() { PlayEffect(_btnClip); }
    public void PlayEffectCheer() { PlayEffect(_cheerClip); }
    public void Play1010Down() { PlayEffect(_downClip); }
    public void Play1010Detection() { PlayEffect(_detectionClip); }
    public void Play1010Lose() { PlayEffect(_loseClip); }
}
