/// <summary>
/// The layers that LayerMgr opens, each held by a field of its own.
/// </summary>
public enum LayerType
{
    SplashLayer,
    HomeLayer,
    ModeLayer,
    GameLayer,
    PauseLayer,
    OverLayer,
    ReliveLayer,
    RateLayer,
    GameRBGLayer,
    CatchCupLayer
}

/// <summary>
/// The game modes that the mode layer offers; ResMgr.gamemode holds the one being played.
/// </summary>
public enum GameMode
{
    Classic,
    Advanced,
    RBGBall,
    Game1010,
    CatchCup
}
