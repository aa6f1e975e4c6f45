/*
 * Builds each scene's objects in code for StandIn. Register puts BuildSplash at index 0 and
 * BuildGame at index 1 of StandIn.sceneBuilders. Every top-level object starts inactive from Root,
 * so children added under it inherit that state. Their components are added and their fields
 * filled before the one SetActive(true) at the end of each group wakes them. Layer objects are
 * also deactivated themselves, so they stay hidden after their canvas is switched on. Buttons are
 * wired to the layers' public handler methods.
 */
using System;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;
using XFramework;

namespace GameHost
{
    /// <summary>
    /// Builds the game's two scenes as Unity loads them: each object inactive, its fields set, then
    /// activated, so that Awake sees the fields. Sprites are blank placeholders with names.
    /// </summary>
    public static class Scenes
    {
        /// <summary>
        /// Set by Host.Start before Register and read only when BuildSplash runs, where it turns on
        /// both XDebug flags.
        /// </summary>
        public static bool showFps;

        public static void Register()
        {
            StandIn.sceneBuilders[0] = BuildSplash;
            StandIn.sceneBuilders[1] = BuildGame;
        }

        /// <summary>
        /// The object is inactive from birth, so Awake on anything added later waits for
        /// SetActive(true). A size of 0 by 0 is the default for objects that are not screens.
        /// </summary>
        static GameObject Root(string name, float w = 0, float h = 0)
        {
            var go = new GameObject(name, typeof(RectTransform));
            go.SetActive(false);
            ((RectTransform)go.transform).sizeDelta = new Vector2(w, h);
            return go;
        }

        /// <summary>
        /// The child takes on its parent's inactive state. Passing false to SetParent keeps the
        /// given local position and size, which default to 200 by 100 at the origin.
        /// </summary>
        static GameObject Child(GameObject parent, string name, float x = 0, float y = 0, float w = 200, float h = 100)
        {
            var go = new GameObject(name, typeof(RectTransform));
            go.transform.SetParent(parent.transform, false);
            var rt = (RectTransform)go.transform;
            rt.anchoredPosition = new Vector2(x, y);
            rt.sizeDelta = new Vector2(w, h);
            return go;
        }

        static Text Label(GameObject parent, string name, string text = "", bool collider = false)
        {
            var go = Child(parent, name);
            // When asked for, a 100 by 60 box collider is added. The over layer's score and record
            // texts use this.
            if (collider) go.AddComponent<BoxCollider2D>().size = new Vector2(100, 60);
            var label = go.AddComponent<Text>();
            label.text = text;
            return label;
        }

        /// <summary>
        /// Returns the Image, not the Button, since fields such as _btnSound hold the Image. The
        /// listeners are added in the order given.
        /// </summary>
        static Image Btn(GameObject parent, string name, params UnityAction[] actions)
        {
            var go = Child(parent, name);
            var image = go.AddComponent<Image>();
            var button = go.AddComponent<Button>();
            foreach (var action in actions) button.onClick.AddListener(action);
            return image;
        }

        /// <summary>
        /// Each layer fills the 1080 by 1920 canvas and is switched off itself, so activating the
        /// canvas does not wake it. The Animator is already on the object when T is added.
        /// </summary>
        static T Layer<T>(GameObject canvas, string name) where T : XLayer
        {
            var go = Child(canvas, name, 0, 0, 1080, 1920);
            go.SetActive(false);
            go.AddComponent<Animator>();
            return go.AddComponent<T>();
        }

        static void BuildSplash()
        {
            // Services is switched on before the canvas exists, so Services and XDebug wake before
            // LayerMgr and SplashLayer.
            var services = Root("Services");
            services.AddComponent<Services>();
            var debug = services.AddComponent<XDebug>();
            debug.DEBUG_EXE = showFps;
            debug.isShowFPS = showFps;
            services.SetActive(true);

            var canvas = Root("UICanvas", 1080, 1920);
            var layerMgr = canvas.AddComponent<LayerMgr>();
            // Unlike the layers made by Layer<T>, the splash layer is not deactivated, so it wakes
            // together with its canvas.
            var splash = Child(canvas, "SplashLayer", 0, 0, 1080, 1920);
            layerMgr._splashLayer = splash.AddComponent<SplashLayer>();
            splash.AddComponent<Animator>();
            canvas.SetActive(true);
        }

