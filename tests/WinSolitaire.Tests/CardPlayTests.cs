using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;
using Xunit;

namespace WinSolitaire.Tests
{
    public class CardPlayTests
    {
        [Fact]
        public void GameListScrollsMarksAndDealsTheMarkedGame()
        {
            string script = GameRun.ToGameList
                + "screen\n"
                // The right trigger scrolls to the end of the list, which ends with Mrs Mop.
                + "trigger right 1\nwait 240\ntrigger right 0\nwait 2\nscreen\n"
                // The D-pad snaps up to the last row, then the stick one row higher, to Yukon.
                + "press DPadUp\nwait 3\nscreen\nstick left 0 1\nwait 3\nstick left 0 0\nwait 3\npress A\nwait 3\nscreen\n"
                // Down to OK, left to the scroll down button, left to the scroll up button.
                + "press DPadDown\nwait 3\npress DPadDown\nwait 3\npress DPadLeft\nwait 3\npress A\nwait 3\npress DPadLeft\nwait 3\npress A\nwait 3\npress A\nwait 3\nscreen\n"
                // The left trigger scrolls back one row.
                + "trigger left 1\nwait 2\ntrigger left 0\nwait 3\nscreen\n"
                // Right twice is OK, and A there deals the marked game.
                + "press DPadRight\nwait 3\npress DPadRight\nwait 3\npress A\nwait 60\nscreen\n";
            GameRun run = new GameRun().Play(script);
            string[] screens = run.Screens();

            Assert.Contains("sprite CardImages/cursor1 637 410\n", screens[0]);
            Assert.Equal(Rows(19), ListRows(screens[1]));
            Assert.Contains("sprite CardImages/cursor1 610 364\n", screens[2]);
            Assert.Contains("sprite CardImages/cursor1 610 340\n", screens[3]);
            Assert.Contains("sprite MenuImages/GameSelMark 600 340\n", screens[3]);
            Assert.Contains("text 650 264 Game:      Yukon\n", screens[3]);
            Assert.Contains("text 650 288 Win Ratio:  1 in 5\n", screens[3]);
            Assert.Contains("text 650 312 Difficulty:  Medium\n", screens[3]);
            // Scroll down is refused at the end; scroll up twice leaves the list at 17.
            Assert.Contains("sprite CardImages/cursor1 475 410\n", screens[4]);
            Assert.Equal(Rows(17), ListRows(screens[4]));
            Assert.Equal(Rows(16), ListRows(screens[5]));
            // Yukon's seven piles, 6 down to 0 cards face down (an ace on top may go up at once).
            Assert.Matches("^d6u[45] d5u[45] d4u[45] d3u[45] d2u[45] d1u[45] d0u[01]$", Layout(screens[6]).Split(" | ")[1]);
            Assert.Contains("<lastgameplayed>Yukon</lastgameplayed>", run.File("WSOptions", "TesterGameOptions.xml"));
        }

