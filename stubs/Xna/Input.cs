// Part of a plain stand-in for the XNA 3.1 framework (XNA 3.1 cannot be had or run here),
// written for this project; it is not the real framework. This file: keyboard and pad. The state
// is what Game.Run's input script holds in the current frame (only PlayerIndex.One has input).
using System;
using System.Collections.Generic;

namespace Microsoft.Xna.Framework.Input
{
    public enum Keys
    {
        None = 0, Back = 8, Tab = 9, Enter = 13, Pause = 19, CapsLock = 20, Escape = 27, Space = 32,
        PageUp = 33, PageDown = 34, End = 35, Home = 36, Left = 37, Up = 38, Right = 39, Down = 40,
        Select = 41, Print = 42, Execute = 43, PrintScreen = 44, Insert = 45, Delete = 46, Help = 47,
        D0 = 48, D1, D2, D3, D4, D5, D6, D7, D8, D9,
        A = 65, B, C, D, E, F, G, H, I, J, K, L, M, N, O, P, Q, R, S, T, U, V, W, X, Y, Z,
        LeftWindows = 91, RightWindows = 92, Apps = 93, Sleep = 95,
        NumPad0 = 96, NumPad1, NumPad2, NumPad3, NumPad4, NumPad5, NumPad6, NumPad7, NumPad8, NumPad9,
        Multiply = 106, Add = 107, Separator = 108, Subtract = 109, Decimal = 110, Divide = 111,
        F1 = 112, F2, F3, F4, F5, F6, F7, F8, F9, F10, F11, F12, F13, F14, F15, F16, F17, F18, F19, F20, F21, F22, F23, F24,
        NumLock = 144, Scroll = 145,
        LeftShift = 160, RightShift = 161, LeftControl = 162, RightControl = 163, LeftAlt = 164, RightAlt = 165,
        OemSemicolon = 186, OemPlus = 187, OemComma = 188, OemMinus = 189, OemPeriod = 190, OemQuestion = 191,
        OemTilde = 192, OemOpenBrackets = 219, OemPipe = 220, OemCloseBrackets = 221, OemQuotes = 222,
        Oem8 = 223, OemBackslash = 226,
    }

    public enum ButtonState { Released, Pressed }

    [Flags]
    public enum Buttons
    {
        DPadUp = 1, DPadDown = 2, DPadLeft = 4, DPadRight = 8, Start = 16, Back = 32, LeftStick = 64, RightStick = 128,
        LeftShoulder = 256, RightShoulder = 512, BigButton = 2048, A = 4096, B = 8192, X = 16384, Y = 32768,
        LeftThumbstickLeft = 2097152, RightTrigger = 4194304, LeftTrigger = 8388608,
        RightThumbstickUp = 16777216, RightThumbstickDown = 33554432, RightThumbstickRight = 67108864,
        RightThumbstickLeft = 134217728, LeftThumbstickUp = 268435456, LeftThumbstickDown = 536870912,
        LeftThumbstickRight = 1073741824,
    }

    public struct KeyboardState
    {
        private ulong k0, k1, k2, k3; // one bit per key value 0..255

        internal KeyboardState(IEnumerable<Keys> keys)
        {
            k0 = k1 = k2 = k3 = 0;
            foreach (Keys key in keys)
            {
                int v = (int)key & 255;
                ulong bit = 1UL << (v & 63);
                switch (v >> 6)
                {
                    case 0: k0 |= bit; break;
                    case 1: k1 |= bit; break;
                    case 2: k2 |= bit; break;
                    default: k3 |= bit; break;
                }
            }
        }

        public bool IsKeyDown(Keys key)
        {
            int v = (int)key;
            if (v <= 0 || v > 255) return false;
            ulong word = (v >> 6) == 0 ? k0 : (v >> 6) == 1 ? k1 : (v >> 6) == 2 ? k2 : k3;
            return (word & (1UL << (v & 63))) != 0;
        }

        public bool IsKeyUp(Keys key) { return !IsKeyDown(key); }

        public Keys[] GetPressedKeys()
        {
            List<Keys> pressed = new List<Keys>();
            for (int v = 1; v < 256; v++)
                if (IsKeyDown((Keys)v)) pressed.Add((Keys)v);
            return pressed.ToArray();
        }
    }

    public static class Keyboard
    {
        public static KeyboardState GetState() { return new KeyboardState(Host.Held.Keys); }

        public static KeyboardState GetState(PlayerIndex playerIndex)
        {
            return playerIndex == PlayerIndex.One ? GetState() : new KeyboardState();
        }
    }

    public struct GamePadButtons
    {
        private readonly Buttons buttons;

        internal GamePadButtons(Buttons buttons) { this.buttons = buttons; }

