/// <summary>
/// 游戏层 of the CatchCup mode; its world is ManagerCatchCup.
/// </summary>
public class CatchCupLayer : GameLayer
{
}
