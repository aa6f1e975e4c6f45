using UnityEngine;
using XFramework;

/// <summary>
/// The world of the RBG "occupy" mode; GameRBGLayer holds it.
/// </summary>
public class RBGMgr : ModeGame
{
    private static RBGMgr _instance;

    public static RBGMgr Instance { get { return _instance; } }

    //检测线动画
    public Animator _checLine;

    //是否可以发射
    public bool _isReadyToShoot;

    protected override GameLayer Layer { get { return XMonoSingleton<LayerMgr>.Instance._gameRBGLayer; } }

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
}