        public ButtonState A { get { return Get(Buttons.A); } }
        public ButtonState B { get { return Get(Buttons.B); } }
        public ButtonState X { get { return Get(Buttons.X); } }
        public ButtonState Y { get { return Get(Buttons.Y); } }
        public ButtonState Back { get { return Get(Buttons.Back); } }
        public ButtonState Start { get { return Get(Buttons.Start); } }
        public ButtonState LeftShoulder { get { return Get(Buttons.LeftShoulder); } }
        public ButtonState RightShoulder { get { return Get(Buttons.RightShoulder); } }
        public ButtonState LeftStick { get { return Get(Buttons.LeftStick); } }
        public ButtonState RightStick { get { return Get(Buttons.RightStick); } }
        public ButtonState BigButton { get { return Get(Buttons.BigButton); } }

        private ButtonState Get(Buttons button) { return (buttons & button) != 0 ? ButtonState.Pressed : ButtonState.Released; }
    }

    public struct GamePadDPad
    {
        private readonly Buttons buttons;

        internal GamePadDPad(Buttons buttons) { this.buttons = buttons; }

        public ButtonState Up { get { return Get(Buttons.DPadUp); } }
        public ButtonState Down { get { return Get(Buttons.DPadDown); } }
        public ButtonState Left { get { return Get(Buttons.DPadLeft); } }
        public ButtonState Right { get { return Get(Buttons.DPadRight); } }

        private ButtonState Get(Buttons button) { return (buttons & button) != 0 ? ButtonState.Pressed : ButtonState.Released; }
    }

    public struct GamePadThumbSticks
    {
        private readonly Vector2 left, right;

        internal GamePadThumbSticks(Vector2 left, Vector2 right) { this.left = left; this.right = right; }

        public Vector2 Left { get { return left; } }
        public Vector2 Right { get { return right; } }
    }

    public struct GamePadTriggers
    {
        private readonly float left, right;

        internal GamePadTriggers(float left, float right) { this.left = left; this.right = right; }

        public float Left { get { return left; } }
        public float Right { get { return right; } }
    }

    public struct GamePadState
    {
        private const float Threshold = 0.5f;
        private readonly Buttons buttons;
        private readonly GamePadThumbSticks thumbSticks;
        private readonly GamePadTriggers triggers;
        private readonly bool isConnected;

        internal GamePadState(Buttons buttons, GamePadThumbSticks thumbSticks, GamePadTriggers triggers)
        {
            this.buttons = buttons;
            this.thumbSticks = thumbSticks;
            this.triggers = triggers;
            isConnected = true;
        }

        public bool IsConnected { get { return isConnected; } }
        public GamePadButtons Buttons { get { return new GamePadButtons(buttons); } }
        public GamePadDPad DPad { get { return new GamePadDPad(buttons); } }
        public GamePadThumbSticks ThumbSticks { get { return thumbSticks; } }
        public GamePadTriggers Triggers { get { return triggers; } }

        public bool IsButtonDown(Buttons button) { return (AllDown() & button) == button; }
        public bool IsButtonUp(Buttons button) { return (AllDown() & button) != button; }

        // The held buttons plus the stick directions and triggers read as buttons.
        private Buttons AllDown()
        {
            Buttons all = buttons;
            Vector2 l = thumbSticks.Left, r = thumbSticks.Right;
            if (l.X < -Threshold) all |= Input.Buttons.LeftThumbstickLeft;
            if (l.X > Threshold) all |= Input.Buttons.LeftThumbstickRight;
            if (l.Y > Threshold) all |= Input.Buttons.LeftThumbstickUp;
            if (l.Y < -Threshold) all |= Input.Buttons.LeftThumbstickDown;
            if (r.X < -Threshold) all |= Input.Buttons.RightThumbstickLeft;
            if (r.X > Threshold) all |= Input.Buttons.RightThumbstickRight;
            if (r.Y > Threshold) all |= Input.Buttons.RightThumbstickUp;
            if (r.Y < -Threshold) all |= Input.Buttons.RightThumbstickDown;
            if (triggers.Left > Threshold) all |= Input.Buttons.LeftTrigger;
            if (triggers.Right > Threshold) all |= Input.Buttons.RightTrigger;
            return all;
        }
    }

    public static class GamePad
    {
        public static GamePadState GetState(PlayerIndex playerIndex)
        {
            if (playerIndex != PlayerIndex.One) return new GamePadState();
            HeldInput held = Host.Held;
            // Stick values pass through raw with no dead zone, whereas XNA's GetState applies an
            // independent-axes dead zone by default, so small stick offsets read as zero there.
            return new GamePadState(held.Buttons, new GamePadThumbSticks(held.LeftStick, held.RightStick),
                new GamePadTriggers(held.LeftTrigger, held.RightTrigger));
        }

        public static bool SetVibration(PlayerIndex playerIndex, float leftMotor, float rightMotor)
        {
            // Motor speeds are ignored and nothing vibrates; the result is true only for
            // PlayerIndex.One, whereas XNA returns whether the vibration reached a connected
            // controller.
            return playerIndex == PlayerIndex.One;
        }
    }
}
