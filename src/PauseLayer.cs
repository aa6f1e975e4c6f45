/*
 * Pause screen shown over the game layers. The buttons set one of two flags and start the close
 * animation. OnAnimCloseFinish then uses the flag and ResMgr.gamemode to restart the game or jump
 * to the menu through the mode's manager, or, with neither flag set, resumes the matching game
 * layer. Both flags are cleared on every entry, so a choice from an earlier pause does not carry
 * over.
 */
using UnityEngine;
using UnityEngine.UI;
using XFramework;

public class PauseLayer : XLayer
{
    //UI
    public Image _btnSound;
    public Sprite _soundOnSprite;
    public Sprite _soundOffSprite;

    public bool _isReplay = false;
    public bool _isJumpHome = false;

    /// <summary>
    /// 进入界面
    /// </summary>
    public override void EventEnterLayer()
    {
        base.EventEnterLayer();
        // An interstitial is requested on every pause.
        XMonoSingleton<PluginMgr>.Instance.ShowInterstitial("Pause");

        _isReplay = false;
        _isJumpHome = false;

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

    public override void OnAnimCloseFinish()
    {
        base.OnAnimCloseFinish();
        // Replay is checked first, so it would win if both flags were set. Game1010 has no case in
        // any branch, so closing does nothing for that mode.
        if (_isReplay)
        {
            switch (ResMgr.gamemode)
            {
                case GameMode.Advanced:
                    BallMgr.Instance.EventGameRestart();
                    break;
                case GameMode.Classic:
                    BallMgr.Instance.EventGameRestart();
                    break;
                case GameMode.RBGBall:
                    RBGMgr.Instance.EventGameRestart();
                    break;
                case GameMode.CatchCup:
                    ManagerCatchCup.Instance.EventGameRestart();
                    break;
            }
           
        }
        else if (_isJumpHome)
        {
            switch (ResMgr.gamemode)
            {
                case GameMode.Advanced:
                    BallMgr.Instance.EventJumpMenu();
                    break;
                case GameMode.Classic:
                    BallMgr.Instance.EventJumpMenu();
                    break;
                case GameMode.RBGBall:
                    RBGMgr.Instance.EventJumpMenu();
                    break;
                case GameMode.CatchCup:
                    ManagerCatchCup.Instance.EventJumpMenu();
                    break;
              
            }
        }
        else
        {
            // With neither flag set, which is the path for resume and the back key, the game layer
            // for the current mode continues.
            switch (ResMgr.gamemode)
            {
                case GameMode.Advanced:
                    XMonoSingleton<LayerMgr>.Instance._gameLayer.EventResumeLayer();
                    break;
                case GameMode.Classic:
                    XMonoSingleton<LayerMgr>.Instance._gameLayer.EventResumeLayer();
                    break;
                case GameMode.RBGBall:
                    XMonoSingleton<LayerMgr>.Instance._gameRBGLayer.EventResumeLayer();
                    break;
                case GameMode.CatchCup:
                    XMonoSingleton<LayerMgr>.Instance._gameCatchCupLayer.EventResumeLayer();
                    break;
            }
        }
    }

    public override void OnPressBack()
    {
        OnResumeAction();
    }

    //NUI事件
    /// <summary>
    /// 音效
    /// </summary>
    public void OnSoundAction()
    {
        bool isEffectOpen = XMonoSingleton<SpeakerMgr>.Instance.IsEffectOpen;
        XMonoSingleton<SpeakerMgr>.Instance.IsEffectOpen = !isEffectOpen;

        // Based on the old value: sound that was on is now off and gets the off sprite.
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
    /// 继续游戏
    /// </summary>
    public void OnResumeAction()
    {
        EventCloseLayer(false);
        // GameLayer._nextLayerControl is a static field shared through the type, and it is reset
        // here after the close has started.
        GameLayer._nextLayerControl = 0;
    }

    /// <summary>
    /// 返回主菜单
    /// </summary>
    public void OnMenuAction()
    {
        _isJumpHome = true;
        EventCloseLayer(false);
    }

    /// <summary>
    /// 重新开始
    /// </summary>
    public void OnReplayAction()
    {
        _isReplay = true;
        EventCloseLayer(false);
        // The experiment event is sent only on replay.
        XMonoSingleton<PluginMgr>.Instance.InvokeMeta((int)U3M.MetaMethodType.FormulaExperiment,
            "event_startgame");
    }
}
