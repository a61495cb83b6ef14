/*
 * Lets keyboard shortcuts step a Grasshopper component's brush radius and edge length by writing
 * new values into Number Sliders wired to two of its inputs. SetEnabled hooks Rhino's Idle event.
 * There, a throttled poll reads the modifier and step keys, compounds pending values from a stored
 * base, and schedules a single document solution. That solution's callback pushes the pending
 * values through the connected sliders, clamped to their limits, and makes them the new base.
 * SyncFromSolveInstance overwrites the base with values the owner supplies, and Dispose unhooks
 * Idle.
 */
using System;
using System.Windows.Forms;
using Grasshopper.Kernel;
using Grasshopper.Kernel.Special;
using Rhino;

namespace Aurora.Utilities
{
    /// <summary>
    /// Component-owned keyboard handling for the Aurora Painterly brush family.
    /// Adds PageUp/PageDown (brush size) and Home/End (edge length) while
    /// Ctrl, Alt or Shift is held.
    /// </summary>
    internal sealed class AuroraShortcutController : IDisposable
    {
        /// <summary>
        /// Used both to find the owning document on each poll and to reach the input parameter list
        /// when writing; the constructor rejects null.
        /// </summary>
        private readonly GH_Component _owner;
        /// <summary>
        /// Positions in the owner's input list; an index outside that list turns writes for that
        /// value into no-ops.
        /// </summary>
        private readonly int _mouseRadiusInputIndex;
        private readonly int _edgeLengthInputIndex;

        /// <summary>
        /// Base values that a new burst of steps starts from; replaced by SyncFromSolveInstance and
        /// again after every apply.
        /// </summary>
        private double _currentMouseRadius;
        private double _currentEdgeLength;
        /// <summary>
        /// Meaningful only while the matching _hasPending flag is set; further steps before the
        /// apply compound on these instead of on the base.
        /// </summary>
        private double _pendingMouseRadius;
        private double _pendingEdgeLength;
        private bool _hasPendingMouse;
        private bool _hasPendingEdge;

        private bool _enabled;
        /// <summary>
        /// True from scheduling until the callback finishes, so any number of polls in between
        /// coalesce into one scheduled solution.
        /// </summary>
        private bool _solutionScheduled;
        /// <summary>
        /// Zero means no poll has happened since enabling, which lets the first Idle after
        /// SetEnabled(true) skip the throttle.
        /// </summary>
        private long _lastPollTicks;

        /// <summary>
        /// Passed with the poll time to every RepeatKey.Consume call.
        /// </summary>
        private const int InitialRepeatDelayMs = 200;
        private const int RepeatDelayMs = 35;
        private const int TargetHz = 60;

        private readonly WinKeyState.RepeatKey _brushUp = new WinKeyState.RepeatKey(Keys.PageUp);
        private readonly WinKeyState.RepeatKey _brushDown = new WinKeyState.RepeatKey(Keys.PageDown);
        private readonly WinKeyState.RepeatKey _edgeUp = new WinKeyState.RepeatKey(Keys.Home);
        private readonly WinKeyState.RepeatKey _edgeDown = new WinKeyState.RepeatKey(Keys.End);
        // Optional alternates: ] and [ for brush size.
        private readonly WinKeyState.RepeatKey _brushUpAlt = new WinKeyState.RepeatKey(Keys.OemCloseBrackets);
        private readonly WinKeyState.RepeatKey _brushDownAlt = new WinKeyState.RepeatKey(Keys.OemOpenBrackets);

        public AuroraShortcutController(GH_Component owner, int mouseRadiusInputIndex, int edgeLengthInputIndex)
        {
            _owner = owner ?? throw new ArgumentNullException(nameof(owner));
            _mouseRadiusInputIndex = mouseRadiusInputIndex;
            _edgeLengthInputIndex = edgeLengthInputIndex;
        }

        /// <summary>
        /// Also accept ] / [ as brush-size shortcuts.
        /// Edge length stays on Home/End only.
        /// </summary>
        public bool UseBracketShortcuts { get; set; }

        /// <summary>Called from SolveInstance so click-time values become the shortcut base.</summary>
        public void SyncFromSolveInstance(double mouseRadius, double edgeLength)
        {
            _currentMouseRadius = mouseRadius;
            _currentEdgeLength = edgeLength;
        }

        public void SetEnabled(bool enabled)
        {
            // Returning on an unchanged state keeps OnRhinoIdle from being subscribed twice, which
            // would run every poll twice.
            if (enabled == _enabled)
                return;

            _enabled = enabled;
            if (_enabled)
            {
                _lastPollTicks = 0;
                RhinoApp.Idle += OnRhinoIdle;
            }
            else
            {
                RhinoApp.Idle -= OnRhinoIdle;
                // Unapplied steps are dropped; a callback that is already scheduled then finds no
                // pending flags and does nothing.
                ClearPending();
            }
        }

        private void ClearPending()
        {
            _pendingMouseRadius = 0.0;
            _pendingEdgeLength = 0.0;
            _hasPendingMouse = false;
            _hasPendingEdge = false;
        }

