/*
 * Walks the mode-select layer and the four ball modes through Session commands, checking the layer
 * stack, bridge messages, sounds and PlayerPrefs bests in the dumps. Modes ties each mode's
 * button, game layer, GameMode and level id to an index from 0 to 3, which InMode, AtOver and the
 * theories all use. World picks the singleton manager behind a mode. The tests also write scores,
 * push layers through LayerMgr and raise game events directly, then wait so that transitions
 * finish before each check.
 */
using System.Text.RegularExpressions;
using UnityEngine;
using XFramework;
using Xunit;

namespace Game.Tests
{
    public class ModeTests
    {
        /// <summary>
        /// Order matters: index 0 is Classic, 1 Advanced, 2 RBGBall and 3 CatchCup, matching the
        /// key array in AtOver and the theory data.
        /// </summary>
        static readonly (string button, string layer, GameMode mode, string level)[] Modes =
        {
            ("btnClassic", "GameLayer", GameMode.Classic, "UMID_CLASSIC"),
            ("btnAdvanced", "GameLayer", GameMode.Advanced, "UMID_ADVANCED"),
            ("btnRBG", "GameRBGLayer", GameMode.RBGBall, "UMID_OCCUPY"),
            ("btnCatchCup", "CatchCupLayer", GameMode.CatchCup, "UMID_CATCHCUP"),
        };

        /// <summary>
        /// Classic and Advanced share BallMgr; RBGBall and CatchCup each have their own manager.
        /// </summary>
        static XGame World(GameMode mode) =>
            mode == GameMode.RBGBall ? RBGMgr.Instance : mode == GameMode.CatchCup ? ManagerCatchCup.Instance : (XGame)BallMgr.Instance;

        /// <summary>
        /// The part is escaped so that quotes, braces and dots match literally; matches do not
        /// overlap.
        /// </summary>
        static int Count(string text, string part) => Regex.Matches(text, Regex.Escape(part)).Count;

        static Session InMode(int mode, bool keepPrefs = false)
        {
            var s = Session.AtModes(keepPrefs);
            s.Run($"click {Modes[mode].button}", "wait 1.2");
            return s;
        }

        [Fact]
        public void ModeLayerShowsBestsAndOpensEachGameLayer()
        {
            // Only Classic (key score) and CatchCup (key bestScoreCatchCup) get stored bests, so
            // every other mode shows --.
            PlayerPrefs.SetInt("score", 42);
            PlayerPrefs.SetInt("bestScoreCatchCup", 7);
            var s = Session.AtModes(keepPrefs: true);
            string show = s.Run("show");
            Assert.Contains("txBestClassic: 42\ntxBestAdvanced: --\ntxBestRBG: --\ntxBest1010: --\ntxBestCatchCup: 7\n", show);
            Assert.Contains("bridge: 2 \n", s.All);
            foreach (var (button, layer, mode, level) in Modes)
            {
                string printed = s.Run($"click {button}", "wait 1.2", "show");
                Assert.Contains($"layers: {layer}\n", printed);
                Assert.Equal(mode, ResMgr.gamemode);
                // Each mode sends its level id with bridge 8388612 and then sends bridge 1; only
                // Classic prints StartOnce.
                Assert.Contains($"bridge: 8388612 {level}\n", printed);
                Assert.Contains("bridge: 1 \n", printed);
                Assert.Equal(button == "btnClassic", printed.Contains("StartOnce"));
                // Pause and then menu go back to the mode layer, so the next button can be
                // clicked.
                s.Run("click btnPause", "wait 0.6", "click btnMenu", "wait 1.6");
            }
            Assert.Contains("layers: HomeLayer\n", s.Run("click btnBack", "wait 1.2", "show"));
        }

