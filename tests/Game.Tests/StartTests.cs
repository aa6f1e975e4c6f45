/*
 * Tests the game's start-up through the host's commands: wait advances time, click presses a named
 * button, key sends a key and show lists the active layers and labels. A fresh Session passes the
 * splash to the home layer and builds a persistent Services object with its managers. The layer
 * tests check that moving to another layer waits for the close animation, and that the back key
 * and back button both return home. The FPS label appears only when the Session asks for it.
 */
using System.Text.RegularExpressions;
using UnityEngine;
using XFramework;
using Xunit;

namespace Game.Tests
{
    public class StartTests
    {
        [Fact]
        public void StartShowsTheHomeLayerInTheGameScene()
        {
            var s = new Session();
            s.Run("wait 2.4");
            // Code 2 is the one HideBanner sends.
            Assert.Contains("bridge: 2 ", s.All);
            Assert.Contains("layers: SplashLayer", s.Run("show"));
            var services = GameObject.Find("Services");
            Assert.NotNull(services.GetComponent<DAMgr>());
            Assert.NotNull(services.GetComponent<PluginMgr>());
            Assert.NotNull(services.GetComponent<GameMgr>());

            // 0.6 s later the home layer is shown, the home page message is sent and Services is
            // still the same object.
            string printed = s.Run("wait 0.6", "show");
            Assert.Contains("bridge: 101 {\"page\":\"home\"}", printed);
            Assert.Contains("layers: HomeLayer", printed);
            Assert.Same(services, GameObject.Find("Services"));
            Assert.NotNull(GameObject.Find("UICanvasCamera"));
            // The over layer's edge colliders are sized 1080 wide at the top, 1180 at the bottom
            // and 1920 tall on the left.
            Assert.Equal(1080, LayerMgr.Instance._overLayer._collisionUp.size.x);
            Assert.Equal(1180, LayerMgr.Instance._overLayer._collisionDown.size.x);
            Assert.Equal(1920, LayerMgr.Instance._overLayer._collisionLeft.size.y);
        }

        [Fact]
        public void HomePlayOpensTheModeLayerWhenTheCloseAnimationEnds()
        {
            var s = new Session();
            // 0.4 s after the click the home layer is still up; 0.1 s later it has changed, once
            // the close animation has ended.
            s.Run("wait 3", "click btnPlay", "wait 0.4");
            Assert.Contains("layers: HomeLayer\n", s.Run("show"));
            Assert.Contains("layers: ModeLayer\n", s.Run("wait 0.1", "show"));
        }

        [Fact]
        public void FpsOverlayOnlyWithTheOption()
        {
            var s = new Session(fps: true);
            // The label reads like "label: 60.0 FPS(16.7ms)", one decimal for each value.
            Assert.Matches(new Regex(@"label: \d+\.\d FPS\(\d+\.\dms\)"), s.Run("wait 1", "show"));
            Assert.DoesNotContain("label:", new Session().Run("wait 1", "show"));
        }

        [Fact]
        public void BackKeyOnTheModeLayerGoesHome()
        {
            var s = Session.AtModes();
            Assert.Contains("layers: HomeLayer\n", s.Run("key escape", "wait 1", "show"));
        }

        [Fact]
        public void LayersGetTheirAnimationEventsOnlyWhileActive()
        {
            var s = Session.AtModes();
            var mode = LayerMgr.Instance._modeLayer;
            // An idle layer has its Animator turned off.
            Assert.False(mode.GetComponent<Animator>().enabled);

            var over = LayerMgr.Instance._overLayer;
            // Closing the over layer directly hides it and leaves the mode layer active.
            over.EventCloseLayer(false);
            s.Run("wait 1");
            Assert.False(over.gameObject.activeSelf);
            Assert.True(mode.gameObject.activeSelf);

            // The back button also goes home only after the close animation, and the mode layer
            // stays active until then.
            s.Run("click btnBack", "wait 0.4");
            Assert.True(mode.gameObject.activeSelf);
            Assert.Contains("layers: HomeLayer\n", s.Run("wait 0.1", "show"));
        }
    }
}