        private void OnRhinoIdle(object sender, EventArgs e)
        {
            if (!_enabled)
                return;

            // DateTime ticks are 100 ns units, the same units as TimeSpan.TicksPerSecond below.
            long now = DateTime.UtcNow.Ticks;
            if (_lastPollTicks != 0)
            {
                // 10,000,000 / 60 truncates to 166,666 ticks, about 16.7 ms. Polls arriving sooner
                // return without touching _lastPollTicks.
                long minTicks = (long)(TimeSpan.TicksPerSecond / (double)TargetHz);
                if (now - _lastPollTicks < minTicks)
                    return;
            }
            _lastPollTicks = now;

            GH_Document doc = _owner.OnPingDocument();
            // A null document means the owner is no longer in a document, so polling shuts itself
            // off.
            if (doc == null)
            {
                SetEnabled(false);
                return;
            }

            bool ctrl = WinKeyState.IsDown(Keys.ControlKey);
            bool alt = WinKeyState.IsDown(Keys.Menu);
            bool shift = WinKeyState.IsDown(Keys.ShiftKey);
            // Step keys are ignored unless Ctrl, Alt or Shift is held.
            if (!ctrl && !alt && !shift)
                return;

            // Alt takes precedence over Shift, and Ctrl alone keeps these defaults. For example,
            // Alt+Shift gives 1.02 steps, while Ctrl+Shift gives 1.25 for brush and 1.15 for edge.
            double brushFactor = 1.1;
            double edgeFactor = 1.06;
            if (alt)
            {
                brushFactor = 1.02;
                edgeFactor = 1.02;
            }
            else if (shift)
            {
                brushFactor = 1.25;
                edgeFactor = 1.15;
            }

            bool brushUpHit = _brushUp.Consume(now, InitialRepeatDelayMs, RepeatDelayMs);
            bool brushDownHit = _brushDown.Consume(now, InitialRepeatDelayMs, RepeatDelayMs);
            bool edgeUpHit = _edgeUp.Consume(now, InitialRepeatDelayMs, RepeatDelayMs);
            bool edgeDownHit = _edgeDown.Consume(now, InitialRepeatDelayMs, RepeatDelayMs);
            // Optional: keep [ / ] working for brush size.
            if (UseBracketShortcuts)
            {
                // Since |= is not short-circuiting, the bracket keys are consumed even when
                // PageUp/PageDown already hit.
                brushUpHit |= _brushUpAlt.Consume(now, InitialRepeatDelayMs, RepeatDelayMs);
                brushDownHit |= _brushDownAlt.Consume(now, InitialRepeatDelayMs, RepeatDelayMs);
            }

            if (!brushUpHit && !brushDownHit && !edgeUpHit && !edgeDownHit)
                return;

            if (brushUpHit)
            {
                // For example, with a base radius of 10, Shift+PageUp yields 12.5. A second hit
                // before the apply runs builds on the pending value and yields 15.625.
                _pendingMouseRadius = (_hasPendingMouse ? _pendingMouseRadius : _currentMouseRadius) * brushFactor;
                _hasPendingMouse = true;
            }
            // If up and down both hit in one poll, the multiply and divide cancel, leaving the
            // value where it started.
            if (brushDownHit)
            {
                _pendingMouseRadius = (_hasPendingMouse ? _pendingMouseRadius : _currentMouseRadius) / brushFactor;
                _hasPendingMouse = true;
            }
            if (edgeUpHit)
            {
                _pendingEdgeLength = (_hasPendingEdge ? _pendingEdgeLength : _currentEdgeLength) * edgeFactor;
                _hasPendingEdge = true;
            }
            if (edgeDownHit)
            {
                _pendingEdgeLength = (_hasPendingEdge ? _pendingEdgeLength : _currentEdgeLength) / edgeFactor;
                _hasPendingEdge = true;
            }

            ScheduleApply(doc);
        }

        private void ScheduleApply(GH_Document doc)
        {
            // A solution is already queued, and its callback will read the pending values just
            // updated.
            if (_solutionScheduled)
                return;
            if (doc == null)
                return;

            _solutionScheduled = true;
            // Grasshopper runs the callback after a 1 ms delay, before the solution computes. The
            // finally block clears the flag even if applying throws, so later steps can schedule
            // again.
            doc.ScheduleSolution(1, (GH_Document d) =>
            {
                try { ApplyPending(); }
                finally { _solutionScheduled = false; }
            });
        }

        private void ApplyPending()
        {
            if (!_hasPendingMouse && !_hasPendingEdge)
                return;

            if (_hasPendingMouse)
            {
                // The base moves to the pending value whether or not a slider was actually
                // written.
                TryApplyToInput(_mouseRadiusInputIndex, _pendingMouseRadius);
                _currentMouseRadius = _pendingMouseRadius;
                _hasPendingMouse = false;
            }
            if (_hasPendingEdge)
            {
                TryApplyToInput(_edgeLengthInputIndex, _pendingEdgeLength);
                _currentEdgeLength = _pendingEdgeLength;
                _hasPendingEdge = false;
            }
        }

        /// <summary>
        /// Only writes through connected Number Sliders.
        /// Values are clamped to the slider's own limits.
        /// </summary>
        private void TryApplyToInput(int inputIndex, double newValue)
        {
            if (inputIndex < 0 || inputIndex >= _owner.Params.Input.Count)
                return;

            IGH_Param param = _owner.Params.Input[inputIndex];
            if (param == null)
                return;

            // Only inputs fed by a Number Slider are changed; any other source leaves the input
            // untouched.
            if (GhSliderBinding.TryGetConnectedNumberSlider(param, out GH_NumberSlider slider))
            {
                // Clamping happens only when limits can be read. For example, with min 1 and max
                // 20, a request of 25 becomes 20.
                if (GhSliderBinding.TryGetSliderLimits(slider, out double min, out double max))
                {
                    if (newValue < min) newValue = min;
                    if (newValue > max) newValue = max;
                }
                // The slider is expired without requesting a new solution, because this runs
                // inside the callback of the solution already scheduled.
                if (GhSliderBinding.TrySetSliderValue(slider, newValue))
                    slider.ExpireSolution(false);
                return;
            }
        }

        public void Dispose()
        {
            SetEnabled(false);
        }
    }
}
