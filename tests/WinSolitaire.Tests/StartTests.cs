/*
 * Plays to the game list, captures it and then presses Start. The list must draw game names at x
 * 420 on their rows, the pause menu must open centred at once, and the options and profile files
 * in storage must record the last game and the player's name.
 */
using System.IO;
using Xunit;

namespace WinSolitaire.Tests
{
    public class StartTests
    {
        [Fact]
        public void StartShowsGameListAndSavesOptionsAndProfile()
        {
            GameRun run = new GameRun().Play(GameRun.ToGameList + "screen\npress Start\nwait 10\nscreen\n");

            Assert.Contains("text 420 239 Klondike\n", run.Output);
            Assert.Contains("text 420 143 Forty Thieves\n", run.Output);
            Assert.Contains("text 420 359 Memory Hard\n", run.Output);
            // The pause menu is centred on the widescreen list from the first.
            Assert.Contains("sprite RadialMenu/Radial menu 490 210\n", run.Screens()[1]);
            Assert.Contains("<lastgameplayed>Klondike</lastgameplayed>", run.File("WSOptions", "TesterGameOptions.xml"));
            Assert.Contains("<playername>Tester</playername>", run.File("WSProfiles", "TesterWSP.xml"));
        }
    }
}
