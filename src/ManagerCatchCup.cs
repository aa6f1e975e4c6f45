using UnityEngine;
using XFramework;

/// <summary>
/// The world of the CatchCup mode; CatchCupLayer holds it.
/// </summary>
public class ManagerCatchCup : XGame
{
    private static ManagerCatchCup _instance;

    public static ManagerCatchCup Instance { get { return _instance; } }

    void Awake()
    {
        _instance = this;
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
        XMonoSingleton<LayerMgr>.Instance._gameCatchCupLayer.EventCloseLayer(false);
    }

    public override void EventGameOver()
    {
        base.EventGameOver();
        XMonoSingleton<LayerMgr>.Instance._gameCatchCupLayer.EventCloseLayer(false);
    }
}
