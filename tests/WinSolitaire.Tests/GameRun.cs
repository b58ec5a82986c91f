using System;
using System.IO;
using System.Reflection;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace WinSolitaire.Tests
{
    /// <summary>
    /// Runs the game with a command script on standard input, in a fresh storage folder, and
    /// gives back what it printed.
    /// </summary>
    public class GameRun
    {
        public const string ToGameList = "wait 310\npress Start\nwait 30\n";
        public const string ArrangeLine = "# arrange";

        public string Storage = Path.Combine(Path.GetTempPath(), "ws-" + Guid.NewGuid().ToString("N"));
        public string Output = "";

        /// <summary>
        /// Runs Program's start.
        /// </summary>
        public GameRun Play(string script)
        {
            return Run(script, () => typeof(Game1).Assembly.EntryPoint.Invoke(null, new object[] { new string[0] }));
        }

        /// <summary>
        /// Runs the game as Program.Main does, calling arrange between frames where the script
        /// holds the line "# arrange", to set up a position that input alone cannot reach.
        /// </summary>
        public GameRun Play(string script, Action<Game1> arrange)
        {
            return Run(script, () =>
            {
                using (Game1 game = new Game1())
                {
                    arrangeStep = () => arrange(game);
                    game.Run();
                }
            });
        }

        private Action arrangeStep;

        private GameRun Run(string script, Action start)
        {
            Environment.SetEnvironmentVariable("XNA_STORAGE", Storage);
            Environment.SetEnvironmentVariable("XNA_GAMERTAG", "Tester");
            TextReader oldIn = Console.In;
            TextWriter oldOut = Console.Out;
            StringWriter output = new StringWriter();
            Console.SetIn(new ArrangingReader(script, () => arrangeStep()));
            Console.SetOut(output);
            try
            {
                start();
            }
            finally
            {
                Console.SetIn(oldIn);
                Console.SetOut(oldOut);
            }
            Output = output.ToString();
            return this;
        }

        /// <summary>
        /// What each `screen` command printed, in order, with the cue and song lines printed
        /// since the screen before it; every frame ends with the render target drawn to the
        /// screen.
        /// </summary>
        public string[] Screens()
        {
            string[] parts = Output.Split("sprite RenderTarget2D 0 0\n");
            return parts[..^1];
        }

        public string File(string container, string name)
        {
            return System.IO.File.ReadAllText(Path.Combine(Storage, container, name));
        }

        public static T Get<T>(object target, string field)
        {
            return (T)Field(target, field).GetValue(target);
        }

        public static void Set(object target, string field, object value)
        {
            Field(target, field).SetValue(target, value);
        }

        public static object Call(object target, string method, params object[] args)
        {
            return target.GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public).Invoke(target, args);
        }

        private static FieldInfo Field(object target, string field)
        {
            return target.GetType().GetField(field, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public);
        }

        /// <summary>
        /// Reads the script line by line and runs the arrange step when it meets its line.
        /// </summary>
        private class ArrangingReader : StringReader
        {
            private Action arrange;

            public ArrangingReader(string script, Action arrange) : base(script)
            {
                this.arrange = arrange;
            }

            public override string ReadLine()
            {
                string line = base.ReadLine();
                if (line == ArrangeLine)
                    arrange();
                return line;
            }
        }
    }
}
