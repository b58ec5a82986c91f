/*
 * Plays Klondike and other deals from the program's start by building pad scripts, arranging piles
 * through reflection at the "# arrange" line, then checking the sprite and text lines printed at
 * each screen command. Pad turns target screen points into timed stick pushes and keeps its own
 * record of where the cursor stands. Lay writes card names into a pile's fields and stores the
 * pile back into the game. Pick pages and steps through the game list to start a chosen game, and
 * Seconds reads the clock line back as a count.
 */
using System;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;
using Xunit;

namespace WinSolitaire.Tests
{
    /// <summary>
    /// Foundations, the stock, undo and the screen mode, played through the pad from the
    /// program's start.
    /// </summary>
    public class FoundationStockUndoTests
    {
        /// <summary>
        /// Y on a column sends its card up for a score of 2. Holding the right shoulder for 40
        /// frames lifts AceH and TwoS, bringing the score to 6. After X, whose mini menu shows in
        /// the third screen, A on the stock sends ThreeS straight over TwoS, leaving the waste
        /// space empty and the score at 8.
        /// </summary>
        [Fact]
        public void YShoulderAndAutoModeSendCardsUpScoringTwoEach()
        {
            // The arrange line runs after the deal's 120-frame wait, and the Pad constructor then
            // parks the cursor at the corner.
            Pad pad = new Pad(GameRun.ToGameList + "press A\nwait 120\n" + GameRun.ArrangeLine + "\n");
            // (346, 228) lies over the card laid on Position1; from the corner that is 46 frames
            // across and 30 down.
            pad.To(346, 228).Add("press Y\nwait 5\nscreen\n");
            pad.Add("down RightShoulder\nwait 40\nup RightShoulder\nwait 5\nscreen\n");
            // (256, 93) lies over the stock, which is drawn at 220 45.
            pad.Add("press X\nwait 2\n").To(256, 93).Add("press A\nwait 10\nscreen\n");
            GameRun run = new GameRun().Play(pad.Script, game =>
            {
                // Seven columns and a two-card stock are laid, every card face up, with ThreeS on
                // top of the stock.
                Lay(game, "Position1", "AceS");
                Lay(game, "Position2", "AceH");
                Lay(game, "Position3", "TwoS");
                Lay(game, "Position4", "ThreeH");
                Lay(game, "Position5", "KingC");
                Lay(game, "Position6", "KingD");
                Lay(game, "Position7", "QueenC");
                Lay(game, "Stock", "ThreeS", "FourD");
            });

            string[] screens = run.Screens();
            // 580 45 is the first foundation's spot, and the text at 620 618 is the score.
            Assert.Contains("/AceS 580 45\n", screens[0]);
            Assert.Contains("text 620 618 2\n", screens[0]);
            Assert.Contains("/AceH 670 45\n", screens[1]);
            Assert.Contains("/TwoS 580 45\n", screens[1]);
            Assert.Contains("/ThreeH 580 180\n", screens[1]);
            Assert.Contains("text 620 618 6\n", screens[1]);
            Assert.Contains("sprite RadialMenu/MiniMenuLeft", screens[2]);
            Assert.Contains("/ThreeS 580 45\n", screens[2]);
            Assert.Contains("sprite CardImages/CardSpace 310 45\n", screens[2]);
            Assert.Contains("text 620 618 8\n", screens[2]);
        }

        [Fact]
        public void AutoModeForcedOnInSpiderIsOffInTheNextKlondike()
        {
            // The list reopens at Spider's row; one row up puts Klondike at the top, four rows
            // above the cursor and ten above OK.
            string klondike = "press Start\nwait 10\npress DPadRight\npress A\nwait 30\ntrigger left 1\nwait 3\ntrigger left 0\nwait 2\n"
                + string.Concat(Enumerable.Repeat("press DPadUp\nwait 2\n", 4)) + "press A\nwait 2\n"
                + string.Concat(Enumerable.Repeat("press DPadDown\nwait 2\n", 10)) + "press A\nwait 120\n";
            // Pick(20) starts Spider; the Klondike dealt after it, arranged here, must not inherit
            // Spider's forced auto mode.
            GameRun run = new GameRun().Play(GameRun.ToGameList + Pick(20) + klondike + GameRun.ArrangeLine + "\nwait 60\nscreen\n",
                game => Lay(game, "Position1", "AceS"));

            string screen = run.Screens()[0];
            // A stock still drawn full at 220 45 and AceS still in its column at 310 180, 60
            // frames on, show nothing went up by itself.
            Assert.Contains("sprite CardImages/Backs/IndCardBack 220 45\n", screen);
            Assert.Contains("/AceS 310 180\n", screen);
        }

