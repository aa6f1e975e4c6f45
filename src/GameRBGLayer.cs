/// <summary>
/// 游戏层 of the RBG "occupy" mode; its world is RBGMgr.
/// </summary>
public class GameRBGLayer : GameLayer
{
}
