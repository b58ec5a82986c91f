/*
 * Drives the pause menu, the rules page, the seven options pages and the music player with
 * scripted pad input from the program's start. It then checks each screen's printed sprites, text,
 * shapes, cues and song lines. Option reads a value from the options file the game saved in the
 * run's storage folder, so it is called once Play returns. The options test plays a second run on
 * the same GameRun, whose storage folder stays the same, to check that the saved values are read
 * back at the next start. The music tests point XNA_MUSIC at a temporary folder of silent wave
 * files made by WriteSilence, then clear the variable and delete the folder.
 */
using System;
using System.IO;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;
using System.Xml.Linq;
using Xunit;

namespace WinSolitaire.Tests
{
    public class MenuOptionsTests
    {
        // Starts a Klondike deal from the game list.
        private const string ToPlay = GameRun.ToGameList + "press A\nwait 40\n";
        /// <summary>
        /// Start opens the radial pause menu.
        /// </summary>
        private const string OpenMenu = "press Start\nwait 10\n";
        /// <summary>
        /// A two-frame left push lights the Options wedge, the same wedge DPadLeft reaches in the
        /// pause menu test, before A opens it.
        /// </summary>
        private const string OpenOptions = OpenMenu + "stick left -1 0\nwait 2\nstick left 0 0\npress A\nwait 30\n";
        /// <summary>
        /// The right trigger steps to the next options page.
        /// </summary>
        private const string NextPage = "trigger right 1\nwait 2\ntrigger right 0\nwait 1\n";
        private static string Option(GameRun run, string name)
        {
            // The file name carries the gamertag Tester that GameRun sets. An element that is
            // absent makes .Value throw.
            return XDocument.Parse(run.File("WSOptions", "TesterGameOptions.xml")).Root.Element(name).Value;
        }

        private static string Repeat(string line, int times)
        {
            return string.Concat(Enumerable.Repeat(line, times));
        }

        [Fact]
        public void PauseMenuPicksEachWayClosesWithBOrStartAndOpensGameType()
        {
            // A right push tilted slightly up lights Game Type, DPadUp moves to New Game and
            // DPadLeft to Options. After 180 frames with the menu open, B closes it. The menu is
            // reopened and closed with Start, then opened once more to go right into Game Type.
            GameRun run = new GameRun().Play(ToPlay + OpenMenu
                + "stick left 1 0.2\nwait 2\nstick left 0 0\nwait 2\nscreen\n"
                + "press DPadUp\nwait 2\nscreen\n"
                + "press DPadLeft\nwait 180\nscreen\n"
                + "press B\nwait 5\nscreen\n"
                + OpenMenu + "screen\npress Start\nwait 10\nscreen\n"
                + OpenMenu + "press DPadRight\npress A\nwait 30\nscreen\n");
            string[] frames = run.Screens();

            Assert.Contains("sprite RadialMenu/RadGameType 490 210\n", frames[0]);
            // While the menu is open, a shape covers the whole 1280 by 720 screen and the clock
            // text is not drawn.
            Assert.Contains("shape 0 0 1280 720\n", frames[0]);
            Assert.DoesNotContain("text 600 643", frames[0]);
            Assert.Contains("sprite RadialMenu/RadNewGame 490 210\n", frames[1]);
            Assert.Contains("sprite RadialMenu/RadOptions 490 210\n", frames[2]);
            Assert.DoesNotContain("RadialMenu/Radial menu", frames[3]);
            // The clock stood still for the three seconds the menu was open.
            Assert.Matches("text 600 643 0:00:0[01]\n", frames[3]);
            Assert.Contains("sprite RadialMenu/Radial menu 490 210\n", frames[4]);
            // Once the menu's own sprite name is removed, no wedge sprite is left, so a reopened
            // menu has nothing lit.
            Assert.DoesNotContain("RadialMenu/Rad", frames[4].Replace("RadialMenu/Radial menu", ""));
            Assert.DoesNotContain("RadialMenu/Radial menu", frames[5]);
            Assert.Contains("text 600 643", frames[5]);
            Assert.Contains("text 420 239 Klondike\n", frames[6]);
            Assert.Contains("cue BtnUp\n", frames[6]);
        }