        [Fact]
        public void StockTurnsThreeOntoTheWasteAndTurnsBack()
        {
            Pad pad = new Pad(GameRun.ToGameList + Pick(11) + GameRun.ArrangeLine + "\n");
            pad.To(256, 93).Add("press A\nwait 5\nscreen\npress A\nwait 5\nscreen\npress A\nwait 5\nscreen\n");
            // TwoC is the stock's top card, and four cards leave one over after a turn of three.
            GameRun run = new GameRun().Play(pad.Script, game => Lay(game, "Stock", "TwoC", "ThreeC", "FourC", "FiveC"));

            string[] screens = run.Screens();
            // The first A turns three cards: FourC shows at an x starting with 3, and FiveC, still
            // in the stock, is drawn at no y of 45.
            Assert.Contains("/FourC 3", screens[0]);
            Assert.DoesNotMatch("/FiveC \\d+ 45\n", screens[0]);
            // The second A turns the last card, and the empty stock shows StockContinue in its
            // place.
            Assert.Contains("/FiveC 310 45\n", screens[1]);
            Assert.Contains("sprite CardImages/StockContinue 220 45\n", screens[1]);
            // The third A turns the waste back into the stock, so the back returns and the waste
            // space is empty.
            Assert.Contains("sprite CardImages/Backs/IndCardBack 220 45\n", screens[2]);
            Assert.Contains("sprite CardImages/CardSpace 310 45\n", screens[2]);
        }

        [Fact]
        public void LeftShoulderTakesBackStockTurnAndMoveWithPenalty()
        {
            Pad pad = new Pad(GameRun.ToGameList + "press A\nwait 120\n" + GameRun.ArrangeLine + "\n");
            // Y sends AceS up, then A at the stock turns cards onto the waste.
            pad.To(346, 228).Add("press Y\nwait 5\n").To(256, 93).Add("press A\nwait 5\nscreen\n");
            // The first left-shoulder press takes back the stock turn.
            pad.Add("down LeftShoulder\nwait 2\nup LeftShoulder\nwait 5\nscreen\n");
            // The second press takes back the AceS move; the longer wait lets it settle before the
            // screen.
            pad.Add("down LeftShoulder\nwait 2\nup LeftShoulder\nwait 30\nscreen\n");
            GameRun run = new GameRun().Play(pad.Script, game => Lay(game, "Position1", "AceS"));

            string[] screens = run.Screens();
            Assert.Contains("/AceS 580 45\n", screens[0]);
            Assert.DoesNotContain("sprite CardImages/CardSpace 310 45\n", screens[0]);
            Assert.Contains("sprite CardImages/CardSpace 310 45\n", screens[1]);
            // The takeback costs at least five seconds on the clock.
            Assert.True(Seconds(screens[1]) >= Seconds(screens[0]) + 5);
            Assert.Contains("/AceS 310 180\n", screens[2]);
            // After both takebacks the score line reads -1.
            Assert.Contains(" 618 -1\n", screens[2]);
        }

        [Fact]
        public void CardDroppedWhereAnEarlierGamesFifthFoundationLayStaysPut()
        {
            // Forty Thieves leaves F5 to F8 placed; Klondike, dealt next, uses only F1 to F4. The
            // list reopens with the cursor on Klondike's row, six rows above OK.
            StringBuilder klondike = new StringBuilder("press Start\nwait 10\npress DPadRight\npress A\nwait 30\npress A\nwait 2\n");
            for (int row = 0; row < 6; row++)
            {
                klondike.Append("press DPadDown\nwait 2\n");
            }
            Pad pad = new Pad(GameRun.ToGameList + Pick(6) + klondike + "press A\nwait 120\n" + GameRun.ArrangeLine + "\n");
            // A is held down over AceS, the cursor travels to (1170, 80), where the earlier game's
            // fifth foundation lay, and A is released there.
            pad.To(346, 228).Add("down A\nwait 5\n").To(1170, 80).Add("wait 5\nup A\nwait 40\nscreen\n");
            GameRun run = new GameRun().Play(pad.Script, game => Lay(game, "Position1", "AceS"));

            string screen = run.Screens()[0];
            // The card goes back to its column and the score stays 0.
            Assert.Contains("/AceS 310 180\n", screen);
            Assert.Contains("text 620 618 0\n", screen);
        }

