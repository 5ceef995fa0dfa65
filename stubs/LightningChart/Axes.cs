// Stand-in for the LightningChart axes: ranges, time values and mapping onto the plot area.
using System;
using System.Drawing;
using System.Linq;
using Arction.WinForms.Charting.Titles;
using Arction.WinForms.Charting.Views.ViewXY;

namespace Arction.WinForms.Charting.Axes
{
    public enum AxisValueType { Number, DateTime }

    public enum YAxesLayout { Layered, Stacked }

    public class GridOptions
    {
        bool v = true;
        Color c = Color.FromArgb(90, 90, 100);
        public bool Visible { get => v; set { v = value; Dirty.Set(); } }
        public Color Color { get => c; set { c = value; Dirty.Set(); } }
    }

    public class TickOptions
    {
        public Color Color { get; set; } = Color.White;
    }

    public abstract class AxisBase
    {
        Color c = Color.Silver;
        public Color AxisColor { get => c; set { c = value; Dirty.Set(); } }
        public TitleBase Title { get; } = new TitleBase();
        public object Tag { get; set; }
    }

    public abstract class AxisXYBase : AxisBase
    {
        internal ViewXY View;
        double min, max = 10;
        bool vis = true;
        AxisValueType type;
        string fmt = "";
        Color lc = Color.White;
        DateTime origin = DateTime.Today;

        public double Minimum { get => min; set { min = value; Dirty.Set(); } }
        public double Maximum { get => max; set { max = value; Dirty.Set(); } }
        public void SetRange(double minimum, double maximum) { min = minimum; max = maximum; Dirty.Set(); }
        public bool Visible { get => vis; set { vis = value; Dirty.Set(); } }
        public AxisValueType ValueType { get => type; set { type = value; Dirty.Set(); } }
        public string LabelsNumberFormat { get => fmt; set { fmt = value ?? ""; Dirty.Set(); } }
        public Color LabelsColor { get => lc; set { lc = value; Dirty.Set(); } }
        public TitleBase Units { get; } = new TitleBase();
        public GridOptions MajorGrid { get; } = new GridOptions();
        public TickOptions MajorDivTickStyle { get; } = new TickOptions();
        public TickOptions MinorDivTickStyle { get; } = new TickOptions();

        // Time values are seconds from the origin, a date at midnight.
        public void SetDateOrigin(DateTime date) => origin = date.Date;
        public double DateTimeToAxisValue(DateTime dt) => (dt - origin).Ticks / 1e7;
        public DateTime AxisValueToDateTime(double value) => origin.AddTicks((long)Math.Round(value * 1e7));
        public string TimeString(double value, string format) =>
            (value < 0 ? "-" : "") + new DateTime((long)Math.Round(Math.Abs(value) * 1e7)).ToString(format);

        internal string Label(double v) =>
            type == AxisValueType.DateTime ? TimeString(v, Math.Abs(max - min) < 20 ? "HH:mm:ss.fff" : "HH:mm:ss") : v.ToString(fmt.Length > 0 ? fmt : "G5");

        // The part of the plot area that this axis spans.
        internal abstract RectangleF Band();
        internal abstract bool IsY { get; }

        internal float Map(double v, RectangleF b)
        {
            double s = max - min, t = s == 0 ? 0 : (v - min) / s;
            return (float)(IsY ? b.Bottom - t * b.Height : b.Left + t * b.Width);
        }

        /// <summary>
        /// This method and CoordToValue ignore dip, so coordinates are always control pixels;
        /// LightningChart with dip true works in device-independent pixels, which differ from
        /// pixels under display scaling.
        /// </summary>
        public float ValueToCoord(double value, bool dip = true) => Map(value, Band());

        // False when coord is outside the axis' span of the plot area.
        public bool CoordToValue(float coord, out double value, bool dip = true, bool strict = false)
        {
            var b = Band();
            float len = IsY ? b.Height : b.Width;
            double t = len == 0 ? 0 : (coord - (IsY ? b.Top : b.Left)) / len;
            if (IsY) t = 1 - t;
            value = min + t * (max - min);
            return len > 0 && t >= -1e-6 && t <= 1 + 1e-6;
        }
    }

    public class AxisX : AxisXYBase
    {
        internal AxisX(ViewXY view) { View = view; }
        internal override RectangleF Band() => View.GetMarginsRect();
        internal override bool IsY => false;
    }

    public class AxisY : AxisXYBase
    {
        // Joins view.YAxes.
        public AxisY(ViewXY view, bool visible)
        {
            View = view;
            Visible = visible;
            view.YAxes.Add(this);
        }

        /// <summary>
        /// The value is only stored, and this stub never fits the Y range to the data, whereas
        /// LightningChart uses it to decide which Y axes its automatic Y fit adjusts.
        /// </summary>
        public bool AllowAutoYFit { get; set; }

        // Layered axes span the whole plot area; otherwise each visible axis gets a band, the first on top.
        internal override RectangleF Band()
        {
            var r = View.GetMarginsRect();
            var vis = View.YAxes.Where(a => a.Visible).ToList();
            int i = vis.IndexOf(this);
            if (View.AxisLayout.YAxesLayout == YAxesLayout.Layered || i < 0) return r;
            return new RectangleF(r.Left, r.Top + r.Height * i / vis.Count, r.Width, r.Height / vis.Count);
        }

        internal override bool IsY => true;
    }
}
