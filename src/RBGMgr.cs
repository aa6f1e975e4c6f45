using UnityEngine;
using XFramework;

/// <summary>
/// The world of the RBG "occupy" mode; GameRBGLayer holds it.
/// </summary>
public class RBGMgr : XGame
{
    private static RBGMgr _instance;

    public static RBGMgr Instance { get { return _instance; } }

    //检测线动画
    public Animator _checLine;

    //是否可以发射
    public bool _isReadyToShoot;

    void Awake()
    {
        _instance = this;
    }

    /// <summary>
    /// Re-arms the shooter: ready to shoot while the world is playing.
    /// </summary>
    public void CheckReadyToShoot()
    {
        if (IsInPlaying)
        {
            _isReadyToShoot = true;
        }
    }

    public override void EventGameRestart()
    {
        base.EventGameRestart();
        EventGameStart();
    }

    public override void EventJumpMenu()
    {
        base.EventJumpMenu();
        GameLayer._nextLayerControl = 1;
        XMonoSingleton<LayerMgr>.Instance._gameRBGLayer.EventCloseLayer(false);
    }

    public override void EventGameOver()
    {
        base.EventGameOver();
        XMonoSingleton<LayerMgr>.Instance._gameRBGLayer.EventCloseLayer(false);
    }
}
