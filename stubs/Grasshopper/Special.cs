// Stands in for Grasshopper.Kernel.Special.GH_NumberSlider (the number slider object): it keeps its value within its limits.
using System;
using System.Collections.Generic;

namespace Grasshopper.Kernel.Special
{
    public class GH_SliderBase
    {
        public decimal Minimum { get; set; }
        public decimal Maximum { get; set; } = 1m;
        public decimal Value { get; set; }
    }

    public class GH_NumberSlider : GH_DocumentObject, IGH_Param
    {
        private readonly List<object> _data = new List<object>();

        public GH_SliderBase Slider { get; } = new GH_SliderBase();
        public decimal CurrentValue => Slider.Value;
        public IList<IGH_Param> Sources { get; } = new List<IGH_Param>();
        public IList<object> VolatileData { get { _data.Clear(); _data.Add((double)Slider.Value); return _data; } }

        public bool SetSliderValue(decimal value)
        {
            // Clamps only; Grasshopper's slider also rounds the value to its decimal places.
            Slider.Value = Math.Min(Slider.Maximum, Math.Max(Slider.Minimum, value));
            return true;
        }
    }
}
