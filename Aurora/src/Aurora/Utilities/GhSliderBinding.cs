/*
 * Finds the Grasshopper number slider wired into a component input, then reads its value, reads
 * its limits, or writes a new value clamped to those limits. Every method reports failure through
 * its bool result rather than throwing, so callers can try each step in turn and stop at the first
 * false.
 */
using Grasshopper.Kernel;
using Grasshopper.Kernel.Special;
using System;
using System.Linq;

namespace Aurora.Utilities
{
    internal static class GhSliderBinding
    {
        public static bool TryGetConnectedNumberSlider(IGH_Param input, out GH_NumberSlider slider)
        {
            slider = null;
            if (input == null) return false;
            if (input.Sources == null || input.Sources.Count == 0) return false;

            // The connected upstream "slider" object may be various kinds.
            // For Painterly, the most common is a Number Slider.
            slider = input.Sources.OfType<GH_NumberSlider>().FirstOrDefault();
            return slider != null;
        }

        public static bool TryGetSliderValue(GH_NumberSlider slider, out double value)
        {
            value = 0.0;
            if (slider == null) return false;

            // Try to read the "current" value first, then fall back to the slider's value.
            try
            {
                value = Convert.ToDouble(slider.CurrentValue);
                return true;
            }
            catch { }

            try
            {
                value = Convert.ToDouble(slider.Slider.Value);
                return true;
            }
            catch { }

            return false;
        }

        public static bool TryGetSliderLimits(GH_NumberSlider slider, out double min, out double max)
        {
            // The out bounds start infinite, so a caller that clamps with them after a false
            // result does not restrict the value.
            min = double.NegativeInfinity;
            max = double.PositiveInfinity;
            if (slider == null) return false;

            try
            {
                double smin;
                double smax;

                // Use the Slider's live limits.
                smin = Convert.ToDouble(slider.Slider.Minimum);
                smax = Convert.ToDouble(slider.Slider.Maximum);

                min = smin;
                max = smax;
                return true;
            }
            catch { }

            return false;
        }

        public static bool TrySetSliderValue(GH_NumberSlider slider, double newValue)
        {
            if (slider == null) return false;

            try
            {
                double smin;
                double smax;

                // Clamping happens only when the limits could be read. For example, with limits
                // 0..10, a request of 12.5 is written as 10.
                if (TryGetSliderLimits(slider, out smin, out smax))
                {
                    if (newValue < smin) newValue = smin;
                    if (newValue > smax) newValue = smax;
                }

                // The decimal cast throws for NaN, infinity or values beyond decimal's range. The
                // catch below turns that into a false result.
                slider.SetSliderValue((decimal)newValue);
                return true;
            }
            catch { }
            return false;
        }
    }
}