        static void BuildGame()
        {
            // The camera comes first because the camera canvas keeps a reference to it.
            var cameraObject = Root("Main Camera");
            var camera = cameraObject.AddComponent<Camera>();
            cameraObject.SetActive(true);

            var canvasCamera = Root("UICanvasCamera", 1080, 1920);
            canvasCamera.AddComponent<Canvas>().worldCamera = camera;
            // Host.Show lists the children of FixedRoot and NormalRoot as screens.
            foreach (var root in new[] { "FixedRoot", "NormalRoot", "PopupRoot" }) Child(canvasCamera, root, 0, 0, 1080, 1920);
            canvasCamera.SetActive(true);

            var world = Root("GameWorld");
            // The three mode worlds share one object. Each sets its static _instance in Awake when
            // the world is switched on.
            var ballMgr = world.AddComponent<BallMgr>();
            var rbgMgr = world.AddComponent<RBGMgr>();
            var catchCup = world.AddComponent<ManagerCatchCup>();
            rbgMgr._checLine = Child(world, "checkLine").AddComponent<Animator>();
            world.SetActive(true);

            var time = Root("TimeManager");
            time.AddComponent<TimeManager>();
            time.SetActive(true);

            var lineUp = Root("LineUpManager");
            var lineUpMgr = lineUp.AddComponent<LineUpManager>();
            // The particle object is switched off itself, so it stays off once LineUpManager
            // activates.
            var particle = Child(lineUp, "destroyParticle");
            particle.SetActive(false);
            lineUpMgr.destroyParticle = particle.AddComponent<ParticleSystem>();
            lineUp.SetActive(true);

            // This canvas is filled last, after the worlds and managers it refers to have been
            // created.
            var canvas = Root("UICanvas", 1080, 1920);
            canvas.AddComponent<Canvas>();
            var mgr = canvas.AddComponent<LayerMgr>();

            var home = mgr._homeLayer = Layer<HomeLayer>(canvas, "HomeLayer");
            Btn(home.gameObject, "btnPlay", home.OnPlayAction);

            var mode = mgr._modeLayer = Layer<ModeLayer>(canvas, "ModeLayer");
            mode._txBest = Label(mode.gameObject, "txBestClassic");
            mode._txBestAdvanced = Label(mode.gameObject, "txBestAdvanced");
            mode._txBestRBG = Label(mode.gameObject, "txBestRBG");
            mode._txBest1010 = Label(mode.gameObject, "txBest1010");
            mode._txBestCatchCup = Label(mode.gameObject, "txBestCatchCup");
            Btn(mode.gameObject, "btnClassic", mode.ChooseModeClassic);
            Btn(mode.gameObject, "btnAdvanced", mode.ChooseModeAdvanced);
            Btn(mode.gameObject, "btnRBG", mode.ChooseGameRBG);
            // One click runs two listeners in order: first ChooseGame1010, then
            // lineUpMgr.OnStartGame.
            Btn(mode.gameObject, "btn1010", mode.ChooseGame1010, lineUpMgr.OnStartGame);
            Btn(mode.gameObject, "btnCatchCup", mode.ChooseGameCatchCup);
            Btn(mode.gameObject, "btnBack", mode.OnClickBack);

            // The three game layers differ only in their type and the world they hold.
            mgr._gameLayer = GameLayerOf<GameLayer>(canvas, "GameLayer", ballMgr);
            mgr._gameRBGLayer = GameLayerOf<GameRBGLayer>(canvas, "GameRBGLayer", rbgMgr);
            mgr._gameCatchCupLayer = GameLayerOf<CatchCupLayer>(canvas, "CatchCupLayer", catchCup);

            var pause = mgr._pauseLayer = Layer<PauseLayer>(canvas, "PauseLayer");
            // Sprites are built from names only, so Host.Show can print which one an image
            // overrides.
            pause._soundOnSprite = new Sprite("soundOn");
            pause._soundOffSprite = new Sprite("soundOff");
            Btn(pause.gameObject, "btnResume", pause.OnResumeAction);
            Btn(pause.gameObject, "btnReplay", pause.OnReplayAction);
            Btn(pause.gameObject, "btnMenu", pause.OnMenuAction);
            pause._btnSound = Btn(pause.gameObject, "btnSound", pause.OnSoundAction);

            var over = mgr._overLayer = Layer<OverLayer>(canvas, "OverLayer");
            var o = over.gameObject;
            over._collisionUp = Child(o, "collisionUp").AddComponent<BoxCollider2D>();
            over._collisionDown = Child(o, "collisionDown").AddComponent<BoxCollider2D>();
            over._collisionLeft = Child(o, "collisionLeft").AddComponent<BoxCollider2D>();
            over._collisionRight = Child(o, "collisionRight").AddComponent<BoxCollider2D>();
            over._objPy = Child(o, "celebration");
            over._objPy.AddComponent<ParticleSystem>();
            over._objPy.SetActive(false);
            // Child always adds a RectTransform, so the cast holds.
            over._balls = (RectTransform)Child(o, "balls").transform;
            over._txGameMode = Label(o, "txGameMode");
            // The last argument adds the 100 by 60 collider to this label and the three after it.
            over._txScore = Label(o, "txScore", "", true);
            over._txBestTitle = Label(o, "txBestTitle", "BEST", true);
            over._txBest = Label(o, "txBestScore", "", true);
            over._txRecord = Label(o, "txRecord", "NEW RECORD", true);
            over._playSprite = new Sprite("play");
            over._continueSprite = new Sprite("continue");
            over._soundOnSprite = new Sprite("soundOn");
            over._soundOffSprite = new Sprite("soundOff");
            over._btnPlay = Btn(o, "btnPlay", over.OnPlayAction);
            over._btnSound = Btn(o, "btnSound", over.OnSoundAction);
            Btn(o, "btnBack", over.OnClickBack);
            Btn(o, "btnRank", over.OnRankAction);
            Btn(o, "btnRate", over.OnRateAction);

            var relive = mgr._reliveLayer = Layer<ReliveLayer>(canvas, "ReliveLayer");
            Btn(relive.gameObject, "btnVideo", relive.OnVideoAction);
            Btn(relive.gameObject, "btnSkip", relive.OnSkipAction);

            var rate = mgr._rateLayer = Layer<RateLayer>(canvas, "RateLayer");
            rate._starOnSprite = new Sprite("starOn");
            rate._textSprite = new Sprite("rateText");
            rate._imText = Child(rate.gameObject, "imText").AddComponent<Image>();
            rate._btnStar1 = Btn(rate.gameObject, "btnStar1", rate.OnStar1Action);
            rate._btnStar2 = Btn(rate.gameObject, "btnStar2", rate.OnStar2Action);
            rate._btnStar3 = Btn(rate.gameObject, "btnStar3", rate.OnStar3Action);
            rate._btnStar4 = Btn(rate.gameObject, "btnStar4", rate.OnStar4Action);
            rate._btnStar5 = Btn(rate.gameObject, "btnStar5", rate.OnStar5Action);
            Btn(rate.gameObject, "btnClose", rate.OnCloseAction);

            // Activating the canvas wakes LayerMgr, while every layer stays inactive until it is
            // opened.
            canvas.SetActive(true);
        }

        /// <summary>
        /// Any XGame may be given. The layer keeps it in _gameWorld, and a btnPause button calls
        /// the layer's EventPauseLayer.
        /// </summary>
        static T GameLayerOf<T>(GameObject canvas, string name, XGame world) where T : GameLayer
        {
            var layer = Layer<T>(canvas, name);
            layer._gameWorld = world;
            Btn(layer.gameObject, "btnPause", layer.EventPauseLayer);
            return layer;
        }
    }
}