        [Fact]
        public void RulesPageShowsGameRulesScrollsToTheirEndAndOkCloses()
        {
            // A diagonal up-left push lights Rules. After DPadLeft, eleven A presses scroll down
            // but stop at the last line.
            GameRun run = new GameRun().Play(ToPlay + OpenMenu
                + "stick left -0.7 -0.7\nwait 2\nstick left 0 0\npress A\nwait 30\nscreen\n"
                + "press DPadLeft\n" + Repeat("press A\n", 11) + "screen\n"
                + "trigger left 1\nwait 30\ntrigger left 0\nwait 2\nscreen\n"
                + "trigger right 1\nwait 150\ntrigger right 0\nwait 2\nscreen\n"
                + "press DPadRight\npress A\nwait 30\nscreen\n");
            string[] frames = run.Screens();

            // Shown lines are 24 pixels apart from 143, so the line at 359 is the tenth, 143 + 9 ×
            // 24.
            Assert.Contains("sprite MenuImages/RulesMenu 320 100\n", frames[0]);
            Assert.Contains("text 596 121 KLONDIKE\n", frames[0]);
            Assert.Contains("text 390 143       Game Type:  Klondike         Decks: 1\n", frames[0]);
            Assert.Contains("text 340 359     The top card may be played to the Foundations.\n", frames[0]);
            // Nineteen lines, ten shown: the arrow stops with the last line at the bottom.
            Assert.Contains("text 340 143     The top card may be played to the Foundations.\n", frames[1]);
            Assert.Contains("text 340 311     The top card may be played to the Tableau or Foundations.\n", frames[1]);
            Assert.Contains("cue ScrollDown\n", frames[1]);
            // The left trigger held for 30 frames scrolls up, moving the line off the top row. The
            // right trigger held for 150 frames scrolls back to the end.
            Assert.Contains("cue ScrollUp\n", frames[2]);
            Assert.DoesNotContain("text 340 143     The top card may be played to the Foundations.\n", frames[2]);
            Assert.Contains("text 340 143     The top card may be played to the Foundations.\n", frames[3]);
            // DPadRight then A picks OK, which closes the page and brings back the clock.
            Assert.DoesNotContain("RulesMenu", frames[4]);
            Assert.Contains("text 600 643", frames[4]);
        }