        [Fact]
        public void EveryCardGameDealsItsLayout()
        {
            // A seeded shuffle makes each deal, and any ace the game plays at once, the same.
            StringBuilder script = new StringBuilder(GameRun.ToGameList + GameRun.ArrangeLine + "\n");
            // The list opens at row 6 with the cursor on OK; scroll to the top first.
            script.Append("trigger left 1\nwait 100\ntrigger left 0\nwait 2\n");
            int scroll = 0;
            int snap = 11;
            List<string> games = new List<string>();
            for (int index = 1; index < 29; index++)
            {
                string game = GameNames[index];
                if (game == "Memory" || game == "Memory Hard")
                    continue;
                games.Add(game);
                script.Append(Choose(index, ref scroll, ref snap));
                script.Append("press A\nwait 60\nscreen\n");
                // The pause menu's Game Type slot opens the list again with the cursor on row 5.
                script.Append("press Start\nwait 30\ndown DPadRight\nwait 5\npress A\nup DPadRight\nwait 40\n");
                snap = 5;
            }
            GameRun run = new GameRun().Play(script.ToString(), game => GameRun.Set(game, "rand", new Random(7)));
            string[] screens = run.Screens();

            // Each pile as drawn: stock, waste, cells and foundations above, the tableau below, with
            // the cards under each top card face down or face up as the deal function gives them.
            StringBuilder found = new StringBuilder();
            for (int n = 0; n < games.Count; n++)
                found.Append(games[n] + ": " + Layout(screens[n]) + "\n");
            string expected =
                "Batsford: d5u0 s s s s s s s s s | d9u1 d8u1 d7u1 d6u1 d5u1 d4u1 d3u1 d2u1 d1u1 d0u1\n" +
                "Beleaguered Castle: d0u1 d0u1 d0u1 d0u1 d0u1 d0u1 d0u1 d0u1 d0u1 d0u1 d0u1 d0u1 d0u1 | d0u3 d0u3 d0u3 d0u3 d0u3 d0u3 d0u3 d0u3 d0u3 d0u3 d0u3 d0u3 d0u3\n" +
                "Board: s s s s | d0u6 d0u6 d0u5 d0u5 d0u5 d0u5 d0u5 d0u5 d0u5 d0u5\n" +
                "Canfield: d5u0 s d0u1 s s s | d0u13 d0u1 d0u1 d0u1 d0u1\n" +
                "Easthaven: d5u0 s s s s | d2u1 d2u1 d2u1 d2u1 d2u1 d2u1 d2u1\n" +
                "Forty Thieves: d5u0 s s s s s s s s s | d0u5 d0u5 d0u5 d0u5 d0u5 d0u5 d0u5 d0u5 d0u5 d0u5\n" +
                "FreeCell: s s s s s s s s | d0u7 d0u7 d0u7 d0u7 d0u6 d0u6 d0u6 d0u6\n" +
                "Joker Forty Thieves: d5u0 s s s s s s s s s | d0u5 d0u5 d0u5 d0u5 d0u5 d0u5 d0u5 d0u5 d0u5 d0u5\n" +
                "King Albert: s s s s | d8u1 d7u1 d6u1 d5u1 d4u1 d3u2 d0u1 d2u2 d0u1 d1u2 d0u1 d0u2\n" +
                "Klondike: d5u0 s s s s s | d6u1 d5u1 d4u1 d3u1 d2u1 d1u1 d0u1\n" +
                "Klondike by Threes: d5u0 s s s s s | d6u1 d5u1 d4u1 d3u1 d2u1 d1u1 d0u1\n" +
                "Legion: d4u0 s s s s s | d0u1 d1u2 d2u3 d3u4 d3u4 d2u3 d1u2 d0u1\n" +
                "Maria: d5u0 s s s s s s s s s | d0u5 d0u5 d0u5 d0u5 d0u5 d0u5 d0u5 d0u5 d0u5\n" +
                "Osmosis: d5u0 s d1u0 d1u0 d1u0 d0u1 d0u1 | d3u0 d3u0 d3u0 d0u3 s\n" +
                "Peek: d5u0 s d0u1 d0u1 d0u1 d0u1 d0u1 | d0u3 d0u3 d0u3 d0u3 s\n" +
                "Rainbow: d5u0 s d0u1 s s s | d0u13 d0u1 d0u1 d0u1 d0u1\n" +
                "Scorpion: d1u0 s s s s | d3u4 d3u4 d3u4 d3u4 d0u7 d0u7 d0u7\n" +
                "Spider: d5u0 s s s s s s s s | d4u1 d4u1 d4u1 d4u1 d3u1 d3u1 d3u1 d3u1 d3u1 d3u1\n" +
                "Spider One Suit: d5u0 s s s s s s s s | d4u1 d4u1 d4u1 d4u1 d3u1 d3u1 d3u1 d3u1 d3u1 d3u1\n" +
                "Spider Two Suit: d5u0 s s s s s s s s | d4u1 d4u1 d4u1 d4u1 d3u1 d3u1 d3u1 d3u1 d3u1 d3u1\n" +
                "Spiderette: d5u0 s s s s | d6u1 d5u1 d4u1 d3u1 d2u1 d1u1 d0u1\n" +
                "Stonewall: d0u3 s s s s | d0u13 d3u3 d3u3 d3u3 d3u3 d3u3 d3u3\n" +
                "Streets and Alleys: d0u1 d0u1 d0u1 d0u1 d0u1 d0u1 d0u1 s d0u1 d0u1 d0u1 d0u1 d0u1 d0u1 | d0u3 d0u3 d0u3 d0u3 d0u3 d0u3 d0u3 s d0u3 d0u3 d0u3 d0u3 d0u3 d0u3\n" +
                "Whitehead: d5u0 s s s s s | d0u7 d0u6 d0u5 d0u4 d0u3 d0u2 d0u1\n" +
                "Yukon: s s s s | d6u5 d5u5 d4u5 d3u5 d2u5 d1u5 d0u1\n" +
                "Mrs Mop: s s s s s s s s | d0u8 d0u8 d0u8 d0u8 d0u8 d0u8 d0u8 d0u8 d0u8 d0u8 d0u8 d0u8 d0u8\n";
            Assert.Equal(expected, found.ToString());
        }

