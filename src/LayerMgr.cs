/*
 * Routes screen changes for the Unity UI. PopLayer maps a LayerType to a layer component assigned
 * in the inspector and calls its EventEnterLayer; when no component is assigned for that type, it
 * loads a scene instead. Start frees unused assets, sizes every assigned layer, and opens the home
 * layer directly when this scene has no splash layer. CanvasSize caches the canvas size, which
 * OverLayer reads when it stretches its colliders.
 */
using UnityEngine;

public class LayerMgr : XFramework.XMonoSingleton<LayerMgr>
{
    public static LayerType nextLayer;

    public enum SceneType
    {
        SplashScene,
        GameScene
    }

    //界面-Begin
    public SplashLayer _splashLayer;
    public HomeLayer _homeLayer;
    public ModeLayer _modeLayer;
    public GameLayer _gameLayer;
    public PauseLayer _pauseLayer;
    public OverLayer _overLayer;
    public ReliveLayer _reliveLayer;
    public RateLayer _rateLayer;
    public GameRBGLayer _gameRBGLayer;
    public CatchCupLayer _gameCatchCupLayer;

    /// <summary>
    /// Returns null both for unmapped types and for fields left unassigned, and PopLayer treats
    /// null as a cue to load a scene.
    /// </summary>
    private XFramework.XLayer GetLayerByType(LayerType type)
    {
        switch (type)
        {
            case LayerType.SplashLayer:
                return _splashLayer;
            case LayerType.HomeLayer:
                return _homeLayer;
            case LayerType.GameLayer:
                return _gameLayer;
            case LayerType.PauseLayer:
                return _pauseLayer;
            case LayerType.OverLayer:
                return _overLayer;
            case LayerType.ReliveLayer:
                return _reliveLayer;
            case LayerType.RateLayer:
                return _rateLayer;
            case LayerType.ModeLayer:
                return _modeLayer;
            case LayerType.GameRBGLayer:
                return _gameRBGLayer;
            case LayerType.CatchCupLayer:
                return _gameCatchCupLayer;
            default:
                return null;
        }
    }

    /// <summary>
    /// The enum ordinal is used as the build index for LoadSceneAsync: SplashLayer gives 0 and
    /// every other type gives 1.
    /// </summary>
    private int GetSceneIndexByLayer(LayerType type)
    {
        if (type == LayerType.SplashLayer)
        {
            return (int)SceneType.SplashScene;
        }
        return (int)SceneType.GameScene;
    }
    //界面-End

    //尺寸-Begin
    [HideInInspector]
    private Vector2 _canvasSize;
    public Vector2 CanvasSize
    {
        get
        {
            // A zero size acts as the "not yet read" marker, so a canvas whose real size is zero
            // is read again on each access.
            if (_canvasSize.Equals(Vector2.zero))
                _canvasSize = GetComponent<RectTransform>().sizeDelta;
            return _canvasSize;
        }
    }
    //尺寸-End

    public void Start()
    {
        Resources.UnloadUnusedAssets();
        if (_splashLayer != null) _splashLayer.InitSize();
        if (_homeLayer != null) _homeLayer.InitSize();
        if (_gameLayer != null) _gameLayer.InitSize();
        if (_pauseLayer != null) _pauseLayer.InitSize();
        if (_overLayer != null) _overLayer.InitSize();
        if (_reliveLayer != null) _reliveLayer.InitSize();
        if (_rateLayer != null) _rateLayer.InitSize();
        if (_modeLayer != null) _modeLayer.InitSize();
        if (_gameRBGLayer != null) _gameRBGLayer.InitSize();
        if (_gameCatchCupLayer != null) _gameCatchCupLayer.InitSize();

        // In a scene without a splash layer, home opens at once; otherwise SplashLayer's timer
        // opens it later.
        if (_splashLayer == null)
        {
            PopLayer(LayerType.HomeLayer);
        }
    }

    //跳转界面
    public void PopLayer(LayerType type)
    {
        XFramework.XLayer layer = GetLayerByType(type);
        // For example, calling PopLayer(HomeLayer) from a scene with no _homeLayer loads scene 1,
        // and that scene's own Start then opens home if it has no splash layer.
        if (layer == null)
        {
            UnityEngine.SceneManagement.SceneManager.LoadSceneAsync(GetSceneIndexByLayer(type));
        }
        else
        {
            layer.EventEnterLayer();
        }
    }
}
