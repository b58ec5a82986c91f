/*
 * Checks how wins end and what the program keeps: Memory and Ace to King games, the clock and the
 * Winner and leaderboard screens after a win, medals, the statistics pages and the saved profile.
 * Most tests build a pad script from the constant steps and from the ChooseGame, ChooseAceToKing
 * and MoveOnGrid builders. They play it in a GameRun whose callback rigs the deal, often with
 * NearlyWon so that one move wins. The score, clock and sprite lines are then read from the
 * captured screens through Lines, Score and Clock. Some tests first write profile or leaderboard
 * XML into the run's storage for the program to read, and read its saved files back after play.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;
using System.Xml.Serialization;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Storage;
using Xunit;

namespace WinSolitaire.Tests
{
    public class WinStatsTests
    {
        /// <summary>
        /// Reaches the game list and presses A without moving the cursor. The tests that use it
        /// expect Klondike, whose name heads the statistics page opened after it.
        /// </summary>
        private const string StartLastGame = GameRun.ToGameList + "press A\nwait 30\n";
        /// <summary>
        /// Opens the pause menu, holds DPadRight and DPadDown together for three waits, releases
        /// both and presses A; after 30 waits the statistics page is on screen.
        /// </summary>
        private const string OpenStats = "press Start\nwait 10\ndown DPadRight\ndown DPadDown\nwait 3\nup DPadRight\nup DPadDown\npress A\nwait 30\n";
        /// <summary>
        /// Holds RightShoulder for twelve waits; on a deal rigged by NearlyWon, the tests expect a
        /// win to follow it.
        /// </summary>
        private const string WinningMove = "down RightShoulder\nwait 12\nup RightShoulder\nwait 5\n";

        [Theory]
        [InlineData("Memory", 2, 5, 4, 110)]
        [InlineData("Memory Hard", 1, 8, 4, 116)]
        public void MemoryTakesPairsOffAndIsWonWhenNoPairIsLeft(string game, int rowsUp, int columns, int rows, int startScore)
        {
            int cards = columns * rows;
            StringBuilder script = new StringBuilder(ChooseGame(rowsUp) + GameRun.ArrangeLine + "\n");
            // Three ups and eight lefts park the cursor in the grid's top-left cell, which is
            // where row and col below start from.
            script.Append("press DPadUp\nwait 1\npress DPadUp\nwait 1\npress DPadUp\nwait 1\n");
            for (int column = 0; column < 8; column++)
            {
                script.Append("press DPadLeft\nwait 1\n");
            }
            int row = 0;
            int col = 0;
            // A mismatch first (cards 0 and 2), then every pair in order: cards 2k and 2k+1.
            List<int> turns = new List<int> { 0, 2 };
            for (int card = 0; card < cards; card++)
            {
                turns.Add(card);
            }
            for (int turn = 0; turn < turns.Count; turn++)
            {
                // Maps a card index to its cell, row by row: with 5 columns, card 7 is row 1,
                // column 2. MoveOnGrid also advances row and col, so the next turn starts from
                // here.
                script.Append(MoveOnGrid(ref row, ref col, turns[turn] / columns, turns[turn] % columns));
                script.Append("press A\nwait 4\n");
                // After every second turn, the pair's result is captured 40 waits on and again 30
                // later. The mismatch thus gives screens 0 and 1, and the pair of cards 0 and 1
                // gives screens 2 and 3.
                if (turn % 2 == 1)
                {
                    script.Append("wait 40\nscreen\nwait 30\nscreen\n");
                }
            }
            GameRun run = new GameRun().Play(script.ToString(), g =>
            {
                for (int card = 0; card < cards; card++)
                {
                    // Cards 2k and 2k+1 share pair number k + 1. The opening turns, cards 0 and 2,
                    // therefore show pairs 1 and 2, and each later pair of turns matches.
                    GameRun.Call(g, "SetPairNum", card, card / 2 + 1);
                }
            });

            string[] screens = run.Screens();
            // The mismatch: both cards were turned face up, then both turn back and cost a point.
            Assert.Equal(2, Lines(screens[0], "sprite CardImages/").Count(l => !l.Contains("Backs/") && !l.Contains("cursor")));
            Assert.Equal(cards, Lines(screens[1], "sprite CardImages/Backs/").Length);
            Assert.Equal((startScore - 1).ToString(), Score(screens[1]));
            // The first pair leaves the table.
            Assert.Equal(cards - 2, Lines(screens[3], "sprite CardImages/Backs/").Length);
            Assert.DoesNotContain("Winner", screens[3]);
            // The last pair wins: no card left, the Winner label, score less one per turn.
            string last = screens[screens.Length - 1];
            // Memory gives 110 - 1 - 20 / 2 = 99, and Memory Hard gives 116 - 1 - 32 / 2 = 99;
            // this is the value the game's leaderboard file must hold.
            int score = startScore - 1 - cards / 2;
            Assert.Empty(Lines(last, "sprite CardImages/Backs/"));
            Assert.Contains("sprite CardImages/Winner ", last);
            Assert.Contains("<int>" + score + "</int>", run.File("WSLeaderBoards", game + "LB.xml"));
            // The cursor waits on the board's OK, as after a card game's win.
            Assert.Contains("sprite CardImages/cursor1 637 410\n", last);
        }

        [Fact]
        public void AceToKingKeepsRightCardsUpAndIsWonWithTheKing()
        {
            StringBuilder script = new StringBuilder(ChooseAceToKing() + GameRun.ArrangeLine + "\n");
            script.Append("press DPadUp\nwait 1\npress DPadUp\nwait 1\npress DPadUp\nwait 1\n");
            // Three ups and five lefts park the cursor on the top-left card. The grid's rows hold
            // 4, 5 and 4 cards, starting at places 0, 4 and 9.
            script.Append("press DPadLeft\nwait 1\npress DPadLeft\nwait 1\npress DPadLeft\nwait 1\npress DPadLeft\nwait 1\npress DPadLeft\nwait 1\n");
            int[] rowStart = { 0, 4, 9 };
            int[] rowWidth = { 4, 5, 4 };
            int row = 0;
            int col = 0;
            // Ace, Two, then the Four out of turn, then Ace to King in order.
            List<int> turns = new List<int> { 0, 1, 3 };
            for (int rank = 0; rank < 13; rank++)
            {
                turns.Add(rank);
            }
            foreach (int card in turns)
            {
                // Maps a place to its row: below 4 is row 0, below 9 is row 1, and the rest is row
                // 2. Place 10 is row 2, column 10 - 9 = 1.
                int targetRow = card < 4 ? 0 : card < 9 ? 1 : 2;
                while (row != targetRow)
                {
                    script.Append(row < targetRow ? "press DPadDown\nwait 1\n" : "press DPadUp\nwait 1\n");
                    row += row < targetRow ? 1 : -1;
                    // Stepping into a narrower row leaves col no further right than that row's
                    // last card, as this tracking expects of the cursor. From column 4 of the
                    // middle row, going up to row 0 leaves col at 3.
                    col = Math.Min(col, rowWidth[row] - 1);
                }
                // The rows already match here, so MoveOnGrid only presses left or right.
                script.Append(MoveOnGrid(ref row, ref col, row, card - rowStart[row]));
                // Each of the 16 turns ends with a screen. Screens 1 and 2 follow the Two and the
                // out-of-turn Four, screen 14 follows the Queen and screen 15 the King.
                script.Append("press A\nwait 60\nscreen\n");
            }
            GameRun run = new GameRun().Play(script.ToString(), g =>
            {
                // A known deal: the spade of rank k + 1 lies in place k.
                Array deck = GameRun.Get<Array>(g, "MemDeck");
                MemoryCard[] cards = new MemoryCard[13];
                Microsoft.Xna.Framework.Vector2[] places = new Microsoft.Xna.Framework.Vector2[13];
                for (int place = 0; place < 13; place++)
                {
                    MemoryCard card = (MemoryCard)deck.GetValue(place);
                    // Files each card under its PairNum, which must run from 0 to 12 without
                    // repeats, while places keeps the locations in deck order. The second loop
                    // then puts card k at place k, with that place's location.
                    cards[card.PairNum] = card;
                    places[place] = card.Location;
                }
                for (int place = 0; place < 13; place++)
                {
                    cards[place].Location = places[place];
                    deck.SetValue(cards[place], place);
                }
            });

            string[] screens = run.Screens();
            Assert.Contains("sprite CardImages/HD/AceS ", screens[1]);
            Assert.Contains("sprite CardImages/HD/TwoS ", screens[1]);
            Assert.Equal("100", Score(screens[1]));
            // The Four out of turn turns every card down and costs a point.
            Assert.Equal(13, Lines(screens[2], "sprite CardImages/Backs/").Length);
            Assert.Equal("99", Score(screens[2]));
            Assert.Single(Lines(screens[14], "sprite CardImages/Backs/"));
            Assert.DoesNotContain("Winner", screens[14]);
            Assert.Empty(Lines(screens[15], "sprite CardImages/Backs/"));
            Assert.Contains("/KingS ", screens[15]);
            Assert.Contains("sprite CardImages/Winner ", screens[15]);
            Assert.Contains("<int>99</int>", run.File("WSLeaderBoards", "Ace to KingLB.xml"));
        }

        [Fact]
        public void WinningACardGameStopsTheClockAndShowsWinnerThenLeaderboard()
        {
            // ChooseGame(5) reaches Klondike by Threes. The 150 waits let the clock run before the
            // first screen; further screens follow the win at once, then 80 and 40 waits later.
            string script = ChooseGame(5) + GameRun.ArrangeLine + "\nwait 150\nscreen\n" + WinningMove
                + "screen\nwait 80\nscreen\nwait 40\nscreen\n";
            GameRun run = new GameRun().Play(script, g => NearlyWon(g, 40));

            string[] screens = run.Screens();
            string before = Clock(screens[0]);
            string atWin = Clock(screens[1]);
            Assert.Equal("40", Score(screens[0]));
            Assert.Contains("sprite CardImages/Winner ", screens[1]);
            // The winning move raises the 40 set by NearlyWon to 42.
            Assert.Equal("42", Score(screens[1]));
            // The clock 80 waits after the win equals the clock at the win, so it has stopped.
            Assert.Equal(atWin, Clock(screens[2]));
            Assert.True(TimeSpan.Parse(atWin) - TimeSpan.Parse(before) <= TimeSpan.FromSeconds(1));
            Assert.Contains("sprite MenuImages/leaderboard ", screens[3]);
            Assert.Contains("\ntext 420 143 Tester\n", screens[3]);
            Assert.Contains("\ntext 660 143 42\n", screens[3]);
            // The leaderboard's time column shows the clock text without its first three
            // characters.
            Assert.Contains("\ntext 725 143 " + atWin.Substring(3) + "\n", screens[3]);
        }

        [Fact]
        public void ClockRunsStopsWhilePausedAndGoesOnAndStopsWhileThePadIsLost()
        {
            // After the pause, the controlling pad is lost and found again: the pause menu opens
            // and stays open, with the clock stopped, until the player closes it.
            bool lost = false;
            // The callback flips lost on each call, so its calls set PIndex to Two, then One, and
            // so on. The pad is gone between the script's two ArrangeLine commands, which are 30
            // waits apart.
            GameRun run = new GameRun().Play(StartLastGame + "wait 150\nscreen\npress Start\nwait 240\npress Start\nwait 10\nscreen\nwait 130\nscreen\n"
                + GameRun.ArrangeLine + "\nwait 30\n" + GameRun.ArrangeLine + "\nwait 150\nscreen\npress Start\nwait 10\nscreen\n",
                game => GameRun.Set(game, "PIndex", (lost = !lost) ? PlayerIndex.Two : PlayerIndex.One));

            string[] screens = run.Screens();
            TimeSpan beforePause = TimeSpan.Parse(Clock(screens[0]));
            TimeSpan afterPause = TimeSpan.Parse(Clock(screens[1]));
            // Screens 0 to 2 show the clock at least 2 seconds in after 150 waits, at most 1
            // second further on across the 240-wait pause, and at least 2 more seconds on after
            // another 130 waits.
            Assert.True(beforePause >= TimeSpan.FromSeconds(2));
            Assert.True(afterPause - beforePause <= TimeSpan.FromSeconds(1));
            Assert.True(TimeSpan.Parse(Clock(screens[2])) >= afterPause + TimeSpan.FromSeconds(2));
            Assert.Contains("sprite RadialMenu/Radial menu ", screens[3]);
            // Across the loss, the 150 waits and the open menu, the clock moves at most 1 second
            // from its value in screen 2.
            Assert.True(TimeSpan.Parse(Clock(screens[4])) - TimeSpan.Parse(Clock(screens[2])) <= TimeSpan.FromSeconds(1));
        }

        [Fact]
        public void MedalWinRecordsMedalPlaysFanfareAndShowsModel()
        {
            string script = StartLastGame + GameRun.ArrangeLine + "\nwait 5\n" + WinningMove
                + "wait 60\nscreen\nwait 620\nscreen\npress A\nwait 30\n" + OpenStats + "screen\n";
            GameRun run = new GameRun().Play(script, g => NearlyWon(g, 0));

            string[] screens = run.Screens();
            Assert.Contains("cue trumpets fanfar 2\n", run.Output);
            Assert.Contains("model GoldMedal\n", screens[0]);
            Assert.Contains("sprite CardImages/Winner ", screens[0]);
            Assert.DoesNotContain("model GoldMedal", screens[1]);
            Assert.Contains("sprite MenuImages/leaderboard ", screens[1]);
            Assert.Contains("text 600 120 KLONDIKE\n", screens[2]);
            Assert.Contains("model GoldMedal\n", screens[2]);
            // The profile stores the medal as 3, the code the medal tests below give to gold.
            Assert.Contains("<int>3</int>", run.File("WSProfiles", "TesterWSP.xml"));
        }

        [Fact]
        public void StatisticsPagesShowEveryGameAndOpenItsLeaderboard()
        {
            GameRun run = new GameRun();
            // Holds one slot per game type, 29 in all. The pages checked below show slot 28 as Mrs
            // Mop (40 played, 10 won, silver) and slot 0 as Ace to King (3 played, 1 won, bronze).
            int[] played = new int[29];
            int[] won = new int[29];
            int[] medals = new int[29];
            played[28] = 40;
            won[28] = 10;
            medals[28] = 2;
            played[0] = 3;
            won[0] = 1;
            medals[0] = 1;
            WriteProfile(run, played, won, new int[29], new int[29], medals);
            // Only Mrs Mop's leaderboard is written, with a single 30 timed 400. Screen 34 must
            // show it, and a win in another game must not reach it.
            WriteLeaderboard(run, "Mrs Mop", new[] { 30 }, new[] { 400 });
            const string LeftTrigger = "trigger left 1\nwait 2\ntrigger left 0\nwait 2\n";
            // From the first page, DPadLeft and then each A step one page on: screen page + 1
            // shows type (12 + page) % 29. The 29 presses therefore run from type 12 round to type
            // 11, the first page's game.
            StringBuilder script = new StringBuilder(ChooseGame(5) + OpenStats + "screen\npress DPadLeft\nwait 2\n");
            for (int page = 0; page < 29; page++)
            {
                script.Append("press A\nwait 2\nscreen\n");
            }
            // One left trigger then steps back to type 10 (screen 30, Klondike). Eleven more wrap
            // back to type 28 (screen 31, Mrs Mop), the right trigger goes on to type 0 (screen
            // 32), and a left trigger returns to type 28 (screen 33).
            script.Append(LeftTrigger + "screen\n");
            for (int page = 0; page < 11; page++)
            {
                script.Append(LeftTrigger);
            }
            script.Append("screen\ntrigger right 1\nwait 2\ntrigger right 0\nwait 2\nscreen\n" + LeftTrigger + "screen\n");
            // Two rights and A open Mrs Mop's leaderboard, which gives screen 34; the rigged win
            // after the next presses gives screen 35.
            script.Append("press DPadRight\nwait 2\npress DPadRight\nwait 2\npress A\nwait 30\nscreen\n");
            script.Append("press A\nwait 30\npress A\nwait 30\n" + GameRun.ArrangeLine + "\n" + WinningMove + "wait 130\nscreen\n");
            run.Play(script.ToString(), g => NearlyWon(g, 0));

            string[] screens = run.Screens();
            CurGame names = new CurGame(null);
            Assert.Contains(" KLONDIKE BY THREES\n", screens[0]);
            Assert.Contains(" 30 Game Minimum \n", screens[0]);
            for (int page = 0; page < 29; page++)
            {
                // For example, page 16 shows type 28 on screen 17.
                Assert.Contains(" " + names.GetGameTypeCaps((12 + page) % 29) + "\n", screens[page + 1]);
            }
            string mrsMop = screens[17];
            Assert.Contains(" MRS MOP\n", mrsMop);
            Assert.Contains("Win a required number of games\n", mrsMop);
            // Mrs Mop's values: 40 played, 10 won and 25 percent, which is 10 of 40.
            Assert.Contains(" 168 40\n", mrsMop);
            Assert.Contains(" 191 10\n", mrsMop);
            Assert.Contains(" 191 25\n", mrsMop);
            Assert.Contains("model SilverMedal\n", mrsMop);
            Assert.Contains(" ACE TO KING\n", screens[18]);
            // 3 played and 1 won make 33.3 percent.
            Assert.Contains(" 191 33.3\n", screens[18]);
            Assert.Contains("model BronzeMedal\n", screens[18]);
            // The triggers step one page each way, across the wrap both ways.
            Assert.Contains(" KLONDIKE\n", screens[30]);
            Assert.Contains(" MRS MOP\n", screens[31]);
            Assert.Contains(" ACE TO KING\n", screens[32]);
            Assert.Contains(" MRS MOP\n", screens[33]);
            Assert.Contains("\ntext 660 143 30\n", screens[34]);
            // After closing it, the win goes into this game's leaderboard, not Mrs Mop's.
            Assert.Contains("\ntext 420 143 Tester\n", screens[35]);
            Assert.DoesNotContain("\ntext 660 167 30\n", screens[35]);
            Assert.DoesNotContain("Tester", run.File("WSLeaderBoards", "Mrs MopLB.xml"));
        }

        [Fact]
        public void LeaderboardTakesAGoodWinInOrderAndKeepsIt()
        {
            GameRun run = new GameRun();
            // The scores are in descending order and include two 52s, timed 2 and 200. The table's
            // rows are 24 apart from y 143, so row 9, the last, is at y 359.
            WriteLeaderboard(run, "Klondike by Threes", new[] { 80, 60, 52, 52, 40, 30, 20, 10, 5, 1 }, new[] { 50, 40, 2, 200, 10, 10, 10, 10, 10, 100 });
            string script = ChooseGame(5) + GameRun.ArrangeLine + "\nwait 150\n" + WinningMove + "wait 130\nscreen\npress A\nwait 30\n"
                + "press Start\nwait 10\npress DPadUp\npress A\nwait 30\n" + GameRun.ArrangeLine + "\n" + WinningMove + "wait 130\nscreen\n";
            int deal = 0;
            // A short date without leading zeros, as in this culture, loses its century.
            CultureInfo culture = CultureInfo.CurrentCulture;
            CultureInfo.CurrentCulture = new CultureInfo("en-US");
            try
            {
                // The first setup call sets 50, so the win scores 52; the second sets -2, so the
                // second win scores 0.
                run.Play(script, g => NearlyWon(g, deal++ == 0 ? 50 : -2));
            }
            finally
            {
                CultureInfo.CurrentCulture = culture;
            }

            string[] screens = run.Screens();
            // The new 52 lands on row 3 (y 215). It goes after the 52 timed 2 at y 191 and before
            // the one timed 200, which is pushed to y 239, and the score 1 falls off the last row
            // at y 359.
            Assert.Contains("\ntext 420 215 Tester\ntext 660 215 52\n", screens[0]);
            Assert.Contains("\ntext 420 191 \ntext 660 191 52\n", screens[0]);
            Assert.Contains(" 191 1/1/21\n", screens[0]);
            Assert.Contains("\ntext 660 239 52\n", screens[0]);
            Assert.Contains("sprite MenuImages/LBGreenHighlight 400 213\n", screens[0]);
            Assert.DoesNotContain("\ntext 660 359 1\n", screens[0]);
            string saved = run.File("WSLeaderBoards", "Klondike by ThreesLB.xml");
            // The next deal shows the table again; a score of 0 is too poor and changes nothing.
            Assert.Contains("\ntext 420 215 Tester\ntext 660 215 52\n", screens[1]);
            Assert.DoesNotContain("\ntext 660 359 0\n", screens[1]);
            // The file after the second win equals the one saved after the first, so the 0 was not
            // stored.
            Assert.Equal(saved, run.File("WSLeaderBoards", "Klondike by ThreesLB.xml"));

            // A second Play on the same run reads the same storage, and its leaderboard page must
            // still list the kept entry.
            run.Play(StartLastGame + OpenStats + "press DPadRight\nwait 2\npress A\nwait 30\nscreen\n");

            Assert.Contains("\ntext 420 215 Tester\ntext 660 215 52\n", run.Output);
        }

        [Fact]
        public void NewDealAndStartOnTheStatisticsBoardLeaveNoBoardHoldingTheCursor()
        {
            // New Game over a win's board, then Start and B over a board opened from the
            // statistics page: each time the D-pad then moves the cursor on the table.
            string script = StartLastGame + GameRun.ArrangeLine + "\n" + WinningMove + "wait 130\n"
                + "press Start\nwait 10\npress DPadUp\npress A\nwait 30\npress DPadRight\nwait 5\nscreen\n"
                + OpenStats + "press DPadRight\nwait 2\npress A\nwait 30\npress Start\nwait 10\npress B\nwait 10\npress DPadRight\nwait 5\nscreen\n";
            GameRun run = new GameRun().Play(script, g => NearlyWon(g, 0));

            foreach (string screen in run.Screens())
            {
                // Each screen is taken after a DPadRight. It must show no leaderboard and no
                // cursor on the board's OK, and the clock text must be present.
                Assert.DoesNotContain("leaderboard", screen);
                Assert.DoesNotContain("cursor1 637 410\n", screen);
                Assert.Contains("text 600 643", screen);
            }
        }

        [Fact]
        public void ProfileIsSavedAtExitAndReadAtTheNextStart()
        {
            GameRun run = new GameRun();
            // The win is followed by New Game from the pause menu; at exit, the profile must hold
            // the streak element.
            run.Play(StartLastGame + GameRun.ArrangeLine + "\n" + WinningMove + "press Start\nwait 10\npress DPadUp\npress A\nwait 30\n", g => NearlyWon(g, 0));
            Assert.Contains("<streak>", run.File("WSProfiles", "TesterWSP.xml"));
            string profile = Path.Combine(run.Storage, "WSProfiles", "TesterWSP.xml");
            // Turns off the drag-and-drop flag in the saved file. The next run must read it and
            // keep it false when it saves again.
            File.WriteAllText(profile, File.ReadAllText(profile).Replace("<usedragndrop>true<", "<usedragndrop>false<"));

            run.Play(StartLastGame + OpenStats + "screen\n");
            Assert.Contains("<usedragndrop>false<", File.ReadAllText(profile));
            string stats = run.Screens()[0];
            // Klondike: 3 deals, 1 won, the streak ended by leaving the second deal, best 1.
            Assert.Contains("text 545 168 3\n", stats);
            Assert.Contains("text 545 191 1\n", stats);
            Assert.Contains("text 545 216 0\n", stats);
            Assert.Contains(" 191 33.3\n", stats);
            Assert.Contains("text 810 216 1\n", stats);
            Assert.Contains("model GoldMedal\n", stats);
        }

        [Theory]
        [InlineData("Klondike", 100, 0, 0, 0, 0f, 0, 3)]
        [InlineData("Klondike", 101, 0, 0, 0, 0f, 0, 2)]
        [InlineData("Klondike", 120, 0, 0, 0, 0f, 0, 1)]
        [InlineData("Klondike", 121, 0, 0, 0, 0f, 0, 0)]
        [InlineData("Memory", 0, 0, 96, 0, 0f, 0, 3)]
        [InlineData("Memory", 0, 0, 93, 0, 0f, 0, 2)]
        [InlineData("Spider", 0, 0, 0, 30, 10f, 3, 3)]
        [InlineData("Spider", 0, 0, 0, 29, 10.3f, 3, 0)]
        [InlineData("Spider", 0, 0, 0, 30, 5f, 0, 1)]
        [InlineData("Batsford", 0, 0, 0, 0, 0f, 10, 3)]
        [InlineData("Batsford", 0, 0, 0, 0, 0f, 9, 2)]
        [InlineData("Klondike by Threes", 0, 0, 0, 30, 17f, 0, 2)]
        [InlineData("Mrs Mop", 0, 0, 0, 0, 0f, 10, 3)]
        [InlineData("FreeCell", 0, 0, 0, 0, 0f, 0, 3)]
        [InlineData("FreeCell", 0, 2, 0, 0, 0f, 0, 2)]
        [InlineData("FreeCell", 0, 3, 0, 0, 0f, 0, 1)]
        [InlineData("FreeCell", 0, 4, 0, 0, 0f, 0, 0)]
        public void MedalTestsGiveTheBestMedalEarned(string game, int time, int storageUsed, int score, int played, float percent, int wins, int medal)
        {
            CurGame rules = new CurGame(null);
            // Tries gold, then silver, then bronze and takes the first that passes, so the best
            // medal wins. For Klondike, times 100, 101, 120 and 121 give gold, silver, bronze and
            // none; for FreeCell, storage 0, 2, 3 and 4 run from 3 down to 0.
            int earned = rules.GoldMedalTest(game, time, storageUsed, score, played, percent, wins) ? 3
                : rules.SilverMedalTest(game, time, storageUsed, score, played, percent, wins) ? 2
                : rules.BronzeMedalTest(game, time, storageUsed, score, played, percent, wins) ? 1 : 0;
            Assert.Equal(medal, earned);
            // Bronze alone must pass whenever any medal is expected, so a better medal's terms
            // also meet bronze's.
            Assert.Equal(medal >= 1, rules.BronzeMedalTest(game, time, storageUsed, score, played, percent, wins));
        }

        [Fact]
        public void StreakGrowsWithWinsAndEndsWithoutLosingTheBest()
        {
            string storage = Path.Combine(Path.GetTempPath(), "ws-" + Guid.NewGuid().ToString("N"));
            // Points the storage at a fresh temp folder before a device is made, and builds the
            // device through its non-public constructor.
            Environment.SetEnvironmentVariable("XNA_STORAGE", storage);
            StorageDevice device = (StorageDevice)Activator.CreateInstance(typeof(StorageDevice), true);
            Player player = new Player("Streak", true, 29, device);
            player.CurrentType = "Yukon";
            player.IncreaseWon();
            player.IncreaseWon();
            player.EndStreak();
            player.IncreaseWon();
            // Two wins, an ended streak and one more win give streak 1, best 2 and three wins. -1
            // reads the current game, Yukon, whose counts also show at index 27; index 26 stays at
            // 0.
            Assert.Equal(1, player.GetStreak(-1));
            Assert.Equal(2, player.GetMaxStreak(-1));
            Assert.Equal(3, player.GetGamesWon(27));
            Assert.Equal(0, player.GetStreak(26));
        }

        private static string ChooseGame(int rowsUp)
        {
            // Goes up rowsUp rows and presses A, comes back down as many rows and presses A again,
            // then waits 60. Going 5 rows up reaches Klondike by Threes, 2 reaches Memory and 1
            // reaches Memory Hard.
            StringBuilder script = new StringBuilder(GameRun.ToGameList);
            for (int row = 0; row < rowsUp; row++)
            {
                script.Append("press DPadUp\nwait 2\n");
            }
            script.Append("press A\nwait 5\n");
            for (int row = 0; row < rowsUp; row++)
            {
                script.Append("press DPadDown\nwait 2\n");
            }
            return script.Append("press A\nwait 60\n").ToString();
        }

        private static string ChooseAceToKing()
        {
            // The scroll-up button, pressed until the list starts at Ace to King.
            StringBuilder script = new StringBuilder(GameRun.ToGameList + "press DPadLeft\nwait 2\npress DPadLeft\nwait 2\n");
            for (int press = 0; press < 6; press++)
            {
                script.Append("press A\nwait 2\n");
            }
            // After the scroll, ten rows up reach Ace to King; the rest repeats ChooseGame's A,
            // the same number of downs, A and 60 waits.
            for (int row = 10; row > 0; row--)
            {
                script.Append("press DPadUp\nwait 2\n");
            }
            script.Append("press A\nwait 5\n");
            for (int row = 1; row < 11; row++)
            {
                script.Append("press DPadDown\nwait 2\n");
            }
            return script.Append("press A\nwait 60\n").ToString();
        }

        private static string MoveOnGrid(ref int row, ref int col, int targetRow, int targetCol)
        {
            // Emits one press per row, then one per column, and moves the caller's row and col
            // with each press, so the caller's copy stays where the cursor is. Going from (0, 3)
            // to (1, 1) gives one down and two lefts.
            StringBuilder script = new StringBuilder();
            for (; row < targetRow; row++)
            {
                script.Append("press DPadDown\nwait 1\n");
            }
            for (; row > targetRow; row--)
            {
                script.Append("press DPadUp\nwait 1\n");
            }
            for (; col < targetCol; col++)
            {
                script.Append("press DPadRight\nwait 1\n");
            }
            for (; col > targetCol; col--)
            {
                script.Append("press DPadLeft\nwait 1\n");
            }
            return script.ToString();
        }

        /// <summary>
        /// Lays out a Klondike-style deal with every card on the foundations but the King of
        /// Hearts, which lies alone on the first tableau pile; the score shown is set too.
        /// </summary>
        internal static void NearlyWon(Game1 game, int score)
        {
            GameRun.Call(game, "ResetAllPiles");
            string[] ranks = { "Ace", "Two", "Three", "Four", "Five", "Six", "Seven", "Eight", "Nine", "Ten", "Jack", "Queen", "King" };
            string[] suits = { "H", "D", "S", "C" };
            string[] suitNames = { "Hearts", "Diamonds", "Spades", "Clubs" };
            for (int pile = 0; pile < 4; pile++)
            {
                // Hearts keep 12 cards, Ace to Queen, which leaves the King for the tableau.
                // order[0] is the top, so ranks run downward: for hearts, order[0] is QueenH and
                // order[11] is AceH.
                int count = pile == 0 ? 12 : 13;
                object foundation = GameRun.Get<object>(game, "F" + (pile + 1) + "Pile");
                string[] order = new string[52];
                for (int card = 0; card < count; card++)
                {
                    order[card] = ranks[count - 1 - card] + suits[pile];
                }
                SetPileCards(game, foundation, order, new int[52], count);
                // Writes the changed pile back to the game's field; if the pile type were a value
                // type, SetPileCards would have changed only a boxed copy.
                GameRun.Set(game, "F" + (pile + 1) + "Pile", foundation);
                GameRun.Set(game, "F" + (pile + 1) + "Suit", suitNames[pile]);
            }
            object tableau = GameRun.Get<object>(game, "Position1");
            string[] kingOrder = new string[52];
            kingOrder[0] = "KingH";
            int[] kingStatus = new int[52];
            kingStatus[0] = 3;
            SetPileCards(game, tableau, kingOrder, kingStatus, 1);
            GameRun.Set(game, "Position1", tableau);
            // This is the score the winning move then adds to, as the 40-to-42 test shows.
            GameRun.Set(game, "GameScore", score);
        }

        private static void SetPileCards(Game1 game, object pile, string[] order, int[] status, int count)
        {
            Type type = pile.GetType();
            // TopCard and BaseCard are both set to the card ChooseCard returns for order[0], the
            // top card.
            object top = GameRun.Call(game, "ChooseCard", order[0]);
            type.GetField("PackOrder").SetValue(pile, order);
            type.GetField("PackStatus").SetValue(pile, status);
            // The order and status arrays are 52 long; TotalCards says how many of their leading
            // slots are cards, and the slots past that are null and 0.
            type.GetField("TotalCards").SetValue(pile, count);
            type.GetField("TopCard").SetValue(pile, top);
            type.GetField("BaseCard").SetValue(pile, top);
        }

        private static void WriteProfile(GameRun run, int[] played, int[] won, int[] streak, int[] best, int[] medals)
        {
            // Written as TesterWSP.xml, the file name the start test finds the program saving, so
            // the program reads these counts at start.
            PlayerProfile profile = new PlayerProfile { playername = "Tester", gamesplayed = played, gameswon = won, streak = streak, maxstreak = best, medals = medals };
            Write(run, "WSProfiles", "TesterWSP.xml", profile);
        }

        private static void WriteLeaderboard(GameRun run, string game, int[] scores, int[] times)
        {
            // Always ten rows, with blank names, a 0:00 time and one fixed date. The first
            // scores.Length rows take the given scores and times, so passing more than ten would
            // overflow.
            SaveLB table = new SaveLB { Name = new string[10], HiScore = new int[10], Time = new int[10], HMSTime = new string[10], Date = new DateTime[10] };
            for (int row = 0; row < 10; row++)
            {
                table.Name[row] = "";
                table.HMSTime[row] = "0:00";
                table.Date[row] = new DateTime(2021, 1, 1);
            }
            for (int row = 0; row < scores.Length; row++)
            {
                table.HiScore[row] = scores[row];
                table.Time[row] = times[row];
            }
            Write(run, "WSLeaderBoards", game + "LB.xml", table);
        }

        private static void Write<T>(GameRun run, string container, string name, T value)
        {
            // Creates the container folder first; File.Create replaces any earlier file of that
            // name.
            Directory.CreateDirectory(Path.Combine(run.Storage, container));
            using (FileStream stream = File.Create(Path.Combine(run.Storage, container, name)))
            {
                new XmlSerializer(typeof(T)).Serialize(stream, value);
            }
        }

        private static string[] Lines(string screen, string start)
        {
            // Splitting on newline keeps each sprite line whole, and a line matches only by its
            // start.
            return screen.Split('\n').Where(l => l.StartsWith(start)).ToArray();
        }

        private static string Score(string screen)
        {
            // The text at y 618, whatever its x, is the score. A minus sign is allowed, and an
            // empty string comes back when no score is drawn.
            return Regex.Match(screen, @"\ntext \d+ 618 (-?\d+)\n").Groups[1].Value;
        }

        private static string Clock(string screen)
        {
            // Returns the clock's h:mm:ss text at 600, 643, or an empty string when absent;
            // TimeSpan.Parse then throws on it.
            return Regex.Match(screen, @"\ntext 600 643 (\d+:\d\d:\d\d)\n").Groups[1].Value;
        }
    }
}