        [Fact]
        public void OptionsPagesTakeEffectAreSavedAndReadBackAtTheNextStart()
        {
            // X first opens the mini menu, which is still shown at the seventh screen. The options
            // pages are then set one by one, with a screen after each page, before the left
            // trigger goes back, OK closes, and a menu choice made with DPadUp and A follows.
            GameRun run = new GameRun().Play(ToPlay + "press X\nwait 2\n" + OpenOptions + "screen\n"
                + "press DPadLeft\npress A\nwait 2\nscreen\n"
                + "press DPadUp\npress A\npress DPadUp\npress A\npress DPadUp\npress A\npress DPadUp\npress DPadUp\npress A\nwait 2\nscreen\n"
                + Repeat("press DPadDown\n", 4) + NextPage
                + "press DPadUp\npress A\npress DPadDown\n" + Repeat("press DPadRight\n", 8) + "press A\nwait 2\nscreen\n"
                + NextPage + "press DPadUp\npress A\npress DPadUp\npress A\npress DPadDown\npress DPadDown\n"
                + Repeat("press DPadLeft\n", 8) + "press A\nwait 2\nscreen\n"
                + NextPage + "press DPadUp\npress A\n" + NextPage + "press DPadUp\npress A\n" + NextPage + "wait 2\nscreen\n"
                + "trigger left 1\nwait 2\ntrigger left 0\n" + Repeat("press DPadDown\n", 3) + "press A\nwait 30\nscreen\n"
                + OpenMenu + "press DPadUp\npress A\nwait 30\nscreen\n");
            string[] frames = run.Screens();

            Assert.Contains("sprite MenuImages/ControlsPage 390 100\ntext 830 120 1/7\n", frames[0]);
            Assert.Contains("text 830 120 2/7\n", frames[1]);
            // Boxes are 48 pixels apart from 143, and page 2 opens with the second and fifth
            // ticked.
            Assert.Contains("text 426 191 X\ntext 426 335 X\ntext 450 143", frames[1]);
            Assert.Contains("shape 421 144 441 354\n", frames[1]);
            // The page-2 toggles leave all four top boxes ticked.
            Assert.Contains("text 426 143 X\ntext 426 191 X\ntext 426 239 X\ntext 426 287 X\ntext 450 143", frames[2]);
            Assert.Contains("text 830 120 3/7\n", frames[3]);
            Assert.DoesNotContain("text 427 143 X", frames[3]);
            // Page 3's top box is now unticked, and after eight steps right the shape ends at x
            // 748.
            Assert.Contains("shape 421 144 748 208\n", frames[3]);
            // With no music library the music box unticks itself; the effects knob stands at 0.9.
            Assert.Contains("text 427 143 X\n", frames[4]);
            Assert.DoesNotContain("text 427 239 X", frames[4]);
            Assert.Contains("shape 421 144 748 304\n", frames[4]);
            Assert.Contains("sprite MenuImages/CreditsPage 390 100\ntext 830 120 7/7\n", frames[5]);
            // The background and card back chosen on the later pages are in play as soon as OK
            // closes the options.
            Assert.Contains("sprite Backgrounds/Winter 0 0\n", frames[6]);
            Assert.Contains("sprite CardImages/Backs/Daisy 310 180\n", frames[6]);
            Assert.Contains("sprite RadialMenu/MiniMenuLeft", frames[6]);
            // The menu choice made with DPadUp and A leaves the mini menu closed.
            Assert.DoesNotContain("sprite RadialMenu/MiniMenuLeft", frames[7]);
            Assert.Equal("false", Option(run, "usedragndrop"));
            Assert.Equal("false", Option(run, "dndvision"));
            Assert.Equal("true", Option(run, "autonewgame"));
            Assert.Equal("true", Option(run, "disableautoatend"));
            Assert.Equal("false", Option(run, "freecursor"));
            // 19 comes from the eight steps right on page 3.
            Assert.Equal("19", Option(run, "gamepadspeed"));
            Assert.Equal("0.9", Option(run, "soundfxvolume"));
            Assert.Equal("0.1", Option(run, "musicvolume"));
            Assert.Equal("false", Option(run, "usemusic"));
            Assert.Equal("Daisy", Option(run, "cardback"));
            Assert.Equal("Winter", Option(run, "background"));

            // This run uses the same GameRun, whose Storage path is unchanged, so this start reads
            // the file the first run wrote. The list screen already shows the Winter background.
            run.Play(GameRun.ToGameList + "screen\npress A\nwait 40\n" + OpenOptions + "press DPadLeft\npress A\nwait 2\nscreen\n"
                + Repeat("press DPadUp\n", 4) + "press A\n" + Repeat("press DPadDown\n", 3) + NextPage + "wait 2\nscreen\n"
                + "press DPadUp\npress A\n" + NextPage + "wait 2\nscreen\n"
                + "press DPadUp\npress A\nwait 2\nscreen\n"
                + Repeat("press DPadDown\n", 3) + "press A\nwait 30\nscreen\n"
                + "stick left 1 0\nwait 6\nstick left 0 0\nwait 1\nscreen\n");
            frames = run.Screens();

            Assert.Contains("sprite Backgrounds/Winter 0 0\n", frames[0]);
            // Page 2 comes back with all four boxes ticked, as saved. Up four times and A then
            // unticks the top box, and the next page is drawn at once in the narrower layout.
            Assert.Contains("text 426 143 X\ntext 426 191 X\ntext 426 239 X\ntext 426 287 X\ntext 450 143", frames[1]);
            // Widescreen off: the page and its knob move to the 960-wide layout.
            Assert.Contains("sprite MenuImages/BasicMenu 230 100\ntext 670 120 3/7\n", frames[2]);
            // Every x is 160 less than in the first run: 421 becomes 261 and 748 becomes 588.
            Assert.Contains("shape 261 144 588 208\n", frames[2]);
            Assert.Contains("shape 261 144 588 304\n", frames[3]);
            // Effects down to 0.1 leaves the music knob, read back at 0.1, as far right as it.
            Assert.Contains("shape 261 144 460 304\n", frames[4]);
            // The card back moves left by the same 160, from 310 to 150.
            Assert.Contains("sprite CardImages/Backs/Daisy 150 180\n", frames[5]);
            // The free cursor moves half the cursor speed of 19 each frame.
            float start = float.Parse(Regex.Match(frames[5], "cursor1 ([0-9.]+) ").Groups[1].Value);
            float end = float.Parse(Regex.Match(frames[6], "cursor1 ([0-9.]+) ").Groups[1].Value);
            // Six frames of push at 9.5 pixels a frame give 57.
            Assert.Equal(57f, end - start);
            Assert.Equal("false", Option(run, "usewidescreen"));
            Assert.Equal("true", Option(run, "freecursor"));
            Assert.Equal("0.1", Option(run, "soundfxvolume"));
        }