        [Theory]
        [InlineData(0, "isGameContinue")]
        [InlineData(1, "isGameContinueAdvanced")]
        [InlineData(2, "isGameContinueRBG")]
        [InlineData(3, null)]
        public void GameLayerStartsOrRestoresItsWorldByModeAndFlag(int mode, string flag)
        {
            var s = new Session();
            if (flag != null) PlayerPrefs.SetInt(flag, 1);
            s.Run("wait 3", "click btnPlay", "wait 1.2", $"click {Modes[mode].button}", "wait 0.8");
            var world = World(Modes[mode].mode);
            // The values are written 0.8 s after the mode click and checked 0.4 s later. With the
            // mode's continue flag set the world keeps them; without one (CatchCup has none here)
            // it starts fresh at score 0 and revive time 1.
            world._currentScore = 33;
            world._currentReviveTime = 0;
            s.Run("wait 0.4");
            Assert.True(world.IsInPlaying);
            Assert.Equal(flag != null ? (33, 0) : (0, 1), (world._currentScore, world._currentReviveTime));
        }

        [Fact]
        public void GameLayerPausesFromItsButtonAndTheBackKey()
        {
            var s = InMode(0);
            string printed = s.Run("click btnPause", "wait 0.6", "show");
            Assert.Contains("layers: GameLayer PauseLayer\n", printed);
            Assert.Contains("bridge: 276 event_pausegame\n", printed);
            // Pausing stops time and sets BallMgr to Pause, and resuming restores both.
            Assert.Equal((0f, XGame.GameStatus.Pause), (Time.timeScale, BallMgr.Instance._gameStatus));

            s.Run("click btnResume", "wait 0.6");
            Assert.Equal((1f, XGame.GameStatus.Playing), (Time.timeScale, BallMgr.Instance._gameStatus));
            Assert.Contains("layers: GameLayer PauseLayer\n", s.Run("key escape", "wait 0.6", "show"));
            Assert.Equal(0f, Time.timeScale);
        }

        [Theory]
        [InlineData(0)]
        [InlineData(1)]
        [InlineData(2)]
        [InlineData(3)]
        public void PauseLayerResumesReplaysAndGoesToTheMenu(int mode)
        {
            var s = InMode(mode);
            var world = World(Modes[mode].mode);
            string printed = s.Run("click btnPause", "wait 0.6", "show");
            Assert.Contains("bridge: 1048579 {\"page\":\"Pause\",\"position\":\"1\",\"gapEnable\":\"true\"}", printed);
            Assert.Contains("btnSound: soundOn\n", printed);
            Assert.Contains("btnSound: soundOff\n", s.Run("click btnSound", "show"));
            Assert.Contains("btnSound: soundOn\n", s.Run("click btnSound", "show"));

            // A score written just before resume survives it, while replay resets the score to 0
            // and time runs again.
            world._currentScore = 12;
            Assert.Contains($"layers: {Modes[mode].layer}\n", s.Run("click btnResume", "wait 0.6", "show"));
            Assert.Equal((true, 12, 1f), (world.IsInPlaying, world._currentScore, Time.timeScale));

            s.Run("click btnPause", "wait 0.6", "click btnReplay", "wait 0.6");
            Assert.Equal((true, 0, 1f), (world.IsInPlaying, world._currentScore, Time.timeScale));

            Assert.Contains("layers: ModeLayer\n", s.Run("click btnPause", "wait 0.6", "click btnMenu", "wait 1.6", "show"));

            s.Run($"click {Modes[mode].button}", "wait 1.2");
            // Raising game over directly on the world brings up the over layer within 1.1 s.
            world.EventGameOver();
            Assert.Contains("layers: OverLayer\n", s.Run("wait 1.1", "show"));
        }

