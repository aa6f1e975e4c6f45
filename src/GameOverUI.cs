/*
 * Drives the game-over panel. Awake looks up the score texts and buttons under the "ui" child and
 * wires each button to a private handler. Refresh writes the current and best scores; when the
 * current score reaches the best, it uploads to the leaderboard and swaps the best-score labels
 * for the record marker. Active keeps the panel hidden for half a second before calling the base
 * Active. The Play and Back buttons fire the "Replay" trigger and wait the same half second before
 * invoking their static callbacks. Every static callback is null-checked before it is invoked.
 */
using DG.Tweening;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using XFramework;

public class GameOverUI : BaseUI
{
    /// <summary>
    /// Static hooks are shared by every GameOverUI instance; outside code assigns them, and each is
    /// invoked only when non-null.
    /// </summary>
    public static LineUpManager.FunWithNoPara playBtnOnclick;
    public static LineUpManager.FunWithNoPara soundBtnOnclick;
    public static LineUpManager.FunWithNoPara rankBtnOnclick;
    public static LineUpManager.FunWithNoPara rateBtnOnclick;
    public static LineUpManager.FunWithNoPara backBtnOnclick;
    public static LineUpManager.FunWithNoPara onActive;

    private Animator animator;
    private Text txBest;
    private Text txScore;
    private Transform txBestTitle;
    private Transform txRecord;
    private Button btnPlay;
    private Button btnSound;
    private Button btnRank;
    private Button btnRate;
    private Button btnBack;

    public override void Awake()
    {
        base.Awake();
        animator = transform.GetComponent<Animator>();
        // Each chained Find needs the exact child path; if a name is missing, Find returns null
        // and the next call throws a NullReferenceException in Awake.
        txBest = transform.Find("ui").Find("txBest").GetComponent<Text>();
        txScore = transform.Find("ui").Find("txScore").GetComponent<Text>();
        // Play, Sound, Rank and Rate take their Button from a nested "btnResource" child, while
        // Back (below) takes it directly from "btnBack".
        btnPlay = transform.Find("ui").Find("btnPlay").Find("btnResource").GetComponent<Button>();
        btnPlay.onClick.AddListener(PlayBtnOnclick);
        btnSound = transform.Find("ui").Find("btnSound").Find("btnResource").GetComponent<Button>();
        btnSound.onClick.AddListener(SoundBtnOnclick);
        btnRank = transform.Find("ui").Find("btnRank").Find("btnResource").GetComponent<Button>();
        btnRank.onClick.AddListener(RankBtnOnclick);
        btnRate = transform.Find("ui").Find("btnRate").Find("btnResource").GetComponent<Button>();
        btnRate.onClick.AddListener(RateBtnOnclick);
        btnBack = transform.Find("ui").Find("btnBack").GetComponent<Button>();
        btnBack.onClick.AddListener(BackBtnOnclick);
        txBestTitle = transform.Find("ui").Find("txBestTitle");
        txRecord = transform.Find("ui").Find("txRecord");
    }

    /// <summary>
    /// 刷新界面
    /// </summary>
    public void Refresh(int currentScore, int totalScore)
    {
        txScore.text = currentScore.ToString();
        txBest.text = totalScore.ToString();
        // A tie counts as a record because the test is >=. For example, 120 against 120 uploads
        // the score and shows txRecord, while 119 against 120 shows the best score instead.
        if (currentScore >= totalScore)
        {
            PluginMgr.Instance.UploadScore(PluginCode.MS_LEADERBOARD_LINEUP, currentScore);
            txBestTitle.gameObject.SetActive(false);
            txBest.gameObject.SetActive(false);
            txRecord.gameObject.SetActive(true);
        }
        else
        {
            txBestTitle.gameObject.SetActive(true);
            txBest.gameObject.SetActive(true);
            txRecord.gameObject.SetActive(false);
        }
    }

    public override void Active()
    {
        // The object is deactivated first, so the panel stays hidden until OnActive runs the base
        // Active. The coroutine runs on TimeManager because Unity cannot start a coroutine on an
        // inactive GameObject.
        gameObject.SetActive(false);
        if (onActive != null)
        {
            onActive.Invoke();
        }
        TimeManager.Instance.StartCoroutine(OnActive());
        PluginMgr.Instance.ShowInterstitial("Over");
        
    }

    private IEnumerator OnActive()
    {
        // WaitForSeconds counts scaled time, so this delay only ends while Time.timeScale is above
        // zero.
        yield return new WaitForSeconds(0.5f);
        base.Active();
    }

    private void PlayBtnOnclick()
    {
        XMonoSingleton<SpeakerMgr>.Instance.PlayEffectBtn();
        animator.SetTrigger("Replay");
        // The 0.5 s wait in OnPlay lets the "Replay" animation play before the callback runs; this
        // panel does not hide itself on Play.
        TimeManager.Instance.StartCoroutine(OnPlay());
    }

    private IEnumerator OnPlay()
    {
        yield return new WaitForSeconds(0.5f);
        if (playBtnOnclick != null)
        {
            playBtnOnclick.Invoke();
        }
    }

    private void SoundBtnOnclick()
    {
        // isOpen keeps the state from before the toggle, so the !isOpen branch means sound was
        // just switched on. Only then does the click play, after enabling, so it can be heard.
        bool isOpen = XFramework.XMonoSingleton<SpeakerMgr>.Instance.IsEffectOpen;
        XFramework.XMonoSingleton<SpeakerMgr>.Instance.IsEffectOpen = !isOpen;
        if (!isOpen)
        {
            XFramework.XMonoSingleton<SpeakerMgr>.Instance.PlayEffectBtn();
            // The on and off icons come from the AnimationEventReceive component on this panel's
            // own GameObject.
            btnSound.GetComponent<Image>().overrideSprite = transform.GetComponent<AnimationEventReceive>().soundOnSprite;
        }
        else
        {
            btnSound.GetComponent<Image>().overrideSprite = transform.GetComponent<AnimationEventReceive>().soundOffSprite;
        }
        if (soundBtnOnclick != null)
        {
            soundBtnOnclick.Invoke();
        }
    }

    private void RankBtnOnclick()
    {
        XFramework.XMonoSingleton<SpeakerMgr>.Instance.PlayEffectBtn();
        if (rankBtnOnclick != null)
        {
            rankBtnOnclick.Invoke();
        }
        // The rank callback runs before the plugin request to show the leaderboard.
        PluginMgr.Instance.InvokeMeta(PluginCode.MP_SHOWRANK, string.Empty);
    }

    private void RateBtnOnclick()
    {
        XFramework.XMonoSingleton<SpeakerMgr>.Instance.PlayEffectBtn();
        if (rateBtnOnclick != null)
        {
            rateBtnOnclick.Invoke();
        }
        PluginMgr.Instance.InvokeMeta(PluginCode.MP_SHOWRATE, string.Empty);
    }

    private void BackBtnOnclick()
    {
        XFramework.XMonoSingleton<SpeakerMgr>.Instance.PlayEffectBtn();
        animator.SetTrigger("Replay");
        TimeManager.Instance.StartCoroutine(OnBack());
    }

    private IEnumerator OnBack()
    {
        yield return new WaitForSeconds(0.5f);
        if (backBtnOnclick != null)
        {
            backBtnOnclick.Invoke();
        }
        // Back hides the panel only after its callback has run and the 0.5 s animation delay has
        // passed.
        base.Hide();
    }


}
