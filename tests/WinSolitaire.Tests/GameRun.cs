using System;
using System.IO;
using System.Linq;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace WinSolitaire.Tests
{
    /// <summary>
    /// Runs the game from Program's start with a command script on standard input, in a fresh
    /// storage folder, and gives back what it printed.
    /// </summary>
    public class GameRun
    {
        public const string ToGameList = "wait 310\npress Start\nwait 30\n";

        public string Storage = Path.Combine(Path.GetTempPath(), "ws-" + Guid.NewGuid().ToString("N"));
        public string Output = "";

        public GameRun Play(string script)
        {
            Environment.SetEnvironmentVariable("XNA_STORAGE", Storage);
            Environment.SetEnvironmentVariable("XNA_GAMERTAG", "Tester");
            TextReader oldIn = Console.In;
            TextWriter oldOut = Console.Out;
            StringWriter output = new StringWriter();
            Console.SetIn(new StringReader(script));
            Console.SetOut(output);
            try
            {
                typeof(Game1).Assembly.EntryPoint.Invoke(null, new object[] { new string[0] });
            }
            finally
            {
                Console.SetIn(oldIn);
                Console.SetOut(oldOut);
            }
            Output = output.ToString();
            return this;
        }

        public string File(string container, string name)
        {
            return System.IO.File.ReadAllText(Path.Combine(Storage, container, name));
        }
    }
}