        [Fact]
        public void WidescreenOptionMovesTheLayoutInPlay()
        {
            string tick = "press DPadUp\nwait 2\npress DPadUp\nwait 2\npress DPadUp\nwait 2\npress DPadUp\nwait 2\n"
                + "press A\nwait 5\npress Start\nwait 20\npress Start\nwait 30\nscreen\n";
            string options = "press Start\nwait 20\ndown DPadLeft\nwait 3\npress A\nup DPadLeft\nwait 40\n";
            string nextPage = "trigger right 1\nwait 3\ntrigger right 0\nwait 3\n";
            // options opens the options pages; the first pass pages once before tick toggles a
            // box, and the second pass toggles it again.
            GameRun run = new GameRun().Play(GameRun.ToGameList + "press A\nwait 120\n" + options + nextPage + tick + options + tick);

            string[] screens = run.Screens();
            // After the first toggle the stock is at 60 45 and the waste space at 420 45. After
            // the second, each is 160 pixels further right, at 220 and 580.
            Assert.Contains("sprite CardImages/Backs/IndCardBack 60 45\n", screens[0]);
            Assert.Contains("sprite CardImages/CardSpace 420 45\n", screens[0]);
            Assert.Contains("sprite CardImages/Backs/IndCardBack 220 45\n", screens[1]);
            Assert.Contains("sprite CardImages/CardSpace 580 45\n", screens[1]);
        }

        [Theory]
        [InlineData(16)] // Osmosis
        [InlineData(17)] // Peek
        public void OsmosisFoundationTakesOnlyRanksInThePreviousOneAndRefusesUndo(int index)
        {
            Pad pad = new Pad(GameRun.ToGameList + Pick(index) + GameRun.ArrangeLine + "\n");
            // Y is pressed at three rows, working upward: (456, 396) is over AceH, (456, 280) over
            // SixH and (456, 164) over FiveH.
            pad.To(456, 396).Add("press Y\nwait 5\n").To(456, 280).Add("press Y\nwait 5\n").To(456, 164).Add("press Y\nwait 5\n");
            // The left shoulder is held for 20 frames; the screen must still show the moves that
            // were made.
            pad.Add("down LeftShoulder\nwait 20\nup LeftShoulder\nwait 5\nscreen\n");
            GameRun run = new GameRun().Play(pad.Script, arranged =>
            {
                // F1 holds FiveS over AceS, so the ranks 5 and A lie in the first foundation.
                Lay(arranged, "F1Pile", "FiveS", "AceS");
                GameRun.Set(arranged, "F1Suit", "Spades");
                GameRun.Set(arranged, "F1Base", 1);
                Lay(arranged, "Position1", "FiveH");
                Lay(arranged, "Position2", "SixH");
                Lay(arranged, "Position3", "AceH");
                Lay(arranged, "Position4", "KingC");
            });

            string[] screens = run.Screens();
            // SixH stays in its row because no 6 lies in F1, while FiveH leaves its row because F1
            // holds a 5.
            Assert.Contains("/SixH 420 232\n", screens[0]);
            Assert.DoesNotContain("/FiveH 420 116\n", screens[0]);
            Assert.Contains("/FiveH ", screens[0]);
            Assert.Contains("text 620 618 6\n", screens[0]);
        }

        /// <summary>
        /// Chooses a game on the list, which opens scrolled to index 6 (Klondike less four), and
        /// starts it.
        /// </summary>
        internal static string Pick(int gameIndex)
        {
            StringBuilder script = new StringBuilder();
            int listIndex = 6;
            // Each right-trigger press moves the list's top row down by one game, stopping once
            // the chosen game is within nine rows of the top; Pick(20) takes five presses and
            // leaves row 11 at the top.
            for (; listIndex < gameIndex - 9; listIndex++)
            {
                script.Append("trigger right 1\nwait 3\ntrigger right 0\nwait 2\n");
            }
            // steps is the count of rows from the game down to ten rows below the top, which the
            // Spider test's note puts at OK: Pick(20) gives 10 - 9 = 1, Pick(11) gives 10 - 5 = 5,
            // and Pick(6) gives 10.
            int steps = 10 - (gameIndex - listIndex);
            for (int i = 0; i < steps; i++)
            {
                script.Append("press DPadUp\nwait 2\n");
            }
            // A on the game's row picks it; the same count of downs then returns, and the last A
            // starts the deal with 120 frames to settle.
            script.Append("press A\nwait 2\n");
            for (int i = 0; i < steps; i++)
            {
                script.Append("press DPadDown\nwait 2\n");
            }
            return script.Append("press A\nwait 120\n").ToString();
        }

