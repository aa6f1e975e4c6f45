using UnityEngine;
using XFramework;

/// <summary>
/// The world of the Classic and Advanced modes; GameLayer holds it.
/// </summary>
public class BallMgr : XGame
{
    private static BallMgr _instance;

    public static BallMgr Instance { get { return _instance; } }

    void Awake()
    {
        _instance = this;
    }

    /// <summary>
    /// 游戏重玩: nothing else starts the next game, so it starts at once.
    /// </summary>
    public override void EventGameRestart()
    {
        base.EventGameRestart();
        EventGameStart();
    }

    public override void EventJumpMenu()
    {
        base.EventJumpMenu();
        GameLayer._nextLayerControl = 1;
        XMonoSingleton<LayerMgr>.Instance._gameLayer.EventCloseLayer(false);
    }

    public override void EventGameOver()
    {
        base.EventGameOver();
        XMonoSingleton<LayerMgr>.Instance._gameLayer.EventCloseLayer(false);
    }
}
