/*
 * Checks the exact text that PluginMgr.Instance prints to the Session's captured console for each
 * plugin call, one "bridge: <code> <payload>" line per request. Sent isolates the output of a
 * single action. Page builds the expected line for an interstitial page. The theories cover which
 * page an interstitial sends for each place and game mode, and which level events produce
 * analytics.
 */
using System;
using XFramework;
using Xunit;

namespace Game.Tests
{
    public class PluginTests
    {
        /// <summary>
        /// xUnit builds a new class instance for each test, so each test gets its own Session with
        /// reset scenes, prefs and seed, and its own captured output.
        /// </summary>
        readonly Session session = new Session();

        /// <summary>
        /// Records the captured length before the action and returns only what was added after it,
        /// so start-up prints are left out; an action that prints nothing yields "".
        /// </summary>
        string Sent(Action action)
        {
            int start = session.All.Length;
            action();
            return session.All.Substring(start);
        }

        /// <summary>
        /// Doubled braces give literal JSON braces, and position and gap are sent as quoted
        /// strings, e.g. Page("Pause", 1, true) ends in
        /// {"page":"Pause","position":"1","gapEnable":"true"} and a newline.
        /// </summary>
        static string Page(string page, int position, bool gap) =>
            $"bridge: 1048579 {{\"page\":\"{page}\",\"position\":\"{position}\",\"gapEnable\":\"{(gap ? "true" : "false")}\"}}\n";

        [Theory]
        [InlineData("Mode", GameMode.Classic, "LongStartOnce", false)]
        [InlineData("Mode", GameMode.Game1010, "LongStartOnce", false)]
        [InlineData("Mode", GameMode.RBGBall, "ShortStartOnce", false)]
        [InlineData("Mode", GameMode.CatchCup, "LongStartOnce", false)]
        [InlineData("Over", GameMode.Advanced, "LongGameOver", true)]
        [InlineData("Over", GameMode.RBGBall, "ShortGameOver", true)]
        [InlineData("Over", GameMode.CatchCup, "LongGameOver", true)]
        [InlineData("Pause", GameMode.RBGBall, "Pause", true)]
        [InlineData("mode", GameMode.Classic, null, false)]
        public void InterstitialSendsBeforeThenAfterByPageAndMode(string page, GameMode mode, string sent, bool gap)
        {
            // The game mode is a static field and must be set before the call, because the page
            // sent depends on it: for "Mode", RBGBall gets ShortStartOnce and the other listed
            // modes get LongStartOnce.
            ResMgr.gamemode = mode;
            string printed = Sent(() => PluginMgr.Instance.ShowInterstitial(page));
            // A known place always sends two lines, position 1 then 2, with the same gap flag.
            // Lowercase "mode" sends nothing, so place matching is case-sensitive.
            Assert.Equal(sent == null ? "" : Page(sent, 1, gap) + Page(sent, 2, gap), printed);
        }

        [Fact]
        public void VideoRankRateAndScoreRequests()
        {
            string answer = null;
            // HasVideo both prints a request and returns a value, so the answer is captured inside
            // the lambda; here it is "".
            Assert.Equal("bridge: 2097153 relive\n", Sent(() => answer = PluginMgr.Instance.HasVideo("relive")));
            Assert.Equal("", answer);
            Assert.Equal("bridge: 2097154 relive\n", Sent(() => PluginMgr.Instance.ShowVideo("relive")));
            // The method group converts straight to Action. An empty payload still leaves the
            // space before the newline.
            Assert.Equal("bridge: 13631495 \n", Sent(PluginMgr.Instance.ShowRank));
            Assert.Equal("bridge: 13631491 \n", Sent(PluginMgr.Instance.ShowRate));
            // The banner calls send codes 1 and 2, in call order.
            Assert.Equal("bridge: 1 \nbridge: 2 \n", Sent(() => { PluginMgr.Instance.ShowBanner(); PluginMgr.Instance.HideBanner(); }));
            // The score goes into the payload as a quoted string, not a JSON number.
            Assert.Equal("bridge: 13631496 {\"category\":\"LEADERBOARD_ID_CLASSIC\",\"score\":\"120\"}\n",
                Sent(() => PluginMgr.Instance.UploadScore("LEADERBOARD_ID_CLASSIC", 120)));
            // InvokeMeta prints the given code and text unchanged and returns "".
            Assert.Equal("bridge: 276 event_x\n", Sent(() => answer = PluginMgr.Instance.InvokeMeta(276, "event_x")));
            Assert.Equal("", answer);
        }

        [Theory]
        [InlineData("MSStartLevel", "bridge: 8388612 UMID_LINEUP\n")]
        [InlineData("MSFinishLevel", "bridge: 8388613 UMID_LINEUP\n")]
        [InlineData("MSFailLevel", "bridge: 8388614 UMID_LINEUP\n")]
        [InlineData("MSPassLevel", "")]
        public void LevelAnalyticsByEvent(string levelEvent, string sent) =>
            Assert.Equal(sent, Sent(() => PluginMgr.Instance.UmengAnalyse("UMID_LINEUP", levelEvent)));

        [Theory]
        [InlineData("MSLocationHomeBefore", "StartOnce", 1, "false")]
        [InlineData("MSLocationHomeAfter", "StartOnce", 2, "false")]
        [InlineData("MSLocationPauseBefore", "Pause", 1, "true")]
        [InlineData("MSLocationPauseAfter", "Pause", 2, "true")]
        [InlineData("MSLocationOverBefore", "LongGameOver", 1, "true")]
        [InlineData("MSLocationOverAfter", "LongGameOver", 2, "true")]
        [InlineData("MSLocationPauseOver", null, 0, null)]
        [InlineData("", null, 0, null)]
        public void GetMsgGivesThePayloadOfEachKnownLocation(string location, string page, int position, string gap) =>
            Assert.Equal(page == null ? "" : $"{{\"page\":\"{page}\",\"position\":\"{position}\",\"gapEnable\":\"{gap}\"}}", PluginMgr.Instance.GetMsg(location));
    }
}