        [Fact]
        public void CardsMoveByDragAndByTwoPressesOnlyWhereTheRulesAllow()
        {
            string script = GameRun.ToGameList + "press A\nwait 40\n" + GameRun.ArrangeLine + "\nwait 2\nscreen\n"
                // Drag the black six from pile 2 onto the black seven: refused.
                + "press DPadRight\nwait 2\ndown A\nwait 5\npress DPadLeft\nwait 5\nup A\nwait 40\nscreen\n"
                // Drag the red six from pile 3 onto the black seven: played.
                + "press DPadRight\nwait 2\npress DPadRight\nwait 2\ndown A\nwait 5\npress DPadLeft\nwait 2\npress DPadLeft\nwait 5\nup A\nwait 40\nscreen\n"
                // Options page 2: turn drag and drop off.
                + "press Start\nwait 30\ndown DPadLeft\nwait 5\npress A\nup DPadLeft\nwait 40\ntrigger right 1\nwait 2\ntrigger right 0\nwait 3\n"
                + "press DPadUp\nwait 2\npress DPadUp\nwait 2\npress DPadUp\nwait 2\npress DPadUp\nwait 2\npress DPadUp\nwait 2\nscreen\npress A\nwait 3\nscreen\n"
                + "press DPadDown\nwait 2\npress DPadDown\nwait 2\npress DPadDown\nwait 2\npress DPadDown\nwait 2\npress DPadDown\nwait 2\npress DPadDown\nwait 2\npress A\nwait 30\nscreen\n"
                // Without drag and drop: A on the red five in pile 4, A on the red six: refused.
                + "press DPadRight\nwait 2\npress DPadRight\nwait 2\npress DPadRight\nwait 2\npress A\nwait 5\npress DPadLeft\nwait 2\npress DPadLeft\nwait 2\npress DPadLeft\nwait 2\npress A\nwait 40\nscreen\n"
                // A on the red five, A on the black six in pile 2: played.
                + "press DPadRight\nwait 2\npress DPadRight\nwait 2\npress DPadRight\nwait 2\npress A\nwait 5\npress DPadLeft\nwait 2\npress DPadLeft\nwait 2\npress A\nwait 40\nscreen\n";
            GameRun run = new GameRun().Play(script, game =>
            {
                PutOnTop(game, "Position1", "SevenS");
                PutOnTop(game, "Position2", "SixC");
                PutOnTop(game, "Position3", "SixH");
                PutOnTop(game, "Position4", "FiveD");
            });
            string[] screens = run.Screens();

            Assert.Equal(CardLines(screens[0]), CardLines(screens[1]));
            Assert.Contains("sprite CardImages/HD/SixH 310 334\n", screens[2]);
            Assert.DoesNotContain("sprite CardImages/HD/SixH 490 268\n", screens[2]);
            Assert.Contains("text 426 143 X\n", screens[4]);
            Assert.Equal(CardLines(screens[5]), CardLines(screens[6]));
            Assert.Contains("sprite CardImages/HD/FiveD 400 312\n", screens[7]);
            Assert.DoesNotContain("sprite CardImages/HD/FiveD 580 246\n", screens[7]);
        }

