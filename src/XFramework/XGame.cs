/*
 * Base record of a game's state. Each virtual event sets _gameStatus and most also set
 * Time.timeScale, and subclasses override them to add their own behaviour. Start resets the score
 * and revive count, Restore leaves them as they are, Pause freezes time and Resume unfreezes it.
 * Restart and Failed go to Wait, while Over and the menu jump go to Over. Over also reports an
 * event count through PluginMgr.
 */
using ElephantSDK;
using UnityEngine;

namespace XFramework
{
    /// <summary>
    /// 游戏世界类
    /// </summary>
    public class XGame : MonoBehaviour
    {
        public enum GameStatus
        {
            Playing,    // 游戏中
            Pause,      // 游戏暂停
            Revive,     // 复活状态
            Over,       // 游戏菜单状态
            Wait        // 等待状态
        }

        /// <summary>
        /// IsInPlaying reads this status, and XGameLayer relies on it to decide whether the back
        /// key may pause.
        /// </summary>
        public GameStatus _gameStatus;
        public int _currentScore;       // 当前分数
        public int _currentReviveTime;  // 当前关卡复活次数

        // 游戏是否处于运行状态
        public bool IsInPlaying { get {  return _gameStatus == GameStatus.Playing; } }

        //-------------------------- 事件 -------------------------
        public virtual void InitSize()
        {

        }

        /// <summary>
        /// 游戏开始事件 --> 通常是一个新的开始
        /// </summary>
        public virtual void EventGameStart()
        {
            _gameStatus = GameStatus.Playing;
            _currentScore = 0;
            // Each new game starts with one revive.
            _currentReviveTime = 1;
            Time.timeScale = 1;
        }

        /// <summary>
        /// 游戏继续事件--> 可能是关闭游戏之后或其他事件，会读取缓存
        /// </summary>
        public virtual void EventGameRestore()
        {
            // Unlike EventGameStart, this leaves the score and revive count as they are, so a
            // continued game keeps whatever values are set elsewhere.
            _gameStatus = GameStatus.Playing;
            Time.timeScale = 1;
        }

        /// <summary>
        /// 游戏暂停事件
        /// </summary>
        public virtual void EventGamePause()
        {
            _gameStatus = GameStatus.Pause;
            // timeScale 0 stops scaled time, including WaitForSeconds delays, until an event sets
            // it back to 1.
            Time.timeScale = 0;
        }

        /// <summary>
        /// 游戏继续
        /// </summary>
        public virtual void EventGameResume()
        {
            _gameStatus = GameStatus.Playing;
            Time.timeScale = 1;
        }

        /// <summary>
        /// 游戏重玩事件
        /// </summary>
        public virtual void EventGameRestart()
        {
            // Restart goes to Wait rather than Playing, so IsInPlaying stays false and the back
            // key will not pause until another event sets Playing.
            _gameStatus = GameStatus.Wait;
            Time.timeScale = 1;
            _currentScore = 0;
        }

        /// <summary>
        /// 游戏复活
        /// </summary>
        public virtual void EventGameRevive()
        {
            // Revive only changes the status and leaves Time.timeScale as it is.
            _gameStatus = GameStatus.Playing;
        }

        /// <summary>
        /// 游戏菜单
        /// </summary>
        public virtual void EventJumpMenu()
        {
            _gameStatus = GameStatus.Over;
            Time.timeScale = 1;
        }

        /// <summary>
        /// 游戏失败
        /// </summary>
        public virtual void EventGameFailed()
        {
            // Unlike EventGameOver, Failed leaves timeScale as it is and sends no plugin event.
            _gameStatus = GameStatus.Wait;
        }

        /// <summary>
        /// 游戏结束
        /// </summary>
        public virtual void EventGameOver()
        {
            _gameStatus = GameStatus.Over;
            Time.timeScale = 1;

            // The end of a game is reported to the plugin layer as the event "event_overgame".
            PluginMgr.Instance.InvokeMeta(PluginCode.MP_EVENTCOUNT, "event_overgame");
        }
    }
}
