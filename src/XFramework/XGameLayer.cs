/*
 * Connects a screen layer to its XGame. InitSize passes the call down to the game. The back key
 * pauses the game and pops the pause layer, but only while playing. When the enter animation
 * finishes, the game mode and the saved continue flags decide between restoring and starting
 * fresh, and then the score hooks run.
 */
using ElephantSDK;
using UnityEngine;

namespace XFramework
{
    /// <summary>
    /// 游戏层基类，主要针对游戏主界面
    /// </summary>
    public class XGameLayer : XLayer
    {
        /// <summary>
        /// Every method here dereferences _gameWorld, so it must be assigned before the layer is
        /// used.
        /// </summary>
        public XGame _gameWorld;

        public override void InitSize()
        {
            base.InitSize();
            _gameWorld.InitSize();
        }

        // 暂停游戏层
        public virtual void EventPauseLayer()
        {
            // The guard makes back presses do nothing while the game is already paused, waiting or
            // over, so a second pause layer is never popped.
            if (!_gameWorld.IsInPlaying)
            {
                return;
            }

            _gameWorld.EventGamePause();
            XMonoSingleton<LayerMgr>.Instance.PopLayer(LayerType.PauseLayer);

            PluginMgr.Instance.InvokeMeta(PluginCode.MP_EVENTCOUNT, "event_pausegame");
        }

        public virtual void EventResumeLayer()
        {
            _gameWorld.EventGameResume();
        }

        public override void OnAnimEnterFinish()
        {
            base.OnAnimEnterFinish();
            // Classic, Advanced and RBGBall each restore when their own saved-game flag is set and
            // start fresh otherwise; CatchCup always starts fresh. For any other mode, no event is
            // called, but the score updates below still run.
            switch (ResMgr.gamemode)
            {
                case GameMode.Classic:
                    {
                        if (XSingleton<RecordMgr>.Instance.IsGameContinue)
                        {
                            _gameWorld.EventGameRestore();
                        }
                        else
                        {
                            _gameWorld.EventGameStart();
                        }
                    }
                    break;
                case GameMode.Advanced:
                    {
                        if (XSingleton<RecordMgr>.Instance.IsGameContinueAdvanced)
                        {
                            _gameWorld.EventGameRestore();
                        }
                        else
                        {
                            _gameWorld.EventGameStart();
                        }
                    }
                    break;
                case GameMode.RBGBall:
                    {
                        if (XSingleton<RecordMgr>.Instance.IsGameContinueRBG)
                        {
                            _gameWorld.EventGameRestore();
                        }
                        else
                        {
                            _gameWorld.EventGameStart();
                        }
                    }
                    break;
                case GameMode.CatchCup:
                    {
                        _gameWorld.EventGameStart();
                    }
                    break;
            }
            // The score hooks run after the switch, so overrides see the score that Start or
            // Restore left.
            UpdateScore();
            UpdateBestScore();
        }

        public override void OnPressBack()
        {
            // Escape, detected in XLayer.Update, arrives here and goes through the Playing check
            // in EventPauseLayer.
            EventPauseLayer();
        }

        public virtual void UpdateScore()
        {

        }

        public virtual void UpdateBestScore()
        {

        }

    }
}
