/*
 * Tests game rules that need no screens. XGame's event methods move the game between Wait,
 * Playing, Pause and Over and set the score, the revive count and Time.timeScale. The MathUtility
 * angle and digit helpers are checked on fixed values. GameData.GetDifficultyByScore is checked
 * against the random draw it makes.
 */
using System.Linq;
using UnityEngine;
using XFramework;
using Xunit;

namespace Game.Tests
{
    public class RulesTests
    {
        /// <summary>
        /// The Session is built only to reset the scenes and capture output; the object itself is
        /// thrown away.
        /// </summary>
        static XGame World()
        {
            new Session();
            return new GameObject("world").AddComponent<XGame>();
        }

        [Fact]
        public void XGameEventsSetStateScoreRevivesAndTime()
        {
            var g = World();
            g.EventGameStart();
            Assert.True(g.IsInPlaying);
            // Starting sets score 0, one revive and normal time.
            Assert.Equal((0, 1, 1f), (g._currentScore, g._currentReviveTime, Time.timeScale));

            // Score and revives are set by hand so the checks below can tell restore, which keeps
            // them, from restart, which clears them.
            g._currentScore = 40; g._currentReviveTime = 0;
            g.EventGamePause();
            Assert.Equal((XGame.GameStatus.Pause, 0f), (g._gameStatus, Time.timeScale));
            Assert.False(g.IsInPlaying);
            // Reviving returns to Playing but leaves time frozen at 0; only EventGameResume sets
            // it back to 1, so resume must follow revive.
            g.EventGameRevive();
            Assert.Equal((XGame.GameStatus.Playing, 0f), (g._gameStatus, Time.timeScale));
            g.EventGameResume();
            Assert.Equal(1f, Time.timeScale);

            g.EventGamePause();
            g.EventGameRestore();
            Assert.Equal((XGame.GameStatus.Playing, 40, 0, 1f), (g._gameStatus, g._currentScore, g._currentReviveTime, Time.timeScale));

            g.EventGamePause();
            // Restart from pause goes to Wait, not Playing, with score and revives zeroed and time
            // running again.
            g.EventGameRestart();
            Assert.Equal((XGame.GameStatus.Wait, 0, 0, 1f), (g._gameStatus, g._currentScore, g._currentReviveTime, Time.timeScale));
            Assert.False(g.IsInPlaying);

            g.EventGameStart();
            // Failing from Playing leaves the status at Wait; jumping to the menu from a pause
            // then ends in Over with time restored.
            g.EventGameFailed();
            Assert.Equal(XGame.GameStatus.Wait, g._gameStatus);
            g.EventGamePause();
            g.EventJumpMenu();
            Assert.Equal((XGame.GameStatus.Over, 1f), (g._gameStatus, Time.timeScale));
        }

        [Fact]
        public void GameOverEventEndsTheGameAndTellsTheBridge()
        {
            // This Session is kept so that its output can be read: the bridge line for game over
            // must be the last thing printed.
            var s = new Session();
            var g = new GameObject("world").AddComponent<XGame>();
            g.EventGamePause();
            g.EventGameOver();
            Assert.Equal((XGame.GameStatus.Over, 1f), (g._gameStatus, Time.timeScale));
            Assert.EndsWith("bridge: 276 event_overgame\n", s.All);
        }

        [Fact]
        public void MathUtilityAnglesAndDigits()
        {
            // -90 becomes 270 and 45 stays; for the small form 330 becomes -30 and 300 stays as it
            // is.
            Assert.Equal(270f, MathUtility.cover2Angle(-90));
            Assert.Equal(45f, MathUtility.cover2Angle(45));
            Assert.Equal(-30f, MathUtility.cover2SmallAngle(330));
            Assert.Equal(300f, MathUtility.cover2SmallAngle(300));
            // Counts the digits of the integer part: 1234 gives 4, 9.5 gives 1, 10 gives 2, and 0
            // gives 1.
            Assert.Equal(4, MathUtility.GetCountOfNumber(1234));
            Assert.Equal(1, MathUtility.GetCountOfNumber(9.5f));
            Assert.Equal(2, MathUtility.GetCountOfNumber(10));
            Assert.Equal(1, MathUtility.GetCountOfNumber(0));
        }

        [Fact]
        public void GameDataPicksThePoolByScoreAndDraw()
        {
            // Thresholds per score band are 70/95 up to 100, 65/90 for 101 to 300, and 60/85 from
            // 301. Reseeding before the call replays the test's own draw, so the test relies on
            // the method's first draw being Random.Range(0, 100); e.g. at score 200 a draw of 80
            // is above 65 and at most 90, so Level2.
            foreach (var (score, l1, l2) in new[] { (0, 70, 95), (100, 70, 95), (101, 65, 90), (300, 65, 90), (301, 60, 85) })
                for (int seed = 0; seed < 200; seed++)
                {
                    Random.InitState(seed);
                    int rand = Random.Range(0, 100);
                    Random.InitState(seed);
                    var pool = GameData.GetDifficultyByScore(score);
                    Assert.Same(rand <= l1 ? GameData.Level1 : rand <= l2 ? GameData.Level2 : GameData.Level3, pool);
                }
            // The three pools together hold 22 distinct entries.
            Assert.Equal(22, GameData.Level1.Concat(GameData.Level2).Concat(GameData.Level3).Distinct().Count());
        }
    }
}
