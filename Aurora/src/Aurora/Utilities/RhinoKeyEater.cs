using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using System.Windows.Forms;

namespace Aurora.Utilities
{
    /// <summary>
    /// Temporary, local Rhino key suppressor.
    /// Install when your brush becomes active; Dispose when it ends.
    /// We only swallow specific keys (e.g., Prior/Next to stop Rhino layer switching).
    /// </summary>
    internal sealed class RhinoKeyEater : IMessageFilter, IDisposable
    {
        private readonly Func<bool> _gate;
        private bool _installed;

        private const int WM_KEYDOWN = 0x0100;
        private const int WM_SYSKEYDOWN = 0x0104;

        private readonly HashSet<Keys> _keys = new HashSet<Keys>();

        public RhinoKeyEater(Func<bool> gate, bool swallowPageKeys)
        {
            _gate = gate ?? throw new ArgumentNullException(nameof(gate));

            if (swallowPageKeys)
            {
                _keys.Add(Keys.Prior); // Page Up
                _keys.Add(Keys.Next);  // Page Down
            }
        }

        public void Install()
        {
            if (_installed) return;
            Application.AddMessageFilter(this);
            _installed = true;
        }

        public bool PreFilterMessage(ref Message m)
        {
            if (!_installed) return false;
            if (!_gate()) return false;

            if (m.Msg == WM_KEYDOWN || m.Msg == WM_SYSKEYDOWN)
            {
                var key = (Keys)((int)m.WParam & 0xFFFF);
                if (_keys.Contains(key))
                {
                    return true; // swallow
                }
            }

            return false;
        }

        public void Dispose()
        {
            if (!_installed) return;
            Application.RemoveMessageFilter(this);
            _installed = false;
        }
    }

    /// <summary>
    /// Provides consistent key-up behavior AND OS-like key-hold repeat behavior.
    /// </summary>
    internal static class WinKeyState
    {
        [DllImport("user32.dll")]
        private static extern short GetAsyncKeyState(int vKey);

        public static bool IsDown(Keys key)
        {
            return (GetAsyncKeyState((int)key) & 0x8000) != 0;
        }

        /// <summary>
        /// Synthetic key-repeat with an initial delay and a repeat rate.
        /// </summary>
        internal sealed class RepeatKey
        {
            private readonly Keys _key;
            private bool _wasDown;
            private long _nextRepeatTick;

            public RepeatKey(Keys key)
            {
                _key = key;
            }

            /// <summary>
            /// Returns true on the first press tick and then on repeated ticks while held.
            /// </summary>
            public bool Consume(long nowTicks, int initialDelayMs, int repeatDelayMs)
            {
                bool down = WinKeyState.IsDown(_key);

                if (!down)
                {
                    _wasDown = false;
                    _nextRepeatTick = 0;
                    return false;
                }

                if (!_wasDown)
                {
                    _wasDown = true;
                    _nextRepeatTick = nowTicks + (initialDelayMs * 10000L);
                    return true;
                }

                if (nowTicks >= _nextRepeatTick)
                {
                    _nextRepeatTick = nowTicks + (repeatDelayMs * 10000L);
                    return true;
                }

                return false;
            }
        }
    }
}