        [Theory]
        [InlineData(6, "Forty Thieves", 220, "SevenS", "SixH", 0)]
        [InlineData(6, "Forty Thieves", 220, "SevenS", "SixS", 1)]
        [InlineData(26, "Whitehead", 310, "SevenS", "SixC", 1)]
        [InlineData(26, "Whitehead", 310, "SevenS", "SixH", 0)]
        [InlineData(20, "Spider", 210, "SevenS", "SixH", 1)]
        public void TableauTakesOnlyWhatItsStackingRuleAllows(int index, string game, int pileX, string target, string card, int moved)
        {
            int scroll = 6;
            int snap = 11;
            string script = GameRun.ToGameList + Choose(index, ref scroll, ref snap) + "press A\nwait 60\n" + GameRun.ArrangeLine + "\nwait 2\nscreen\n"
                + "press DPadRight\nwait 2\ndown A\nwait 5\npress DPadLeft\nwait 5\nup A\nwait 40\nscreen\n";
            GameRun run = new GameRun().Play(script, running =>
            {
                PutOnTop(running, "Position1", target);
                PutOnTop(running, "Position2", card);
            });
            string[] screens = run.Screens();

            string[] name = CardLines(screens[1]).Where(line => line.Contains("/" + card + " " + pileX + " ")).ToArray();
            Assert.Equal(CardLines(screens[0]).Count(line => line.Contains("/" + card + " " + pileX + " ")) + moved, name.Length);
            Assert.Contains("<lastgameplayed>" + game + "</lastgameplayed>", run.File("WSOptions", "TesterGameOptions.xml"));
        }

        [Fact]
        public void RightStickAndDPadStepAlongTheRowBelowTheTableau()
        {
            // Batsford: from the tableau down to the storage cells, right to the third and one
            // step left to the second.
            int scroll = 6;
            int snap = 11;
            string script = GameRun.ToGameList + Choose(1, ref scroll, ref snap) + "press A\nwait 60\n" + StickDown
                + "press DPadRight\nwait 3\npress DPadRight\nwait 3\npress DPadLeft\nwait 3\nscreen\n";
            Assert.Contains("sprite CardImages/cursor1 936 615\n", new GameRun().Play(script).Output);

            // King Albert with its reserve empty: the stick leaves the cursor on the tableau, where
            // the D-pad steps on to the next column.
            scroll = 6;
            snap = 11;
            script = GameRun.ToGameList + Choose(9, ref scroll, ref snap) + "press A\nwait 60\n" + GameRun.ArrangeLine + "\n" + StickDown
                + "screen\npress DPadRight\nwait 3\nscreen\n";
            string[] screens = new GameRun().Play(script, game =>
            {
                object reserve = GameRun.Get<object>(game, "Reserve");
                Array.Fill(GameRun.Get<string[]>(reserve, "PackOrder"), "none");
                GameRun.Set(reserve, "TotalCards", 0);
                GameRun.Set(game, "Reserve", reserve);
            }).Screens();
            Assert.Equal(CursorX(screens[0]) + 85, CursorX(screens[1]));
        }

        /// <summary>
        /// The D-pad puts the cursor on the tableau, then the right stick is pushed down once.
        /// </summary>
        private const string StickDown = "press DPadRight\nwait 3\nstick right 0 -1\nwait 3\nstick right 0 0\nwait 3\n";

        private static int CursorX(string screen)
        {
            return int.Parse(Regex.Match(screen, "cursor1 ([0-9]+) ").Groups[1].Value);
        }

        /// <summary>
        /// Script that scrolls the game list and snaps the cursor to mark the game at index, then
        /// snaps down to OK.
        /// </summary>
        private static string Choose(int index, ref int scroll, ref int snap)
        {
            StringBuilder script = new StringBuilder();
            int wanted = Math.Min(Math.Max(index - 4, 0), 19);
            for (; scroll < wanted; scroll++)
                script.Append("trigger right 1\nwait 2\ntrigger right 0\nwait 1\n");
            for (; scroll > wanted; scroll--)
                script.Append("trigger left 1\nwait 2\ntrigger left 0\nwait 1\n");
            int row = index - scroll + 1;
            for (; snap > row; snap--)
                script.Append("press DPadUp\nwait 1\n");
            for (; snap < row; snap++)
                script.Append("press DPadDown\nwait 1\n");
            script.Append("press A\nwait 1\n");
            for (; snap < 11; snap++)
                script.Append("press DPadDown\nwait 1\n");
            return script.ToString();
        }