        [Fact]
        public void ReliveVideoRevivesTheWorld()
        {
            var s = InMode(2);
            // The RBG world is failed and ReliveLayer is pushed by hand; _isReadyToShoot is
            // cleared first so that the revive can be seen setting it back.
            RBGMgr.Instance.EventGameFailed();
            RBGMgr.Instance._isReadyToShoot = false;
            LayerMgr.Instance.PopLayer(LayerType.ReliveLayer);
            string printed = s.Run("wait 0.6", "click btnVideo", "wait 0.9");
            // The video button sends bridge 2097154. 0.9 s later the world is not yet playing; 0.2
            // s after that it plays again, ready to shoot, with the fail flag on _checLine set.
            Assert.Contains("bridge: 2097154 \n", printed);
            Assert.False(RBGMgr.Instance.IsInPlaying);
            printed = s.Run("wait 0.2", "show");
            Assert.True(RBGMgr.Instance.IsInPlaying);
            Assert.True(RBGMgr.Instance._isReadyToShoot);
            Assert.True(RBGMgr.Instance._checLine.GetBool("fail"));
            Assert.Contains("layers: GameRBGLayer\n", printed);
        }

        [Theory]
        [InlineData("click btnSkip")]
        [InlineData("key escape")]
        public void ReliveSkipEndsTheGameOnce(string skip)
        {
            var s = InMode(0);
            LayerMgr.Instance.PopLayer(LayerType.ReliveLayer);
            s.Run("wait 0.6");
            BallMgr.Instance.EventGameFailed();
            string printed = s.Run(skip, "wait 1.1", "show");
            // Whether skipped by button or by escape, the test expects event_overgame twice, the
            // LongGameOver page once, the over layer, and BallMgr in Over.
            Assert.Equal(2, Count(printed, "bridge: 276 event_overgame"));
            Assert.Equal(1, Count(printed, "\"page\":\"LongGameOver\",\"position\":\"1\""));
            Assert.Contains("layers: OverLayer\n", printed);
            Assert.Equal(XGame.GameStatus.Over, BallMgr.Instance._gameStatus);
        }

        static Session AtOver(int mode, int score, int best)
        {
            PlayerPrefs.DeleteAll();
            PlayerPrefs.SetInt("scoreAdvanced", 9);
            // The key is chosen by mode index, so for mode 1 it overwrites the 9 just stored for
            // Advanced.
            PlayerPrefs.SetInt(new[] { "score", "scoreAdvanced", "bestScoreRBG", "bestScoreCatchCup" }[mode], best);
            var s = InMode(mode, keepPrefs: true);
            // The score is set before EventGameOver, and the over layer shows it after the 1.1 s
            // wait.
            World(Modes[mode].mode)._currentScore = score;
            World(Modes[mode].mode).EventGameOver();
            s.Run("wait 1.1");
            return s;
        }

        [Fact]
        public void OverLayerShowsTheResultAndItsButtonsWork()
        {
            var s = AtOver(1, 1234, 9);
            string show = s.Run("show");
            Assert.Contains("txGameMode: ADVANCED\ntxScore: 1234\ntxBestTitle: BEST\ntxBestScore: 9\n", show);
            Assert.DoesNotContain("NEW RECORD", show);
            var over = LayerMgr.Instance._overLayer;
            // The four-digit score's collider is 4 * 54 wide. The one-digit best gets width 36 and
            // x offset 18 - 175, and the record text's collider is disabled.
            Assert.Equal(4 * 54, over._txScore.GetComponent<BoxCollider2D>().size.x);
            Assert.Equal((36f, 18f - 175), (over._txBest.GetComponent<BoxCollider2D>().size.x, over._txBest.GetComponent<BoxCollider2D>().offset.x));
            Assert.False(over._txRecord.GetComponent<BoxCollider2D>().enabled);
            // Leaderboard messages go out for all four modes with their stored values: 0 for the
            // wiped keys and 9 for Advanced.
            Assert.Contains("{\"category\":\"LEADERBOARD_ID_CLASSIC\",\"score\":\"0\"}", s.All);
            Assert.Contains("{\"category\":\"LEADERBOARD_ID_ADVANCED\",\"score\":\"9\"}", s.All);
            Assert.Contains("{\"category\":\"LEADERBOARD_ID_OCCUPY\",\"score\":\"0\"}", s.All);
            Assert.Contains("{\"category\":\"LEADERBOARD_ID_CATCHCUP\",\"score\":\"0\"}", s.All);
            Assert.Contains("btnSound: soundOff\n", s.Run("click btnSound", "show"));
            Assert.Contains("bridge: 13631495 \n", s.Run("click btnRank"));
            Assert.Contains("bridge: 104 \n", s.Run("click btnRate"));

            string printed = s.Run("click btnPlay", "wait 1.1", "show");
            Assert.Contains("bridge: 102 {\"level\":\"UMID_ADVANCED\",\"status\":\"MSStartLevel\"}\n", printed);
            Assert.Contains("bridge: 103 event_startgame\n", printed);
            Assert.Contains("layers: GameLayer\n", printed);
            Assert.Equal((true, 0), (BallMgr.Instance.IsInPlaying, BallMgr.Instance._currentScore));

            s = AtOver(3, 5, 6);
            Assert.Contains("layers: ModeLayer\n", s.Run("click btnBack", "wait 1.1", "show"));
        }

