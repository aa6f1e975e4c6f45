/*
 * Runs the game from standard input, one command per line. Main seeds Unity's random generator
 * when --seed is given. It then calls Start, which registers the scene builders, loads scene 0 and
 * runs one frame, and after that hands each line to Execute. Execute splits the line into words,
 * acts through StandIn or the scene's objects, and then advances frames. Show turns the active
 * components into a plain-text picture of what is on screen.
 */
using System;
using System.Globalization;
using System.Linq;
using System.Text;
using UnityEngine;
using UnityEngine.UI;
using XFramework;

namespace GameHost
{
    /// <summary>
    /// The start of the game: does Unity's part. It loads scene 0, runs frames and takes one command a
    /// line: wait S, click NAME, down X Y, move X Y, up, key escape, show. Options: --fps, --seed N.
    /// </summary>
    public static class Host
    {
        public static void Main(string[] args)
        {
            // IndexOf gives -1 when the flag is absent. A --seed with no word after it, or a word
            // that is not an int, throws.
            int seed = Array.IndexOf(args, "--seed");
            if (seed >= 0) UnityEngine.Random.InitState(int.Parse(args[seed + 1]));
            // Start must run before the first command, since it builds and loads scene 0.
            Start(args.Contains("--fps"));
            string line;
            while ((line = Console.ReadLine()) != null) Execute(line);
        }

        public static void Start(bool fps)
        {
            Scenes.showFps = fps;
            Scenes.Register();
            StandIn.LoadScene(0);
            StandIn.Frame();
        }

        public static void Execute(string line)
        {
            // RemoveEmptyEntries keeps runs of spaces from producing empty words, so "click
            // btnPlay" still has btnPlay as its second word.
            string[] w = line.Trim().Split(' ', StringSplitOptions.RemoveEmptyEntries);
            if (w.Length == 0) return;
            switch (w[0])
            {
                case "wait":
                    // The seconds are turned into whole frames. With a frame length of 0.02, "wait
                    // 0.05" gives 2.5, which Math.Round takes to 2 (banker's rounding); "wait 0"
                    // still runs one frame.
                    int frames = Math.Max(1, (int)Math.Round(Number(w[1]) / Time.frameLength));
                    for (int i = 0; i < frames; i++) StandIn.Frame();
                    return;
                case "click":
                    var target = GameObject.Find(w[1]);
                    // The first object with that name is searched, itself included, for a Button
                    // anywhere below it.
                    var button = target == null ? null : target.GetComponentInChildren<Button>();
                    if (button == null) Console.WriteLine("nothing to click: " + w[1]);
                    else button.onClick.Invoke();
                    break;
                case "down":
                    StandIn.PressPointer(new Vector2(Number(w[1]), Number(w[2])));
                    break;
                case "move":
                    // Only the pointer position changes here; no press or release is sent.
                    Input.mousePosition = new Vector3(Number(w[1]), Number(w[2]));
                    break;
                case "up":
                    StandIn.ReleasePointer();
                    break;
                case "key":
                    // Every "key" command presses escape, whatever word follows it.
                    StandIn.PressEscape();
                    break;
                case "show":
                    // The frame runs before printing, so the output shows the state after that
                    // frame.
                    StandIn.Frame();
                    Console.Write(Show());
                    return;
                default:
                    Console.WriteLine("unknown command: " + line);
                    return;
            }
            // Commands that break out of the switch get one frame, so their effects are applied
            // before the next line.
            StandIn.Frame();
        }

        static float Number(string s) => float.Parse(s, CultureInfo.InvariantCulture);

        /// <summary>What a player sees: open layers and screens, visible texts and override sprites,
        /// the frame's OnGUI labels, and the 1010 board with its tray while it is open.</summary>
        public static string Show()
        {
            // FindObjectsOfTypeAll also returns inactive objects, so only those active in the
            // hierarchy are kept.
            var all = Resources.FindObjectsOfTypeAll<Component>().Where(c => c.gameObject.activeInHierarchy).ToList();
            var sb = new StringBuilder();
            sb.AppendLine("layers: " + string.Join(" ", all.OfType<XLayer>().Select(l => l.name)));
            // Screens are direct children of FixedRoot or NormalRoot; children of PopupRoot are
            // not listed.
            var screens = all.OfType<RectTransform>().Where(t => t.parent != null && (t.parent.name == "FixedRoot" || t.parent.name == "NormalRoot"));
            sb.AppendLine("screens: " + string.Join(" ", screens.Select(t => t.name)));
            foreach (var text in all.OfType<Text>().Where(t => t.enabled)) sb.AppendLine(text.name + ": " + text.text);
            foreach (var image in all.OfType<Image>().Where(i => i.enabled && i.overrideSprite != null)) sb.AppendLine(image.name + ": " + image.overrideSprite.name);
            foreach (var label in StandIn.labels) sb.AppendLine("label:" + label);
            var grid = GameObject.Find("TopGrid");
            if (grid != null)
            {
                // The board is 10 by 10 cells named Image plus row and column digits, as in
                // Image37. A cell with any child prints '#', otherwise '.'.
                for (int r = 0; r < 10; r++)
                    sb.AppendLine(new string(Enumerable.Range(0, 10).Select(c => grid.transform.Find("Image" + r + c).childCount > 0 ? '#' : '.').ToArray()));
                // Each of the three tray slots, RaycastImage0 to 2, shows the name of its first
                // child, or '-' when empty.
                sb.AppendLine("tray: " + string.Join(" ", Enumerable.Range(0, 3)
                    .Select(i => GameObject.Find("RaycastImage" + i).transform)
                    .Select(slot => slot.childCount > 0 ? slot.GetChild(0).name : "-")));
            }
            return sb.ToString();
        }
    }
}