        private static string[] CardLines(string screen)
        {
            return screen.Split('\n').Where(line => line.StartsWith("sprite CardImages/") && !line.StartsWith("sprite CardImages/cursor1 ")).ToArray();
        }

        /// <summary>
        /// Swaps the named card with the top card of the pile, wherever it lies in the piles.
        /// </summary>
        private static void PutOnTop(Game1 game, string pileName, string card)
        {
            object pile = GameRun.Get<object>(game, pileName);
            string[] order = GameRun.Get<string[]>(pile, "PackOrder");
            foreach (string otherName in new[] { "Stock", "Waste", "Reserve", "Position1", "Position2", "Position3", "Position4", "Position5", "Position6", "Position7", "Position8", "Position9", "Position10" })
            {
                object other = GameRun.Get<object>(game, otherName);
                string[] otherOrder = GameRun.Get<string[]>(other, "PackOrder");
                int at = Array.IndexOf(otherOrder, card, 0, GameRun.Get<int>(other, "TotalCards"));
                if (at < 0)
                    continue;
                otherOrder[at] = order[0];
                order[0] = card;
                if (at == 0)
                {
                    GameRun.Set(other, "TopCard", GameRun.Call(game, "ChooseCard", otherOrder[0]));
                    GameRun.Set(game, otherName, other);
                    pile = GameRun.Get<object>(game, pileName);
                }
                GameRun.Set(pile, "TopCard", GameRun.Call(game, "ChooseCard", card));
                GameRun.Set(game, pileName, pile);
                return;
            }
        }

        private static readonly string[] GameNames =
        {
            "Ace to King", "Batsford", "Beleaguered Castle", "Board", "Canfield", "Easthaven", "Forty Thieves",
            "FreeCell", "Joker Forty Thieves", "King Albert", "Klondike", "Klondike by Threes", "Legion", "Maria",
            "Memory", "Memory Hard", "Osmosis", "Peek", "Rainbow", "Scorpion", "Spider", "Spider One Suit",
            "Spider Two Suit", "Spiderette", "Stonewall", "Streets and Alleys", "Whitehead", "Yukon", "Mrs Mop"
        };

        private static string Rows(int first)
        {
            return string.Join(",", GameNames.Skip(first).Take(10));
        }

        private static string ListRows(string screen)
        {
            return string.Join(",", screen.Split('\n').Where(line => line.StartsWith("text 420 ")).Select(line => line.Split(' ', 4)[3]));
        }

        /// <summary>
        /// Describes the cards drawn: the piles above Y 150, then those below, each from left to
        /// right as runs of face-down (d), face-up (u) cards and empty spaces (s) in drawing order.
        /// </summary>
        private static string Layout(string screen)
        {
            List<string[]> cards = screen.Split('\n')
                .Select(line => line.Split(' '))
                .Where(parts => parts.Length == 4 && parts[0] == "sprite" && parts[1].StartsWith("CardImages/") && parts[1] != "CardImages/cursor1")
                .ToList();
            string top = Piles(cards.Where(parts => int.Parse(parts[3]) < 150));
            string table = Piles(cards.Where(parts => int.Parse(parts[3]) >= 150));
            return top + " | " + table;
        }

        private static string Piles(IEnumerable<string[]> cards)
        {
            List<string> piles = new List<string>();
            List<string[]> pile = new List<string[]>();
            foreach (string[] card in cards.OrderBy(parts => int.Parse(parts[2])))
            {
                if (pile.Count > 0 && int.Parse(card[2]) - int.Parse(pile[pile.Count - 1][2]) > 20)
                {
                    piles.Add(Pile(pile));
                    pile.Clear();
                }
                pile.Add(card);
            }
            if (pile.Count > 0)
                piles.Add(Pile(pile));
            return string.Join(" ", piles);
        }

        private static string Pile(List<string[]> pile)
        {
            int down = pile.Count(parts => parts[1].StartsWith("CardImages/Backs/"));
            int space = pile.Count(parts => parts[1] == "CardImages/CardSpace");
            int up = pile.Count - down - space;
            return space > 0 && up + down == 0 ? "s" : "d" + down + "u" + up;
        }
    }
}
