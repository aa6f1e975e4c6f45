using XFramework;

/// <summary>
/// The world of the CatchCup mode; CatchCupLayer holds it.
/// </summary>
public class ManagerCatchCup : ModeGame
{
    private static ManagerCatchCup _instance;

    public static ManagerCatchCup Instance { get { return _instance; } }

    protected override GameLayer Layer { get { return XMonoSingleton<LayerMgr>.Instance._gameCatchCupLayer; } }

    void Awake()
    {
        _instance = this;
    }
}
