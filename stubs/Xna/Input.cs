// Stand-in for XNA Framework 3.1: the input devices. Pad One is connected and holds the buttons,
// sticks and triggers set by the input driver; pads Two to Four are disconnected with everything
// released. The keyboard has no key pressed (the game is an Xbox build) and moving the mouse does
// nothing.

using System;

namespace Microsoft.Xna.Framework.Input
{
    public enum ButtonState
    {
        Released,
        Pressed
    }

    /// <summary>
    /// The pad buttons the input driver knows by name.
    /// </summary>
    [Flags]
    internal enum PadButton
    {
        A = 1 << 0,
        B = 1 << 1,
        X = 1 << 2,
        Y = 1 << 3,
        Start = 1 << 4,
        Back = 1 << 5,
        LeftShoulder = 1 << 6,
        RightShoulder = 1 << 7,
        LeftStick = 1 << 8,
        RightStick = 1 << 9,
        DPadUp = 1 << 10,
        DPadDown = 1 << 11,
        DPadLeft = 1 << 12,
        DPadRight = 1 << 13
    }

    public struct GamePadButtons
    {
        private readonly PadButton down;

        internal GamePadButtons(PadButton down)
        {
            this.down = down;
        }

        public ButtonState A { get { return State(PadButton.A); } }
        public ButtonState B { get { return State(PadButton.B); } }
        public ButtonState X { get { return State(PadButton.X); } }
        public ButtonState Y { get { return State(PadButton.Y); } }
        public ButtonState Start { get { return State(PadButton.Start); } }
        public ButtonState Back { get { return State(PadButton.Back); } }
        public ButtonState LeftShoulder { get { return State(PadButton.LeftShoulder); } }
        public ButtonState RightShoulder { get { return State(PadButton.RightShoulder); } }
        public ButtonState LeftStick { get { return State(PadButton.LeftStick); } }
        public ButtonState RightStick { get { return State(PadButton.RightStick); } }

        private ButtonState State(PadButton button)
        {
            return (down & button) != 0 ? ButtonState.Pressed : ButtonState.Released;
        }
    }

    public struct GamePadDPad
    {
        private readonly PadButton down;

        internal GamePadDPad(PadButton down)
        {
            this.down = down;
        }

        public ButtonState Up { get { return State(PadButton.DPadUp); } }
        public ButtonState Down { get { return State(PadButton.DPadDown); } }
        public ButtonState Left { get { return State(PadButton.DPadLeft); } }
        public ButtonState Right { get { return State(PadButton.DPadRight); } }

        private ButtonState State(PadButton button)
        {
            return (down & button) != 0 ? ButtonState.Pressed : ButtonState.Released;
        }
    }

    public struct GamePadThumbSticks
    {
        private readonly Vector2 left;
        private readonly Vector2 right;

        internal GamePadThumbSticks(Vector2 left, Vector2 right)
        {
            this.left = left;
            this.right = right;
        }

        public Vector2 Left { get { return left; } }
        public Vector2 Right { get { return right; } }
    }

    public struct GamePadTriggers
    {
        private readonly float left;
        private readonly float right;

        internal GamePadTriggers(float left, float right)
        {
            this.left = left;
            this.right = right;
        }

        public float Left { get { return left; } }
        public float Right { get { return right; } }
    }

    public struct GamePadState
    {
        private readonly bool connected;
        private readonly PadButton down;
        private readonly GamePadThumbSticks thumbSticks;
        private readonly GamePadTriggers triggers;

        internal GamePadState(bool connected, PadButton down, GamePadThumbSticks thumbSticks, GamePadTriggers triggers)
        {
            this.connected = connected;
            this.down = down;
            this.thumbSticks = thumbSticks;
            this.triggers = triggers;
        }

        public bool IsConnected { get { return connected; } }
        public GamePadButtons Buttons { get { return new GamePadButtons(down); } }
        public GamePadDPad DPad { get { return new GamePadDPad(down); } }
        public GamePadThumbSticks ThumbSticks { get { return thumbSticks; } }
        public GamePadTriggers Triggers { get { return triggers; } }
    }

    public static class GamePad
    {
        private static PadButton down;
        private static Vector2 leftStick;
        private static Vector2 rightStick;
        private static float leftTrigger;
        private static float rightTrigger;

        /// <summary>
        /// Returns the stick and trigger values exactly as last set, with no dead zone and no
        /// clamping, unlike XNA's GetState(PlayerIndex), which applies the IndependentAxes dead
        /// zone to the sticks.
        /// </summary>
        public static GamePadState GetState(PlayerIndex playerIndex)
        {
            if (playerIndex != PlayerIndex.One)
            {
                return new GamePadState();
            }
            return new GamePadState(true, down,
                                    new GamePadThumbSticks(leftStick, rightStick),
                                    new GamePadTriggers(leftTrigger, rightTrigger));
        }

        internal static void Reset()
        {
            down = 0;
            leftStick = Vector2.Zero;
            rightStick = Vector2.Zero;
            leftTrigger = 0f;
            rightTrigger = 0f;
        }

        internal static void SetButton(PadButton button, bool pressed)
        {
            if (pressed)
            {
                down |= button;
            }
            else
            {
                down &= ~button;
            }
        }

        internal static void SetStick(bool left, Vector2 position)
        {
            if (left)
            {
                leftStick = position;
            }
            else
            {
                rightStick = position;
            }
        }

        internal static void SetTrigger(bool left, float value)
        {
            if (left)
            {
                leftTrigger = value;
            }
            else
            {
                rightTrigger = value;
            }
        }
    }

    /// <summary>
    /// The keys the game names (their values are the Windows virtual-key codes).
    /// </summary>
    public enum Keys
    {
        Tab = 9,
        Enter = 13,
        Escape = 27,
        PageUp = 33,
        PageDown = 34,
        End = 35,
        Home = 36,
        LeftWindows = 91,
        RightWindows = 92,
        Apps = 93,
        LeftShift = 160,
        RightShift = 161,
        LeftControl = 162,
        RightControl = 163,
        LeftAlt = 164,
        RightAlt = 165,
        OemSemicolon = 186,
        OemPlus = 187,
        OemComma = 188,
        OemMinus = 189,
        OemPeriod = 190,
        OemQuestion = 191,
        OemTilde = 192,
        OemOpenBrackets = 219,
        OemPipe = 220,
        OemCloseBrackets = 221,
        OemQuotes = 222
    }

    public struct KeyboardState
    {
        public Keys[] GetPressedKeys()
        {
            return new Keys[0];
        }
    }

    public static class Keyboard
    {
        public static KeyboardState GetState()
        {
            return new KeyboardState();
        }
    }

    public static class Mouse
    {
        public static void SetPosition(int x, int y)
        {
        }
    }
}
