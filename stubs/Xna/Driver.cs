// Stand-in for XNA Framework 3.1: the input driver. The devices are driven by commands read one
// per line between frames:
//   wait N                 run N frames with the pad as it is
//   press B                button B down for one frame, then up for one frame
//   down B / up B          hold or release button B until told otherwise (no frames)
//   stick left|right X Y   set a thumbstick, -1..1, until changed
//   trigger left|right V   set a trigger, 0..1, until changed
//   text WORDS             the answer typed into the open on-screen keyboard (no words: cancel)
//   screen                 print the draw list of the last whole frame
// B is one of A B X Y Start Back LeftShoulder RightShoulder LeftStick RightStick DPadUp DPadDown
// DPadLeft DPadRight. Lines starting with # are comments; blank lines are skipped. A line that
// cannot be understood (or a `text` with no keyboard open) is reported on standard error and
// skipped. Each Game.Run starts afresh: pad released, no Guide dialog open, no song playing and no
// handlers on the static events, the gamer signed in again (trial mode stays as a test set it).

using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Media;

namespace Microsoft.Xna.Framework
{
    internal static class InputDriver
    {
        /// <summary>
        /// A change to the pad made before a run of frames.
        /// </summary>
        private struct Step
        {
            public Action Before;
            public int Frames;
        }

        private static readonly Queue<Step> steps = new Queue<Step>();
        private static TextReader input;
        private static Game game;
        private static int framesLeft;

        /// <summary>
        /// Resets every device to its starting state for a new run of the game.
        /// </summary>
        internal static void Start(Game running, TextReader reader)
        {
            game = running;
            input = reader;
            steps.Clear();
            framesLeft = 0;
            GamePad.Reset();
            Guide.Reset();
            Gamer.Reset();
            MediaPlayer.Reset();
        }

        /// <summary>
        /// Grants the next frame, reading commands until one grants frames. Returns false at the
        /// end of the input.
        /// </summary>
        internal static bool NextFrame()
        {
            while (framesLeft == 0)
            {
                if (steps.Count > 0)
                {
                    Step step = steps.Dequeue();
                    if (step.Before != null)
                    {
                        step.Before();
                    }
                    framesLeft = step.Frames;
                    continue;
                }
                string line = input.ReadLine();
                if (line == null)
                {
                    return false;
                }
                Execute(line);
            }
            framesLeft--;
            return true;
        }

        internal static void Print(string line)
        {
            Console.Out.WriteLine(line);
            Console.Out.Flush();
        }

        private static void Execute(string line)
        {
            string text = line.Trim();
            if (text.Length == 0 || text.StartsWith("#"))
            {
                return;
            }
            string[] words = text.Split((char[])null, StringSplitOptions.RemoveEmptyEntries);
            bool understood = false;
            switch (words[0])
            {
                case "wait":
                    int frames;
                    if (words.Length == 2 && int.TryParse(words[1], NumberStyles.Integer, CultureInfo.InvariantCulture, out frames) && frames >= 0)
                    {
                        steps.Enqueue(new Step { Frames = frames });
                        understood = true;
                    }
                    break;
                case "press":
                    PadButton pressed;
                    if (words.Length == 2 && TryButton(words[1], out pressed))
                    {
                        steps.Enqueue(new Step { Before = () => GamePad.SetButton(pressed, true), Frames = 1 });
                        steps.Enqueue(new Step { Before = () => GamePad.SetButton(pressed, false), Frames = 1 });
                        understood = true;
                    }
                    break;
                case "down":
                case "up":
                    PadButton button;
                    if (words.Length == 2 && TryButton(words[1], out button))
                    {
                        GamePad.SetButton(button, words[0] == "down");
                        understood = true;
                    }
                    break;
                case "stick":
                    float x, y;
                    if (words.Length == 4 && (words[1] == "left" || words[1] == "right") && TryNumber(words[2], out x) && TryNumber(words[3], out y))
                    {
                        GamePad.SetStick(words[1] == "left", new Vector2(Clamp(x, -1f, 1f), Clamp(y, -1f, 1f)));
                        understood = true;
                    }
                    break;
                case "trigger":
                    float value;
                    if (words.Length == 3 && (words[1] == "left" || words[1] == "right") && TryNumber(words[2], out value))
                    {
                        GamePad.SetTrigger(words[1] == "left", Clamp(value, 0f, 1f));
                        understood = true;
                    }
                    break;
                case "text":
                    string typed = words.Length == 1 ? null : text.Substring(4).Trim();
                    understood = Guide.TypeKeyboardInput(typed);
                    break;
                case "screen":
                    if (words.Length == 1)
                    {
                        if (game.GraphicsDevice != null)
                        {
                            foreach (string drawn in game.GraphicsDevice.LastFrame)
                            {
                                Print(drawn);
                            }
                        }
                        understood = true;
                    }
                    break;
            }
            if (!understood)
            {
                Console.Error.WriteLine("input: cannot understand '" + text + "'");
            }
        }

        private static bool TryButton(string name, out PadButton button)
        {
            button = 0;
            return name.Length > 0 && char.IsLetter(name[0]) && Enum.TryParse(name, true, out button);
        }

        private static bool TryNumber(string word, out float value)
        {
            return float.TryParse(word, NumberStyles.Float, CultureInfo.InvariantCulture, out value);
        }

        private static float Clamp(float value, float min, float max)
        {
            return Math.Max(min, Math.Min(max, value));
        }
    }
}