        [Fact]
        public void PagingFromATopRowLeavesTheDPadWorkingOnTheNewPage()
        {
            // From page 2's top row to page 3's, down to the speed slider, two steps right, A, then OK.
            GameRun run = new GameRun().Play(ToPlay + OpenOptions + "press DPadLeft\npress A\n" + Repeat("press DPadUp\n", 5) + NextPage
                + "press DPadDown\npress DPadRight\npress DPadRight\npress A\nwait 2\nscreen\npress DPadDown\npress A\nwait 30\n");

            Assert.Contains("text 830 120 3/7\n", run.Screens()[0]);
            // Both runs start from fresh storage; eight steps right gave 19 and two give 13, one
            // per step.
            Assert.Equal("13", Option(run, "gamepadspeed"));
        }

        [Fact]
        public void DropHighlightingUntickedAndAutoNewGameTickedActInPlay()
        {
            // Drags the King of a nearly won deal over the empty second column and back, then wins.
            string drag = "stick left -1 1\nwait 130\nstick left 1 0\nwait 46\nstick left 0 -1\nwait 30\nstick left 0 0\nwait 1\n"
                + "down A\nwait 5\nstick left 1 0\nwait 12\nstick left 0 0\nwait 1\nscreen\nstick left -1 0\nwait 12\nstick left 0 0\nup A\nwait 40\n";
            // drag parks the cursor at the corner, moves 46 frames right and 30 down onto the
            // King, and holds A. It goes 12 frames right, draws a screen, then comes 12 frames
            // back and releases, so the King ends where it began. Between the two drags, page 2's
            // highlighting and auto-new-game boxes are toggled and OK is pressed; the right
            // shoulder then finishes the deal.
            GameRun run = new GameRun().Play(ToPlay + GameRun.ArrangeLine + "\n" + drag + OpenOptions
                + "press DPadLeft\npress A\npress DPadUp\npress A\npress DPadUp\npress A\n" + Repeat("press DPadDown\n", 3) + "press A\nwait 30\n"
                + drag + "down RightShoulder\nwait 12\nup RightShoulder\nwait 160\nscreen\npress A\nwait 100\nscreen\n",
                game =>
                {
                    // Two minutes on the clock: past the time that earns a Klondike medal.
                    WinStatsTests.NearlyWon(game, 40);
                    GameRun.Set(game, "GTCurrent", TimeSpan.FromMinutes(2));
                });
            string[] frames = run.Screens();

            // Held over the empty column, the King lights it only while highlighting is ticked.
            Assert.Contains("/KingH 400 180\n", frames[0]);
            Assert.Contains("shape 405 185 466 271\n", frames[0]);
            Assert.Contains("/KingH 400 180\n", frames[1]);
            Assert.DoesNotContain("shape 405 185 466 271\n", frames[1]);
            Assert.Contains("sprite MenuImages/leaderboard ", frames[2]);
            // The leaderboard closed, a new deal follows by itself: a full stock and a fresh clock.
            Assert.DoesNotContain("leaderboard", frames[3]);
            Assert.Contains("sprite CardImages/Backs/IndCardBack 220 45\n", frames[3]);
            // The clock's leading 0:00:0 shows the new deal's time has started again from zero.
            Assert.Contains("text 600 643 0:00:0", frames[3]);
        }

