using XFramework;

/// <summary>
/// The world of the Classic and Advanced modes; GameLayer holds it.
/// </summary>
public class BallMgr : ModeGame
{
    private static BallMgr _instance;

    public static BallMgr Instance { get { return _instance; } }

    protected override GameLayer Layer { get { return XMonoSingleton<LayerMgr>.Instance._gameLayer; } }

    void Awake()
    {
        _instance = this;
    }
}
