using System;
using System.IO;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;
using System.Xml.Linq;
using Microsoft.Xna.Framework.GamerServices;
using Xunit;

namespace WinSolitaire.Tests
{
    public class MenuOptionsTests
    {
        // Starts a Klondike deal from the game list.
        private const string ToPlay = GameRun.ToGameList + "press A\nwait 40\n";
        private const string OpenMenu = "press Start\nwait 10\n";
        private const string OpenOptions = OpenMenu + "stick left -1 0\nwait 2\nstick left 0 0\npress A\nwait 30\n";
        private const string NextPage = "trigger right 1\nwait 2\ntrigger right 0\n";
        private const string FrameEnd = "sprite RenderTarget2D 0 0\n";

        /// <summary>
        /// What each `screen` printed, in order, with any cue or song lines printed before it.
        /// </summary>
        private static string[] Frames(string output)
        {
            return output.Split(new[] { FrameEnd }, StringSplitOptions.None);
        }

        private static string Option(GameRun run, string name)
        {
            return XDocument.Parse(run.File("WSOptions", "GameOptions.xml")).Root.Element(name).Value;
        }

        private static string Repeat(string line, int times)
        {
            return string.Concat(Enumerable.Repeat(line, times));
        }

        [Fact]
        public void PauseMenuPicksEachWayClosesWithBOrStartAndOpensGameType()
        {
            GameRun run = new GameRun().Play(ToPlay + OpenMenu
                + "stick left 1 0.2\nwait 2\nstick left 0 0\nwait 2\nscreen\n"
                + "press DPadUp\nwait 2\nscreen\n"
                + "press DPadLeft\nwait 180\nscreen\n"
                + "press B\nwait 5\nscreen\n"
                + OpenMenu + "screen\npress Start\nwait 10\nscreen\n"
                + OpenMenu + "press DPadRight\npress A\nwait 30\nscreen\n");
            string[] frames = Frames(run.Output);

            Assert.Contains("sprite RadialMenu/RadGameType 490 210\n", frames[0]);
            Assert.Contains("shape 0 0 1280 720\n", frames[0]);
            Assert.DoesNotContain("text 600 643", frames[0]);
            Assert.Contains("sprite RadialMenu/RadNewGame 490 210\n", frames[1]);
            Assert.Contains("sprite RadialMenu/RadOptions 490 210\n", frames[2]);
            Assert.DoesNotContain("RadialMenu/Radial menu", frames[3]);
            // The clock stood still for the three seconds the menu was open.
            Assert.Matches("text 600 643 0:00:0[01]\n", frames[3]);
            Assert.Contains("sprite RadialMenu/Radial menu 490 210\n", frames[4]);
            Assert.DoesNotContain("RadialMenu/Rad", frames[4].Replace("RadialMenu/Radial menu", ""));
            Assert.DoesNotContain("RadialMenu/Radial menu", frames[5]);
            Assert.Contains("text 600 643", frames[5]);
            Assert.Contains("text 420 239 Klondike\n", frames[6]);
            Assert.Contains("cue BtnUp\n", frames[6]);
        }

        [Fact]
        public void RulesPageShowsGameRulesScrollsToTheirEndAndOkCloses()
        {
            GameRun run = new GameRun().Play(ToPlay + OpenMenu
                + "stick left -0.7 -0.7\nwait 2\nstick left 0 0\npress A\nwait 30\nscreen\n"
                + "press DPadLeft\n" + Repeat("press A\n", 11) + "screen\n"
                + "trigger left 1\nwait 30\ntrigger left 0\nwait 2\nscreen\n"
                + "trigger right 1\nwait 150\ntrigger right 0\nwait 2\nscreen\n"
                + "press DPadRight\npress A\nwait 30\nscreen\n");
            string[] frames = Frames(run.Output);

            Assert.Contains("sprite MenuImages/RulesMenu 320 100\n", frames[0]);
            Assert.Contains("text 596 121 KLONDIKE\n", frames[0]);
            Assert.Contains("text 390 143       Game Type:  Klondike         Decks: 1\n", frames[0]);
            Assert.Contains("text 340 359     The top card may be played to the Foundations.\n", frames[0]);
            // Nineteen lines, ten shown: the arrow stops with the last line at the bottom.
            Assert.Contains("text 340 143     The top card may be played to the Foundations.\n", frames[1]);
            Assert.Contains("text 340 311     The top card may be played to the Tableau or Foundations.\n", frames[1]);
            Assert.Contains("cue ScrollDown\n", frames[1]);
            Assert.Contains("cue ScrollUp\n", frames[2]);
            Assert.DoesNotContain("text 340 143     The top card may be played to the Foundations.\n", frames[2]);
            Assert.Contains("text 340 143     The top card may be played to the Foundations.\n", frames[3]);
            Assert.DoesNotContain("RulesMenu", frames[4]);
            Assert.Contains("text 600 643", frames[4]);
        }
    }
}
