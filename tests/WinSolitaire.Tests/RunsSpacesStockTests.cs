/*
 * Plays whole games from the program's start through scripted pad input and checks the drawn
 * screens. An emptied column is tested against each game's space rule, a complete King-to-Ace run
 * against its trip to the foundation and its undo, and the stock against its turns, redeals and
 * line deal. Each test builds a Pad script, with To taking a screen point and Add appending raw
 * commands, and plays it in a GameRun whose callback lays chosen cards before play. Assertions
 * match sprite lines, each an image path with x and y, in the screens captured at every screen
 * command, in script order.
 */
using System;
using System.Linq;
using System.Text.RegularExpressions;
using Xunit;
using static WinSolitaire.Tests.FoundationStockUndoTests;

namespace WinSolitaire.Tests
{
    /// <summary>
    /// Empty columns, full-suit foundations, the stock's turns and line deals, played through the
    /// pad from the program's start.
    /// </summary>
    public class RunsSpacesStockTests
    {
        /// <summary>
        /// Ends every drag: it releases A, lets the move settle for 40 waits and captures one
        /// screen, so each drag in a test adds exactly one entry to Screens.
        /// </summary>
        private const string Drop = "wait 5\nup A\nwait 40\nscreen\n";

        [Theory]
        [InlineData(10, 310, 90, false)] // Klondike: a King only
        [InlineData(20, 210, 85, true)] // Spider: any card
        public void EmptyColumnTakesWhatTheSpaceRuleAllows(int index, int left, int step, bool anyCard)
        {
            // The six leaves column 1 for the seven in column 3; the black five would fit the six.
            Pad pad = new Pad(GameRun.ToGameList + Pick(index) + GameRun.ArrangeLine + "\n");
            // A column's cards lie at x left + column * step and y 180, and adding 36 with y 228
            // aims inside the card. This first drag moves the six from column 1 onto the seven in
            // column 3, which empties column 1.
            pad.To(left + 36, 228).Add("down A\nwait 5\n").To(left + 2 * step + 36, 228).Add(Drop);
            pad.To(left + step + 36, 228).Add("down A\nwait 5\n").To(left + 36, 228).Add(Drop);
            // Third drag, the King from column 4 to column 1. In Klondike (left 310, step 90)
            // column 1 is still empty, so the King lands at x 310. In Spider the five fills it, so
            // the King cannot go there and stays at 210 + 3 * 85 = 465.
            pad.To(left + 3 * step + 36, 228).Add("down A\nwait 5\n").To(left + 36, 228).Add(Drop);
            GameRun run = new GameRun().Play(pad.Script, game =>
            {
                Lay(game, "Position1", "SixH");
                Lay(game, "Position2", "FiveS");
                Lay(game, "Position3", "SevenC");
                Lay(game, "Position4", "KingD");
            });

            string[] screens = run.Screens();
            Assert.DoesNotContain("/SixH " + left + " 180\n", screens[0]);
            Assert.Contains("/SixH " + (left + 2 * step) + " ", screens[0]);
            Assert.Contains("/FiveS " + (anyCard ? left : left + step) + " 180\n", screens[1]);
            Assert.DoesNotContain("/FiveS " + (anyCard ? left + step : left) + " 180\n", screens[1]);
            Assert.Contains("/KingD " + (anyCard ? left + 3 * step : left) + " 180\n", screens[2]);
        }

        [Theory]
        [InlineData(20, 210, 85, 380)] // Spider
        [InlineData(19, 310, 90, 580)] // Scorpion
        public void CompleteKingToAceRunGoesUpScoringTwoACard(int index, int left, int step, int foundation)
        {
            Pad pad = new Pad(GameRun.ToGameList + Pick(index) + GameRun.ArrangeLine + "\n");
            pad.To(left + step + 36, 228).Add("down A\nwait 5\n").To(left + 36, 300).Add(Drop);
            pad.Add("down LeftShoulder\nwait 2\nup LeftShoulder\nwait 30\nscreen\n");
            GameRun run = new GameRun().Play(pad.Script, game =>
            {
                // Under the run lie a face-up four and a face-down nine.
                Lay(game, "Position1", Spades.Skip(1).Concat(new[] { "FourH", "NineC" }).ToArray());
                // Index 13 is the NineC: the twelve spades from Two to King come first, then the
                // FourH at 12. Setting its status to 0 gives the face-down nine that the comment
                // above names.
                GameRun.Get<int[]>(GameRun.Get<object>(game, "Position1"), "PackStatus")[13] = 0;
                Lay(game, "Position2", "AceS");
            });

            string[] screens = run.Screens();
            Assert.Contains("/KingS " + foundation + " 45\n", screens[0]);
            Assert.Contains("sprite CardImages/Backs/IndCardBack " + left + " 180\n", screens[0]);
            Assert.DoesNotContain("/AceS " + (left + step) + " 180\n", screens[0]);
            // The score row at y 618 reads 26, two points for each of the thirteen cards.
            Assert.Contains(" 618 26\n", screens[0]);
            // Undone, the suit and the move before it come back over the same two cards.
            Assert.Contains("/AceS " + (left + step) + " 180\n", screens[1]);
            Assert.Contains("sprite CardImages/Backs/IndCardBack " + left + " 180\n", screens[1]);
            Assert.Matches("/FourH " + left + " \\d+\n", screens[1]);
        }

