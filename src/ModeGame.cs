using XFramework;

/// <summary>
/// A mode's world whose play is not in the code: game over and the jump to the menu close its game
/// layer, and a replay starts the next game at once, since nothing else would start it.
/// </summary>
public abstract class ModeGame : XGame
{
    protected abstract GameLayer Layer { get; }

    /// <summary>
    /// 游戏重玩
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
        Layer.EventCloseLayer(false);
    }

    public override void EventGameOver()
    {
        base.EventGameOver();
        Layer.EventCloseLayer(false);
    }
}
