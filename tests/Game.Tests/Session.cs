using System;
using System.IO;
using System.Runtime.CompilerServices;
using GameHost;
using UnityEngine;

namespace Game.Tests
{
    /// <summary>
    /// A fresh start of the game for one job test: fresh scenes and stand-in (destroying the old
    /// LineUpManager takes its handlers off the screens' static events), and what the game prints
    /// captured. Commands are the host's own.
    /// </summary>
    public sealed class Session
    {
        readonly StringWriter output = new StringWriter();

        public Session(bool fps = false, bool keepPrefs = false, int seed = 7)
        {
            Clean();
            GameLayer._nextLayerControl = 0;
            if (!keepPrefs) PlayerPrefs.DeleteAll();
            UnityEngine.Random.InitState(seed);
            Console.SetOut(output);
            Host.Start(fps);
        }

        /// <summary>Drops the last game's screens, then every object, so no stale screen stays listed.</summary>
        public static void Clean()
        {
            if (GameObject.Find("FixedRoot") != null) DropScreens();
            StandIn.Reset();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        static void DropScreens() => UIManager.DestroyAll();

        /// <summary>All that the game printed since its start.</summary>
        public string All => output.ToString();

        /// <summary>Runs the commands and returns what they printed.</summary>
        public string Run(params string[] commands)
        {
            int start = output.GetStringBuilder().Length;
            foreach (var c in commands) Host.Execute(c);
            return output.ToString().Substring(start);
        }

        /// <summary>From the start to the mode layer.</summary>
        public static Session AtModes(bool keepPrefs = false)
        {
            var s = new Session(keepPrefs: keepPrefs);
            s.Run("wait 3", "click btnPlay", "wait 1.2");
            return s;
        }
    }
}
