/*
 * Revive offer after a loss. The video button sets _isRelive, requests a video and closes half a
 * second later, while skip or the back key closes with _isRelive false. When the close animation
 * ends, the current mode is either revived or ended.
 */
using UnityEngine;
using UnityEngine.UI;
using XFramework;

public class ReliveLayer : XLayer
{
    [HideInInspector]
    public bool _isRelive = false;

    /// <summary>
    /// 进入界面
    /// </summary>
    public override void EventEnterLayer()
    {
        base.EventEnterLayer();
        // Cleared on entry, so only a video tap during this visit leads to a revive.
        _isRelive = false;
    }

    public override void OnAnimCloseFinish()
    {
        base.OnAnimCloseFinish();

        if (_isRelive)
        {
            // Only Classic, Advanced and RBG revive; RBG also re-checks shooting and fires its
            // line's "fail" trigger.
            switch (ResMgr.gamemode)
            {
                case GameMode.Classic:
                    BallMgr.Instance.EventGameRevive();
                    break;
                case GameMode.Advanced:
                    BallMgr.Instance.EventGameRevive();
                    break;
                case GameMode.RBGBall:
                    RBGMgr.Instance.EventGameRevive();
                    RBGMgr.Instance.CheckReadyToShoot();
                    RBGMgr.Instance._checLine.SetTrigger("fail");
                    break;
            }
        }
        else
        {
            // Both managers receive game over regardless of the current mode.
            BallMgr.Instance.EventGameOver();
            RBGMgr.Instance.EventGameOver();
        }
    }

    public override void OnPressBack()
    {
        OnSkipAction();
    }

    //NUI事件
    /// <summary>
    /// 继续游戏
    /// </summary>
    public void OnVideoAction()
    {
        _isRelive = true;
        XMonoSingleton<PluginMgr>.Instance.ShowVideo(string.Empty);
        // The close follows after 0.5 seconds whatever the video does, since _isRelive is already
        // true.
        Invoke("waitClose", 0.5f);
    }

    /// <summary>
    /// 不复活
    /// </summary>
    public void OnSkipAction()
    {
        _isRelive = false;
        EventCloseLayer(false);
    }

    public void waitClose()
    {
        EventCloseLayer(false);
    }
}
