/*
 * Game-over screen shared by the Classic, Advanced, RBG and CatchCup modes, with behaviour chosen
 * by switching on ResMgr.gamemode. On entry it logs a fail event, requests an interstitial, and
 * reads the best score from RecordMgr and the current score from the mode's manager. When the two
 * scores match, it marks a record. It also sizes the score labels' colliders, uploads all four
 * best scores and syncs the sound button. InitSize stretches the four edge colliders to the
 * canvas, and the next screen, kept in _nextLayerControl, opens only when the close animation
 * finishes.
 */
using UnityEngine;
using UnityEngine.UI;
using XFramework;

public class OverLayer : XLayer
{
    //组件
    public BoxCollider2D _collisionUp;
    public BoxCollider2D _collisionDown;
    public BoxCollider2D _collisionLeft;
    public BoxCollider2D _collisionRight;
    //特效
    public GameObject _objPy;
    //下落小球
    public RectTransform _balls;

    //UI
    public Text _txScore;
    public Text _txBest;
    public Text _txBestTitle;
    public Text _txRecord;

    public Text _txGameMode;//当前模式
    public Image _btnPlay;
    public Image _btnSound;
    //精灵
    public Sprite _playSprite;
    public Sprite _continueSprite;
    public Sprite _soundOnSprite;
    public Sprite _soundOffSprite;

    public Ball _objBall;
    private string _uMengID;

    /// <summary>
    /// Defaults to the mode screen and keeps its last value between visits.
    /// </summary>
    private LayerType _nextLayerControl = LayerType.ModeLayer;

    public override void InitSize()
    {
        base.InitSize();

        Vector2 size = _collisionUp.size;
        size.x = XMonoSingleton<LayerMgr>.Instance.CanvasSize.x;
        _collisionUp.size = size;

        size = _collisionDown.size;
        // The bottom collider is 100 units wider than the canvas, for example 1180 for a canvas
        // 1080 wide.
        size.x = XMonoSingleton<LayerMgr>.Instance.CanvasSize.x + 100;
        _collisionDown.size = size;

        size = _collisionLeft.size;
        size.y = XMonoSingleton<LayerMgr>.Instance.CanvasSize.y;
        _collisionLeft.size = size;

        size = _collisionRight.size;
        size.y = XMonoSingleton<LayerMgr>.Instance.CanvasSize.y;
        _collisionRight.size = size;
    }