        [Theory]
        [InlineData(2)]
        [InlineData(3)]
        public void OverLayerPlayAgainReopensTheModesGameLayer(int mode)
        {
            var s = AtOver(mode, 1, 2);
            Assert.Contains($"layers: {Modes[mode].layer}\n", s.Run("click btnPlay", "wait 1.1", "show"));
            Assert.Equal((true, 0), (World(Modes[mode].mode).IsInPlaying, World(Modes[mode].mode)._currentScore));
        }

        [Theory]
        [InlineData(0, 50, 50, true)]
        [InlineData(2, 50, 60, false)]
        [InlineData(3, 0, 0, false)]
        public void OverLayerCelebratesARecordOnlyWhenTheScoreIsANonZeroBest(int mode, int score, int best, bool record)
        {
            // A score equal to a best of 50 is a record, 50 under 60 is not, and 0 against 0 is
            // not. A record replaces the best line with NEW RECORD, plays cheer, and adds one
            // particle system to the two found otherwise.
            var s = AtOver(mode, score, best);
            string show = s.Run("show");
            Assert.Equal(record, show.Contains("txRecord: NEW RECORD\n"));
            Assert.Equal(!record, show.Contains("txBestScore: " + best + "\n"));
            Assert.Equal(record, s.All.Contains("sound: cheer"));
            Assert.Equal(record ? 1 : 0, Resources.FindObjectsOfTypeAll<ParticleSystem>().Length - 2);
        }

        [Theory]
        [InlineData(3, "click btnStar3")]
        [InlineData(0, "click btnClose")]
        [InlineData(0, "key escape")]
        public void RateLayerLightsStarsAndReturnsToTheOverLayer(int stars, string action)
        {
            var s = new Session();
            s.Run("wait 3");
            // Star 3 lights stars 1 to 3, shows rateText and sends bridge 104 with 3. Close and
            // escape light no star and send no 104 message. Afterwards the rate layer is inactive,
            // with HomeLayer and OverLayer on the stack.
            LayerMgr.Instance.PopLayer(LayerType.RateLayer);
            string printed = s.Run("wait 0.6", action, "show");
            for (int i = 1; i <= 5; i++) Assert.Equal(i <= stars, printed.Contains($"btnStar{i}: starOn\n"));
            Assert.Equal(stars > 0, printed.Contains("imText: rateText\n"));
            Assert.Equal(stars > 0, printed.Contains($"bridge: 104 {stars}\n"));
            if (stars > 0) s.Run("wait 0.5");
            Assert.Contains("layers: HomeLayer OverLayer\n", s.Run("wait 0.6", "show"));
            Assert.False(LayerMgr.Instance._rateLayer.gameObject.activeSelf);
        }
    }
}
