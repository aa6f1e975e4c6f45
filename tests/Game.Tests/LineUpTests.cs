/*
 * Drives the 1010 board game through Session commands and checks the "show" dump, the printed
 * sounds and the bridge messages. The helpers set boards up by reaching into MainGameUI's static
 * cell map and tray slots. Deal swaps a chosen piece into a slot, Fill drops bare chip objects
 * into cells, and Drag turns a slot and a cell into pointer down, move and up commands. Rows cuts
 * the ten board lines out of a dump. PlayerPrefs and Time.timeScale are shared static state that
 * the tests both set and read.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

namespace Game.Tests
{
    public class LineUpTests
    {
        /// <summary>
        /// The best is stored before btn1010 is clicked, so the board's TotalScore starts from it;
        /// the helper then waits 1.5 s before returning.
        /// </summary>
        static Session At1010(int best = 0)
        {
            var s = Session.AtModes();
            PlayerPrefs.SetInt("totalScore1010", best);
            s.Run("click btn1010", "wait 1.5");
            return s;
        }

        /// <summary>
        /// Looks a cell up by row and column digits, so Cell(9, 5) reads the key Image95; this only
        /// works for rows and columns 0 to 9.
        /// </summary>
        static Transform Cell(int r, int c) => MainGameUI.chipGridsDic["Image" + r + c];

        /// <summary>Puts the named piece in a tray slot, as CreateBottomItems does.</summary>
        static void Deal(int slot, string piece)
        {
            var tray = MainGameUI.RaycastImages[slot].transform;
            // Any piece already in the slot is destroyed first, so each slot has a single child
            // and GetChild(0) finds the dealt piece.
            if (tray.childCount > 0) Object.DestroyImmediate(tray.GetChild(0).gameObject);
            var go = UIManager.InstantiatePrefab(piece);
            go.transform.SetParent(tray);
            go.transform.localPosition = Vector3.zero;
            go.transform.localScale = new Vector3(0.6f, 0.6f, 1);
        }

        static void Fill(System.Func<int, int, bool> where)
        {
            for (int r = 0; r < 10; r++)
                for (int c = 0; c < 10; c++)
                    if (where(r, c))
                    {
                        // Each chip is a bare object with an Image and no piece behind it. It is
                        // parented with worldPositionStays false, and the clear test reads the
                        // cell's child count back.
                        var chip = new GameObject("chip", typeof(RectTransform));
                        chip.AddComponent<Image>();
                        chip.transform.SetParent(Cell(r, c), false);
                    }
        }

        /// <summary>Drags the piece in a tray slot so that its first chip lands on cell (r, c).</summary>
        static string Drag(Session s, int slot, int r, int c) =>
            s.Run($"down {-330 + 330 * slot} -700", $"move {-405 + 90 * c} {405 - 90 * r - 120}", "up");

        /// <summary>
        /// Keeps only lines of exactly ten characters made of '#' and '.', since Trim empties those
        /// and nothing else, so the result is the board alone, top row first.
        /// </summary>
        static string Rows(string show) => string.Join("\n", show.Split('\n').Where(l => l.Length == 10 && l.Trim('#', '.') == ""));

        [Fact]
        public void StartShowsAnEmptyBoardTheBestAndThreePieces()
        {
            // The best set before entering shows as TotalScore; the layers line is empty while
            // MainGameUI is the only screen.
            var s = At1010(best: 70);
            string show = s.Run("show");
            Assert.Contains("layers: \nscreens: MainGameUI\n", show);
            Assert.Contains("CurrentScore: 0\nTotalScore: 70\n", show);
            Assert.Equal(string.Join("\n", Enumerable.Repeat("..........", 10)), Rows(show));
            Assert.Matches(@"tray: Item\d_\d Item\d_\d Item\d_\d\n", show);
        }

        [Fact]
        public void PlacingPutsChipsInCellsAndEmptiesTheSlot()
        {
            var s = At1010();
            Deal(0, "Item3_2"); Deal(1, "Item1_0"); Deal(2, "Item1_0");
            // Drag presses at x = -330 + 330 * 0 = -330, y = -700 on slot 0 and releases at x =
            // -405 + 90 * 0 = -405, y = 405 - 630 - 120 = -345 for cell (7, 0). Item3_2 then fills
            // (7, 0), (8, 0) and (8, 1).
            string printed = Drag(s, 0, 7, 0);
            Assert.Contains("sound: 1010_down", printed);
            string show = s.Run("show");
            Assert.EndsWith("#.........\n##........\n..........", Rows(show));
            // A used slot shows as '-'; once the other two pieces are placed below, a fresh set of
            // three is expected.
            Assert.Contains("tray: - Item1_0 Item1_0\n", show);

            Drag(s, 1, 0, 0);
            Drag(s, 2, 0, 9);
            show = s.Run("show");
            Assert.StartsWith("#........#", Rows(show));
            Assert.Matches(@"tray: Item\d_\d Item\d_\d Item\d_\d\n", show);
        }

        [Fact]
        public void DropIsSentBackOffTheBoardOrOverAFilledCell()
        {
            var s = At1010();
            Deal(0, "Item2_0");
            Fill((r, c) => r == 5 && c == 6);
            // Item2_0 covers two cells side by side, which the scoring test relies on. At (5, 5)
            // its second chip meets the filled (5, 6), at (0, 9) it runs past column 9, and row 12
            // is off the board.
            foreach (var (r, c) in new[] { (5, 5), (0, 9), (12, 0) })
            {
                Drag(s, 0, r, c);
                var piece = MainGameUI.RaycastImages[0].transform.GetChild(0);
                Assert.Equal("Item2_0", piece.name);
                // Right after release, a refused piece is back in its slot at tray scale 0.6 and
                // local x 0.
                Assert.Equal((0.6f, 0f), (piece.localScale.x, piece.localPosition.x));
            }
            s.Run("wait 0.5");
            // Half a second later the piece's own chips are back to scale 1, and the one filled
            // cell is still the only '#'.
            Assert.Equal(1f, MainGameUI.RaycastImages[0].transform.GetChild(0).GetChild(0).localScale.x);
            Assert.Equal(1, Rows(s.Run("show")).Count(ch => ch == '#'));
        }

        [Fact]
        public void FullRowsAndColumnsClearAndTheBestIsKept()
        {
            var s = At1010(best: 5);
            Deal(0, "Item1_0");
            // Row 9 is full except column 0, so the single chip dropped at (9, 0) completes it.
            Fill((r, c) => r == 9 && c > 0);
            var color = Cell(9, 5).GetChild(0).GetComponent<Image>().color;
            string printed = Drag(s, 0, 9, 0);
            Assert.Contains("sound: 1010_detection", printed);
            Assert.All(Enumerable.Range(0, 10), c => Assert.Equal(0, Cell(9, c).childCount));
            // One cleared line scores 10, which beats the best of 5, so TotalScore and the saved
            // totalScore1010 both become 10 at once.
            Assert.Contains("CurrentScore: 10\nTotalScore: 10\n", s.Run("show"));
            Assert.Equal(10, PlayerPrefs.GetInt("totalScore1010"));

            s.Run("wait 0.5");
            Assert.DoesNotContain(Object.FindObjectsOfType<Image>(), i => i.name == "chip");
            var bursts = Resources.FindObjectsOfTypeAll<ParticleSystem>().Where(p => p.name == "destroyParticle(Clone)").ToList();
            // Each of the ten cleared cells leaves a destroyParticle burst. Nine of them match the
            // colour sampled from a Fill chip, so one does not.
            Assert.Equal((10, 9), (bursts.Count, bursts.Count(p => p.color.Equals(color))));

            // A new mode screen that keeps PlayerPrefs reads the saved best back.
            Assert.Contains("txBest1010: 10\n", Session.AtModes(keepPrefs: true).Run("show"));
        }

        [Theory]
        [InlineData("Item1_0", false, 10)]
        [InlineData("Item1_0", true, 30)]
        [InlineData("Item2_0", true, 50)]
        [InlineData("Item3_0", true, 80)]
        [InlineData("Item4_0", true, 120)]
        public void ScoreFollowsTheNumberOfClearedLines(string piece, bool columns, int score)
        {
            var s = At1010();
            Deal(0, piece);
            // The digit after Item is used as the piece's width, so Item3_0 gives '3' - '0' = 3.
            int width = piece[4] - '0';
            Fill((r, c) => (r == 0 && c >= width) || (columns && c < width && r > 0));
            Drag(s, 0, 0, 0);
            Assert.Contains($"CurrentScore: {score}\n", s.Run("show"));
            Assert.Equal(string.Join("\n", Enumerable.Repeat("..........", 10)), Rows(s.Run("show")));
        }

        /// <summary>A board with every other cell filled: only a single chip fits anywhere.</summary>
        static Session Checkerboard(string second, int best = 0)
        {
            var s = At1010(best);
            // Cells where r + c is odd are filled, so (0, 0) is free for slot 0's single chip.
            Fill((r, c) => (r + c) % 2 == 1);
            Deal(0, "Item1_0"); Deal(1, second); Deal(2, "Item2_1");
            return s;
        }

        [Fact]
        public void GameOverExactlyWhenNoPieceFits()
        {
            // After the first drop a second Item1_0 is still in the tray, so no lose sound
            // follows. With Item2_0 instead nothing left fits, and 1010_lose plays within 0.1 s.
            var s = Checkerboard("Item1_0");
            Assert.DoesNotContain("1010_lose", Drag(s, 0, 0, 0) + s.Run("wait 0.2"));

            s = Checkerboard("Item2_0");
            Assert.Contains("sound: 1010_lose", Drag(s, 0, 0, 0) + s.Run("wait 0.1"));
        }

        [Fact]
        public void NoMoreMovesLeadsToTheGameOverScreenAndItsButtons()
        {
            var s = Checkerboard("Item2_0", best: 70);
            Drag(s, 0, 0, 0);
            // NO MORE MOVES shows first, and the GameOverUI screen opens on top of MainGameUI
            // about two seconds later.
            Assert.Contains("NoMoreMoves: NO MORE MOVES\n", s.Run("wait 0.3", "show"));
            string show = s.Run("wait 2", "show");
            Assert.Contains("screens: MainGameUI GameOverUI\n", show);
            Assert.Contains("txScore: 0\ntxBestTitle: BEST\ntxBest: 70\n", show);
            Assert.DoesNotContain("txRecord", show);
            Assert.Contains("bridge: 1048579 {\"page\":\"LongGameOver\",\"position\":\"1\"", s.All);

            Assert.Contains("btnResource: soundOff", s.Run("click btnSound", "show"));
            // The sound toggle on the game-over screen also stores isEffectOpen as 0.
            Assert.Equal(0, PlayerPrefs.GetInt("isEffectOpen"));
            Assert.Contains("bridge: 260 ", s.Run("click btnRank"));
            Assert.Contains("bridge: 261 ", s.Run("click btnRate"));

            // Play again restarts on the same screen with score 0, and after a little more time
            // the board is empty.
            show = s.Run("click btnPlay", "wait 0.6", "show");
            Assert.Contains("screens: MainGameUI\nCurrentScore: 0\n", show);
            Assert.Equal(string.Join("\n", Enumerable.Repeat("..........", 10)), Rows(s.Run("wait 0.1", "show")));

            s = Checkerboard("Item2_0");
            Drag(s, 0, 0, 0);
            show = s.Run("wait 2.5", "show");
            // With a best of 0, a score of 0 already shows NEW RECORD here, and the leaderboard
            // message carries it.
            Assert.Contains("txScore: 0\ntxRecord: NEW RECORD\n", show);
            Assert.Contains("bridge: 13631496 {\"category\":\"LEADERBOARD_ID_LINEUP\",\"score\":\"0\"}", s.All);
            Assert.Contains("layers: ModeLayer\n", s.Run("click btnBack", "wait 1.5", "show"));
        }

        [Fact]
        public void PauseScreenStopsTimeAndItsButtonsWork()
        {
            var s = At1010();
            string show = s.Run("click TimeOutBtn", "wait 0.6", "show");
            Assert.Contains("screens: MainGameUI PauseUI\n", show);
            Assert.Contains("btnResource: soundOn", show);
            Assert.Equal(0f, Time.timeScale);

            Assert.Contains("btnResource: soundOff", s.Run("click btnSound", "show"));
            Assert.Contains("btnResource: soundOn", s.Run("click btnSound", "show"));

            Assert.Contains("screens: MainGameUI\n", s.Run("click btnResume", "wait 0.6", "show"));
            Assert.Equal(1f, Time.timeScale);

            // Escape pauses just as TimeOutBtn does, and a second escape closes the pause screen.
            s.Run("key escape", "wait 0.1");
            Assert.Equal(0f, Time.timeScale);
            Assert.Contains("screens: MainGameUI\n", s.Run("key escape", "wait 0.6", "show"));

            Deal(0, "Item1_0");
            Drag(s, 0, 3, 3);
            // btnReply restarts the round: the chip placed at (3, 3) is gone, the score is 0 and
            // the tray is refilled.
            show = s.Run("click TimeOutBtn", "wait 0.6", "click btnReply", "wait 0.6", "show");
            Assert.Contains("screens: MainGameUI\nCurrentScore: 0\n", show);
            Assert.Equal(string.Join("\n", Enumerable.Repeat("..........", 10)), Rows(show));
            Assert.Matches(@"tray: Item\d_\d Item\d_\d Item\d_\d\n", show);

            // btnMenu leaves the board for the mode layer with no screens; the last check shows
            // that pausing still works after re-entering.
            show = s.Run("click TimeOutBtn", "wait 0.6", "click btnMenu", "wait 1.6", "show");
            Assert.Contains("layers: ModeLayer\nscreens: \n", show);

            s.Run("click btn1010", "wait 1.5", "click TimeOutBtn", "wait 0.6");
            Assert.Contains("screens: MainGameUI PauseUI\n", s.Run("show"));
        }
    }
}