    /// <summary>
    /// 进入界面
    /// </summary>
    public override void EventEnterLayer()
    {
        // Game1010 has no case in these switches, so for it no event is logged, best and score
        // stay 0, and the mode label keeps its old text.
        switch (ResMgr.gamemode)
        {
            case GameMode.Classic:
                XMonoSingleton<PluginMgr>.Instance.UmengAnalyse("UMID_CLASSIC", "MSFailLevel");
                break;
            case GameMode.Advanced:
                XMonoSingleton<PluginMgr>.Instance.UmengAnalyse("UMID_ADVANCED", "MSFailLevel");
                break;
            case GameMode.RBGBall:
                XMonoSingleton<PluginMgr>.Instance.UmengAnalyse("UMID_OCCUPY", "MSFailLevel");
                break;
            case GameMode.CatchCup:
                XMonoSingleton<PluginMgr>.Instance.UmengAnalyse("UMID_CATCHCUP", "MSFailLevel");
                break;
        }

        XMonoSingleton<PluginMgr>.Instance.ShowInterstitial("Over");

        base.EventEnterLayer();
        int best = 0;
        switch (ResMgr.gamemode)
        {
            case GameMode.Classic:
                best = XSingleton<RecordMgr>.Instance.BestScore;
                _txGameMode.text = "CLASSIC";
                break;
            case GameMode.Advanced:
                best = XSingleton<RecordMgr>.Instance.BestScoreAdvanced;
                _txGameMode.text = "ADVANCED";
                break;
            case GameMode.RBGBall:
                best = XSingleton<RecordMgr>.Instance.BestScoreRBG;
                _txGameMode.text = "OCCUPY";
                break;
            case GameMode.CatchCup:
                best = XSingleton<RecordMgr>.Instance.BestScoreCatchCup;
                _txGameMode.text = "CATCHCUP";
                break;
        }
        int score = 0;
        switch (ResMgr.gamemode)
        {
            case GameMode.Classic:
                score = BallMgr.Instance._currentScore;
                break;
            case GameMode.Advanced:
                score = BallMgr.Instance._currentScore;
                break;
            case GameMode.RBGBall:
                score = RBGMgr.Instance._currentScore;
                break;
            case GameMode.CatchCup:
                score = ManagerCatchCup.Instance._currentScore;
                break;
        }
        // A non-zero score equal to the stored best counts as a record. For example, score 120
        // with best 120 plays the effect and cheer and swaps the best labels for the record label.
        // A tie with an earlier best also matches, while 0 with 0 shows the normal labels.
        if (score == best && score != 0)
        {
            Instantiate(_objPy);
            XMonoSingleton<SpeakerMgr>.Instance.PlayEffectCheer();
            _txBest.enabled = false;
            // Each label's collider is toggled together with its text, so a hidden label leaves no
            // collider active.
            _txBest.GetComponent<BoxCollider2D>().enabled = false;
            _txBestTitle.enabled = false;
            _txBestTitle.GetComponent<BoxCollider2D>().enabled = false;

            _txRecord.enabled = true;
            _txRecord.GetComponent<BoxCollider2D>().enabled = true;
        }
        else
        {
            _txBest.enabled = true;
            _txBest.GetComponent<BoxCollider2D>().enabled = true;
            _txBestTitle.enabled = true;
            _txBestTitle.GetComponent<BoxCollider2D>().enabled = true;

            _txRecord.enabled = false;
            _txRecord.GetComponent<BoxCollider2D>().enabled = false;
        }
        _txScore.text = string.Empty + score;
        _txBest.text = string.Empty + best;

        Vector2 size = _txScore.GetComponent<BoxCollider2D>().size;
        // The width is 54 times GetCountOfNumber(score), for example 162 for a count of 3; the
        // best label uses 36 per count.
        size.x = XFramework.MathUtility.GetCountOfNumber(score) * 54;
        _txScore.GetComponent<BoxCollider2D>().size = size;

        size = _txBest.GetComponent<BoxCollider2D>().size;
        size.x = XFramework.MathUtility.GetCountOfNumber(best) * 36;
        _txBest.GetComponent<BoxCollider2D>().size = size;

        Vector2 offset = _txBest.GetComponent<BoxCollider2D>().offset;
        // Keeps the collider's left edge at -175 whatever its width. For example, width 108 gives
        // offset -121, and the left edge is -121 - 54 = -175.
        offset.x = size.x/2f - 175;
        _txBest.GetComponent<BoxCollider2D>().offset = offset;

        //提交成绩
        XMonoSingleton<PluginMgr>.Instance.UploadScore("LEADERBOARD_ID_CLASSIC", XSingleton<RecordMgr>.Instance.BestScore);
        XMonoSingleton<PluginMgr>.Instance.UploadScore("LEADERBOARD_ID_ADVANCED", XSingleton<RecordMgr>.Instance.BestScoreAdvanced);
        XMonoSingleton<PluginMgr>.Instance.UploadScore("LEADERBOARD_ID_OCCUPY", XSingleton<RecordMgr>.Instance.BestScoreRBG);
        XMonoSingleton<PluginMgr>.Instance.UploadScore("LEADERBOARD_ID_CATCHCUP", XSingleton<RecordMgr>.Instance.BestScoreCatchCup);

        //音效状态
        if (XMonoSingleton<SpeakerMgr>.Instance.IsEffectOpen)
        {
            _btnSound.overrideSprite = _soundOnSprite;
        }
        else
        {
            _btnSound.overrideSprite = _soundOffSprite;
        }
    }