        private static int Seconds(string screen)
        {
            // Turns the clock line's h:m:s into seconds, so 0:01:05 gives 65. With no clock line
            // the groups are empty and int.Parse throws.
            Match time = Regex.Match(screen, "text 600 643 (\\d+):(\\d+):(\\d+)\n");
            return int.Parse(time.Groups[1].Value) * 3600 + int.Parse(time.Groups[2].Value) * 60 + int.Parse(time.Groups[3].Value);
        }

        /// <summary>
        /// Lays face-up cards on a pile, the top card first.
        /// </summary>
        internal static void Lay(Game1 game, string pile, params string[] cards)
        {
            // The pile comes back as an object. If its type is a struct this is a boxed copy, and
            // the edits reach the game only through the Set at the end.
            object box = GameRun.Get<object>(game, pile);
            Type type = box.GetType();
            string[] order = (string[])type.GetField("PackOrder").GetValue(box);
            int[] status = (int[])type.GetField("PackStatus").GetValue(box);
            // Only the first cards.Length slots are written, and TotalCards hides any later ones.
            // An empty cards array throws at cards[0], and more names than the arrays hold also
            // throw.
            for (int i = 0; i < cards.Length; i++)
            {
                order[i] = cards[i];
                status[i] = 3;
            }
            type.GetField("TotalCards").SetValue(box, cards.Length);
            // TopCard is taken from cards[0] and BaseCard from the last name, each converted by
            // the game's own ChooseCard method.
            type.GetField("TopCard").SetValue(box, GameRun.Call(game, "ChooseCard", cards[0]));
            type.GetField("BaseCard").SetValue(box, GameRun.Call(game, "ChooseCard", cards[cards.Length - 1]));
            GameRun.Set(game, pile, box);
        }

        /// <summary>
        /// Builds a script that moves the free cursor with the left stick at full push (7.5 pixels
        /// a frame), starting from the top left corner.
        /// </summary>
        internal class Pad
        {
            private readonly StringBuilder script = new StringBuilder();
            /// <summary>
            /// x and y are where the script has taken the cursor, counted from the corner in whole
            /// frames of 7.5 pixels.
            /// </summary>
            private float x;
            private float y;

            public Pad(string start)
            {
                // A full up-left push for 130 frames parks the cursor in the corner, where x and y
                // are 0, and the stick is then released for one frame.
                script.Append(start).Append("stick left -1 1\nwait 130\nstick left 0 0\nwait 1\n");
            }

            public string Script
            {
                get { return script.ToString(); }
            }

            public Pad Add(string lines)
            {
                script.Append(lines);
                return this;
            }

            public Pad To(float toX, float toY)
            {
                // Frame counts are rounded, so from (0, 0) To(346, 228) takes 46 frames across and
                // 30 down.
                int across = (int)Math.Round((toX - x) / 7.5f);
                int down = (int)Math.Round((toY - y) / 7.5f);
                if (across != 0)
                {
                    // Each axis is pushed separately at full stick, for as many frames as it
                    // needs.
                    script.Append("stick left " + Math.Sign(across) + " 0\nwait " + Math.Abs(across) + "\n");
                }
                if (down != 0)
                {
                    // The stick's y is negated, so a positive down, toward larger screen y, pushes
                    // the stick to -1.
                    script.Append("stick left 0 " + -Math.Sign(down) + "\nwait " + Math.Abs(down) + "\n");
                }
                script.Append("stick left 0 0\nwait 1\n");
                // The position advances by the frames actually pushed, so rounding does not build
                // up: from (345, 225), To(256, 93) gives -12 and -18 frames and ends at (255, 90).
                x += across * 7.5f;
                y += down * 7.5f;
                return this;
            }
        }
    }
}