        [Fact]
        public void ActionsPlayTheirCuesAndSoundOffSilencesThem()
        {
            // A seeded deal puts the ace of clubs on top of the first column, under the cursor.
            GameRun run = new GameRun().Play(GameRun.ToGameList + GameRun.ArrangeLine + "\npress A\nwait 40\nscreen\n"
                + "down A\nwait 3\nstick left 0 -1\nwait 2\nstick left 0 0\nup A\nwait 2\npress Y\nwait 5\nscreen\n"
                + OpenOptions + "press DPadLeft\npress A\nwait 2\npress DPadLeft\npress A\nwait 2\nscreen\n"
                + NextPage + NextPage + NextPage + Repeat("press DPadUp\n", 4) + "press A\nwait 2\nscreen\n"
                + NextPage + Repeat("press DPadDown\n", 4) + "press A\nwait 30\n" + OpenMenu + "press DPadUp\npress A\nwait 30\n"
                + "press A\nwait 2\nscreen\n" + OpenOptions + "trigger left 1\nwait 2\ntrigger left 0\nwait 1\n"
                + Repeat("press DPadUp\n", 4) + "press A\nwait 2\nscreen\n", game => GameRun.Set(game, "rand", new Random(2)));
            string[] frames = run.Screens();

            Assert.Contains("sprite CardImages/HD/AceC 310 312\n", frames[0]);
            // Picking the ace up and dropping it plays two tick cues, and Y sending it up plays
            // Plip.
            Assert.Contains("cue Card Tick\ncue Card Tick Low\n", frames[1]);
            Assert.Contains("cue Plip\n", frames[1]);
            // Moving through the options pages and boxes sounds the button and scroll cues.
            Assert.Contains("cue BtnDown\ncue BtnUp\ncue ScrollUp\ncue ScrollDown\n", frames[2]);
            Assert.Contains("text 450 143 Play Sound Effects\n", frames[3]);
            Assert.DoesNotContain("text 427 143 X", frames[3]);
            // With effects unticked and saved, the new deal and the A press print no cue.
            Assert.DoesNotContain("cue ", frames[4]);
            Assert.Contains("text 600 643", frames[4]);
            // Ticked again on page 4, back from page 5 where the options closed, nothing done
            // while it was off sounds.
            Assert.Contains("text 427 143 X\n", frames[5]);
            Assert.DoesNotContain("cue Scroll", frames[5]);
        }

        [Fact]
        public void TrialExitShowsBuyPageWhereXOpensMarketplaceAndBExitsSavingProfile()
        {
            // The list screen shows a buy button. Taking the wedge below with DPadDown and A opens
            // the buy page in place of the table. X prints marketplace and keeps that page, and B
            // quits.
            GameRun run = new GameRun().Play(GameRun.ToGameList + "screen\npress A\nwait 40\n" + OpenMenu
                + "press DPadDown\npress A\nwait 5\nscreen\npress X\nwait 5\nscreen\npress B\nwait 5\nscreen\n");
            string[] frames = run.Screens();

            Assert.Contains("sprite MenuImages/BuyBtn 750 400\n", frames[0]);
            Assert.Contains("sprite MenuImages/BuyItPage 608 150\n", frames[1]);
            Assert.DoesNotContain("CardImages", frames[1]);
            Assert.Contains("marketplace\n", frames[2]);
            Assert.Contains("sprite MenuImages/BuyItPage 608 150\n", frames[2]);
            // B ended the game: the last screen was never drawn.
            Assert.Equal(3, frames.Length);
            XElement played = XDocument.Parse(run.File("WSProfiles", "TesterWSP.xml")).Root.Element("gamesplayed");
            // The profile written on exit holds 1 in the entry at index 10 of gamesplayed.
            Assert.Equal("1", played.Elements().ElementAt(10).Value);
        }