    //动画播放完成
    public override void OnAnimEnterFinish()
    {
        base.OnAnimEnterFinish();
    }

    public override void EventCloseLayer(bool isDelete)
    {
        base.EventCloseLayer(isDelete);

        // Without an includeInactive argument, only active Ball children are found and destroyed.
        var balls = GetComponentsInChildren<Ball>();
        for (int i = 0; i < balls.Length; i++)
        {
            DestroyImmediate(balls[i].gameObject);
        }
    }

    public override void OnAnimCloseFinish()
    {
        base.OnAnimCloseFinish();
        XMonoSingleton<LayerMgr>.Instance.PopLayer(_nextLayerControl);
    }

    //NUI事件
    /// <summary>
    /// 再来一局
    /// </summary>
    public void OnPlayAction()
    {
        switch (ResMgr.gamemode)
        {
            case GameMode.Advanced:
                _nextLayerControl = LayerType.GameLayer;
                // Doubled braces escape string.Format, so the text sent is
                // {"level":"UMID_ADVANCED","status":"MSStartLevel"}.
                XMonoSingleton<PluginMgr>.Instance.InvokeMeta((int)U3M.MetaMethodType.Event,
                    string.Format("{{\"level\":\"{0}\",\"status\":\"{1}\"}}", "UMID_ADVANCED", "MSStartLevel"));
                break;
            case GameMode.Classic:
                _nextLayerControl = LayerType.GameLayer;
                XMonoSingleton<PluginMgr>.Instance.InvokeMeta((int)U3M.MetaMethodType.Event,
                    string.Format("{{\"level\":\"{0}\",\"status\":\"{1}\"}}", "UMID_CLASSIC", "MSStartLevel"));
                break;
            case GameMode.RBGBall:
                _nextLayerControl = LayerType.GameRBGLayer;
                XMonoSingleton<PluginMgr>.Instance.InvokeMeta((int)U3M.MetaMethodType.Event,
                    string.Format("{{\"level\":\"{0}\",\"status\":\"{1}\"}}", "UMID_OCCUPY", "MSStartLevel"));
                break;
            case GameMode.CatchCup:
                // CatchCup sends no start event, and Game1010 leaves _nextLayerControl at its
                // previous value.
                _nextLayerControl = LayerType.CatchCupLayer;
                break;
        }

        XMonoSingleton<PluginMgr>.Instance.InvokeMeta((int)U3M.MetaMethodType.FormulaExperiment,
            "event_startgame");
        GetComponent<Animator>().SetTrigger("Replay");
        EventCloseLayer(false);
    }

    /// <summary>
    /// 返回
    /// </summary>
    public void OnClickBack()
    {
        _nextLayerControl = LayerType.ModeLayer;
        GetComponent<Animator>().SetTrigger("Replay");
        EventCloseLayer(false);
    }

    public override void OnPressBack()
    {
        OnClickBack();
    }

    /// <summary>
    /// 音效
    /// </summary>
    public void OnSoundAction()
    {
        bool isEffectOpen = XMonoSingleton<SpeakerMgr>.Instance.IsEffectOpen;
        // The sprite is picked from the old value: sound that was off is now on, so it gets the on
        // sprite.
        XMonoSingleton<SpeakerMgr>.Instance.IsEffectOpen = !isEffectOpen;

        if (!isEffectOpen)
        {
            _btnSound.overrideSprite = _soundOnSprite;
        }
        else
        {
            _btnSound.overrideSprite = _soundOffSprite;
        }
    }

    /// <summary>
    /// 排行榜
    /// </summary>
    public void OnRankAction()
    {
        XMonoSingleton<PluginMgr>.Instance.ShowRank();
    }

    public void OnRateAction()
    {
        XMonoSingleton<PluginMgr>.Instance.InvokeMeta((int)U3M.MetaMethodType.Share, string.Empty);
    }
}
