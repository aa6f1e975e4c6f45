/*
 * Runs the pause overlay. Active is guarded by isPause; it shows the panel, plays the open
 * animation, syncs the sound icon, freezes time and shows an interstitial. Hide and the Exit
 * button both restore time at once, start the close animation, and after 0.5 s clear isPause and
 * call the base Hide; Exit first invokes its callback. The Resume and Replay buttons only play a
 * click and invoke their static callbacks, leaving any closing to outside code.
 */
using DG.Tweening;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using XFramework;

public class PauseUI : BaseUI
{
    public static LineUpManager.FunWithNoPara goOnBtnOnclick;
    public static LineUpManager.FunWithNoPara rePlayBtnOnclick;
    public static LineUpManager.FunWithNoPara exitBtnOnclick;
    public static LineUpManager.FunWithNoPara soundBtnOnclick;

    private Button goOnBtn;
    private Button rePlayBtn;
    private Button exitBtn;
    private Button soundBtn;
    private Animator animator;
    /// <summary>
    /// isPause is true from Active until the close coroutine ends, and the guard in Active reads
    /// it.
    /// </summary>
    public bool isPause;

    public override void Awake()
    {
        if (isAwaked)
        {
            return;
        }
        base.Awake();
        goOnBtn = transform.Find("btnResume").Find("btnResource").GetComponent<Button>();
        goOnBtn.onClick.AddListener(GoOnBtnOnclick);
        rePlayBtn = transform.Find("btnReply").Find("btnResource").GetComponent<Button>();
        rePlayBtn.onClick.AddListener(RePlayBtnOnclick);
        exitBtn = transform.Find("btnMenu").Find("btnResource").GetComponent<Button>();
        exitBtn.onClick.AddListener(ExitBtnOnclick);
        soundBtn = transform.Find("btnSound").Find("btnResource").GetComponent<Button>();
        soundBtn.onClick.AddListener(SoundBtnOnclick);
        animator = transform.GetComponent<Animator>();
    }

    public void init()
    {
        // init picks the icon from the current effect setting, so the button matches a change made
        // elsewhere, such as on the game-over panel.
        if (XFramework.XMonoSingleton<SpeakerMgr>.Instance.IsEffectOpen)
        {
            soundBtn.GetComponent<Image>().overrideSprite = transform.GetComponent<AnimationEventReceive>().soundOnSprite;
        }
        else
        {
            soundBtn.GetComponent<Image>().overrideSprite = transform.GetComponent<AnimationEventReceive>().soundOffSprite;
        }
    }

    public override void Active()
    {
        // isPause is cleared only when OnHide or OnExit finishes, so calls made during the close animation
        // are ignored too.
        if (isPause)
        {
            return;
        }
        isPause = true;
        base.Active();
        animator.SetInteger("aimStatus", 0);
        init();
        // Setting timeScale to 0 stops scaled time for the whole game until Hide or Exit sets it
        // back to 1.
        Time.timeScale = 0;
        PluginMgr.Instance.ShowInterstitial("Pause");
    }

    public override void Hide()
    {
        // This must come before the coroutine. WaitForSeconds counts scaled time, so at timeScale
        // 0 OnHide would never resume and isPause would stay true.
        Time.timeScale = 1;
        animator.SetInteger("aimStatus", 1);
        TimeManager.Instance.StartCoroutine(OnHide());
    }

    private IEnumerator OnHide()
    {
        yield return new WaitForSeconds(0.5f);
        isPause = false;
        base.Hide();
    }

    private void GoOnBtnOnclick()
    {
        XFramework.XMonoSingleton<SpeakerMgr>.Instance.PlayEffectBtn();
        if (goOnBtnOnclick != null)
        {
            goOnBtnOnclick.Invoke();
        }
    }

    private void RePlayBtnOnclick()
    {
        XFramework.XMonoSingleton<SpeakerMgr>.Instance.PlayEffectBtn();
        if (rePlayBtnOnclick != null)
        {
            rePlayBtnOnclick.Invoke();
        }
    }

    private void ExitBtnOnclick()
    {
        // timeScale is restored before OnExit starts, for the same reason as in Hide: the 0.5 s
        // wait would otherwise never finish.
        Time.timeScale = 1;
        XFramework.XMonoSingleton<SpeakerMgr>.Instance.PlayEffectBtn();
        animator.SetInteger("aimStatus", 1);
        TimeManager.Instance.StartCoroutine(OnExit());
    }

    private IEnumerator OnExit()
    {
        yield return new WaitForSeconds(0.5f);
        if (exitBtnOnclick != null)
        {
            exitBtnOnclick.Invoke();
        }
        // isPause is cleared only after the exit callback has run, so Active stays blocked during
        // that callback.
        isPause = false;
        base.Hide();
    }

    private void SoundBtnOnclick()
    {
        // This is the same toggle as on the game-over panel: isOpen is the old state, and the
        // click plays only once sound is on.
        bool isOpen = XFramework.XMonoSingleton<SpeakerMgr>.Instance.IsEffectOpen;
        XFramework.XMonoSingleton<SpeakerMgr>.Instance.IsEffectOpen = !isOpen;
        if (!isOpen)
        {
            XFramework.XMonoSingleton<SpeakerMgr>.Instance.PlayEffectBtn();
            soundBtn.GetComponent<Image>().overrideSprite = transform.GetComponent<AnimationEventReceive>().soundOnSprite;
        }
        else
        {
            soundBtn.GetComponent<Image>().overrideSprite = transform.GetComponent<AnimationEventReceive>().soundOffSprite;
        }
        if (soundBtnOnclick != null)
        {
            soundBtnOnclick.Invoke();
        }
    }
}