        [Fact]
        public void FortyThievesTurnsItsWholeStockAndThenRefusesARedeal()
        {
            Pad pad = new Pad(GameRun.ToGameList + Pick(6));
            // Presses A on the stock 64 times, once per card of the Forty Thieves stock, and takes
            // a screen. It then presses once more for a redeal and screens again; both screens
            // must show the ban sign at the stock and a card on the waste.
            pad.To(161, 93).Add(string.Concat(Enumerable.Repeat("press A\n", 64)) + "wait 5\nscreen\npress A\nwait 5\nscreen\n");
            GameRun run = new GameRun().Play(pad.Script);

            foreach (string screen in run.Screens())
            {
                Assert.Contains("sprite CardImages/CardSpaceBan 125 45\n", screen);
                Assert.Matches("/\\w+ 210 45\n", screen);
            }
        }

        [Theory]
        [InlineData(10, 220, 310, 3)] // Klondike: no limit
        [InlineData(18, 310, 398, 2)] // Rainbow: twice
        [InlineData(13, 220, 295, 0)] // Maria: never
        public void StockTurnsOneCardAndTurnsBackOnlyAsOftenAsTheGameAllows(int index, int stock, int waste, int turnsBack)
        {
            // Each cycle turns the second card, then tries to turn the waste back.
            string cycle = "press A\nwait 5\npress A\nwait 5\nscreen\npress A\nwait 5\n";
            Pad pad = new Pad(GameRun.ToGameList + Pick(index) + GameRun.ArrangeLine + "\n");
            pad.To(stock + 36, 93).Add("press A\nwait 5\nscreen\n" + cycle + cycle + cycle);
            GameRun run = new GameRun().Play(pad.Script, game => Lay(game, "Stock", "TwoC", "ThreeC"));

            string[] screens = run.Screens();
            Assert.Contains("/TwoC " + waste + " 45\n", screens[0]);
            Assert.DoesNotContain("/ThreeC " + waste + " 45\n", screens[0]);
            // screens[turn] follows the turn-back attempt of cycle turn. Rainbow allows 2, so an
            // empty waste space shows at x 398 in screens 1 and 2, and the ThreeC is still at 398
            // in screen 3.
            for (int turn = 1; turn <= 3; turn++)
            {
                if (turn <= turnsBack)
                    Assert.Contains("sprite CardImages/CardSpace " + waste + " 45\n", screens[turn]);
                else
                    Assert.Contains("/ThreeC " + waste + " 45\n", screens[turn]);
            }
        }

        [Fact]
        public void SpiderStockDealsALineOntoEveryColumnAndLeftShoulderTakesItBack()
        {
            Pad pad = new Pad(GameRun.ToGameList + Pick(20) + GameRun.ArrangeLine + "\n");
            pad.To(246, 93).Add("screen\npress A\nwait 10\nscreen\n");
            pad.Add("down LeftShoulder\nwait 2\nup LeftShoulder\nwait 5\nscreen\npress A\nwait 10\nscreen\n");
            GameRun run = new GameRun().Play(pad.Script, game => Lay(game, "Stock", Hearts.Take(10).ToArray()));

            string[] screens = run.Screens();
            foreach (int deal in new[] { 1, 3 })
                for (int column = 0; column < 10; column++)
                    Assert.Matches("/" + Hearts[column] + " " + (210 + 85 * column) + " (?!45\n)\\d+\n", screens[deal]);
            // Undone, the columns are as before the deal and the ten are back in the stock (a
            // second back shows past five cards, a third past ten); the first undo costs 5 seconds.
            Assert.Equal(Columns(screens[0]), Columns(screens[2]));
            Assert.Contains("sprite CardImages/Backs/IndCardBack 210 44\n", screens[2]);
            Assert.DoesNotContain("IndCardBack 208 43", screens[2]);
            Assert.True(Clock(screens[2]) >= Clock(screens[1]) + 5);
            Assert.Contains("text 620 618 0\n", screens[2]);
        }

        /// <summary>
        /// Joins every sprite line whose y has three digits. This leaves out the stock row at y 44
        /// and 45 and any cursor, so only the columns' cards, in drawing order, are compared.
        /// </summary>
        private static string Columns(string screen)
        {
            return string.Concat(Regex.Matches(screen, "sprite CardImages/(?!cursor)\\S+ \\d+ \\d{3}\n").Select(m => m.Value));
        }

        private static double Clock(string screen)
        {
            return TimeSpan.Parse(Regex.Match(screen, "text 600 643 (\\S+)\n").Groups[1].Value).TotalSeconds;
        }

        private static readonly string[] Spades =
        {
            "AceS", "TwoS", "ThreeS", "FourS", "FiveS", "SixS", "SevenS", "EightS", "NineS", "TenS", "JackS", "QueenS", "KingS"
        };

        /// <summary>
        /// Derived from Spades by trimming the trailing S and adding H, so SixS becomes SixH; the
        /// order stays Ace to King.
        /// </summary>
        private static readonly string[] Hearts = Spades.Select(card => card.TrimEnd('S') + "H").ToArray();
    }
}