        [Fact]
        public void MusicPlaysFromLibraryFollowsWithNextTrackAndTheBoxStopsAndStartsIt()
        {
            // A Guid in the folder name keeps each run's music apart.
            string music = Path.Combine(Path.GetTempPath(), "ws-music-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(Path.Combine(music, "Album"));
            // One lasts six seconds and Two lasts one, so One can end and Two follow within the
            // run.
            WriteSilence(Path.Combine(music, "Album", "One.wav"), 6);
            WriteSilence(Path.Combine(music, "Album", "Two.wav"), 1);
            // The game takes its music library from XNA_MUSIC.
            Environment.SetEnvironmentVariable("XNA_MUSIC", music);
            try
            {
                // Three pages on, two ups reach the music box. A unticks it, the next A ticks it
                // and One starts over, and a third A unticks it for 420 frames. A last A ticks it
                // before the run ends, and that ticked state is what gets saved.
                GameRun run = new GameRun().Play(ToPlay + "wait 420\n" + OpenOptions + NextPage + NextPage + NextPage
                    + "press DPadUp\npress DPadUp\npress A\nwait 2\nscreen\npress A\nwait 2\nscreen\n"
                    + "press A\nwait 420\nscreen\npress A\nwait 2\n");
                string[] frames = run.Screens();

                // The first screen holds every song line printed since the start, One and then Two
                // after it.
                Assert.Equal("song One\nsong Two\n", string.Concat(Regex.Matches(frames[0], "song .*\n").Select(m => m.Value)));
                Assert.DoesNotContain("text 427 239 X", frames[0]);
                Assert.Contains("song One\n", frames[1]);
                Assert.Contains("text 427 239 X\n", frames[1]);
                // Unticked at once, One is stopped: its end, a second past the five-second
                // guard, no longer brings on Two as it did in the first frame.
                Assert.DoesNotContain("song ", frames[2]);
                Assert.Equal("true", Option(run, "usemusic"));
            }
            finally
            {
                // Clearing the variable and the folder leaves later tests with no music library,
                // which the options test's music box relies on.
                Environment.SetEnvironmentVariable("XNA_MUSIC", null);
                Directory.Delete(music, true);
            }
        }

        [Fact]
        public void MusicCanComeFromTheLastAlbumAndPassesOverAnAlbumWithoutSongs()
        {
            string music = Path.Combine(Path.GetTempPath(), "ws-music-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(Path.Combine(music, "First"));
            Directory.CreateDirectory(Path.Combine(music, "Last"));
            WriteSilence(Path.Combine(music, "Last", "Two.wav"), 6);
            Environment.SetEnvironmentVariable("XNA_MUSIC", music);
            try
            {
                // This seed's picks of two albums are the second, then the first, which has no
                // songs, twice, then the second again.
                GameRun run = new GameRun().Play(GameRun.ArrangeLine + "\n" + GameRun.ToGameList + "wait 420\n", game => GameRun.Set(game, "rand", new Random(2)));

                // The arrange line comes first, so the seeded Random is in place before any album
                // is picked. The empty First album prints no song, which leaves two lines for the
                // two picks of Last.
                Assert.Equal(2, Regex.Matches(run.Output, "song Two\n").Count);
            }
            finally
            {
                Environment.SetEnvironmentVariable("XNA_MUSIC", null);
                Directory.Delete(music, true);
            }
        }

        /// <summary>
        /// Writes a wave file of silence, 8 kHz mono 8-bit, lasting the given seconds.
        /// </summary>
        private static void WriteSilence(string file, int seconds)
        {
            // 8000 one-byte samples a second means six seconds make 48000 data bytes.
            int size = 8000 * seconds;
            using (BinaryWriter writer = new BinaryWriter(File.Create(file)))
            {
                writer.Write(Encoding.ASCII.GetBytes("RIFF"));
                // The RIFF size counts the 36 header bytes after this field plus the data, 48036
                // for six seconds.
                writer.Write(36 + size);
                writer.Write(Encoding.ASCII.GetBytes("WAVEfmt "));
                // The fmt chunk is 16 bytes: format 1 (PCM), one channel, 8000 Hz, 8000 bytes a
                // second, 1-byte blocks and 8 bits a sample.
                writer.Write(16);
                writer.Write((short)1);
                writer.Write((short)1);
                writer.Write(8000);
                writer.Write(8000);
                writer.Write((short)1);
                writer.Write((short)8);
                writer.Write(Encoding.ASCII.GetBytes("data"));
                writer.Write(size);
                // 128 is the midpoint of unsigned 8-bit PCM, so every sample is silence.
                writer.Write(Enumerable.Repeat((byte)128, size).ToArray());
            }
        }
    }
}
