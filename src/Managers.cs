using XFramework;

/// <summary>
/// 数据分析管理, added to Services at start.
/// </summary>
public class DAMgr : XMonoSingleton<DAMgr>
{
    protected DAMgr() { }
}

/// <summary>
/// 游戏管理, added to Services at start.
/// </summary>
public class GameMgr : XMonoSingleton<GameMgr>
{
    protected GameMgr() { }
}
