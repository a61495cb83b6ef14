// Stands in for RhinoCommon's Rhino.RhinoApp and Rhino.RhinoDoc (the Rhino host application), beyond what Rhino3dm serves.
// There is no Rhino here: Idle is raised by whoever plays the host, UI-thread calls run at once.
using System;

namespace Rhino
{
    public static class RhinoApp
    {
        /// <summary>Raised when the host is idle (the host loop calls <see cref="RaiseIdle"/>).</summary>
        public static event EventHandler Idle;

        public static void RaiseIdle() => Idle?.Invoke(null, EventArgs.Empty);

        /// <summary>No separate UI thread here: the call runs on the caller's thread.</summary>
        public static void InvokeOnUiThread(Delegate method, params object[] args) => method.DynamicInvoke(args);
    }

    public class RhinoDoc
    {
        /// <summary>The document the host has open; none unless the host sets one.</summary>
        public static RhinoDoc ActiveDoc { get; set; }

        public UnitSystem ModelUnitSystem { get; set; } = UnitSystem.Millimeters;
    }
}
