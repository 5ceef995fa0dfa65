// Stand-in for the LightningChart XY view: axes, series, cursors, annotations and a legend box.
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using Arction.WinForms.Charting.Annotations;
using Arction.WinForms.Charting.Axes;
using Arction.WinForms.Charting.LegendBoxes;
using Arction.WinForms.Charting.SeriesXY;
using Arction.WinForms.Charting.Titles;

namespace Arction.WinForms.Charting.Views.ViewXY
{
    public class AxisLayout
    {
        YAxesLayout l;
        public YAxesLayout YAxesLayout { get => l; set { l = value; Dirty.Set(); } }
    }

    public class ViewXY
    {
        internal const float AxisWidth = 56;
        internal LightningChartUltimate Chart;

        public ViewXY()
        {
            XAxes.Add(new AxisX(this));
            new AxisY(this, true);
            LegendBoxes.Add(new LegendBoxXY());
        }

        public ChartList<AxisX> XAxes { get; } = new ChartList<AxisX>();
        public ChartList<AxisY> YAxes { get; } = new ChartList<AxisY>();
        public ChartList<PointLineSeries> PointLineSeries { get; } = new ChartList<PointLineSeries>();
        public ChartList<FreeformPointLineSeries> FreeformPointLineSeries { get; } = new ChartList<FreeformPointLineSeries>();
        public ChartList<LineSeriesCursor> LineSeriesCursors { get; } = new ChartList<LineSeriesCursor>();
        public ChartList<AnnotationXY> Annotations { get; } = new ChartList<AnnotationXY>();
        public ChartList<LegendBoxXY> LegendBoxes { get; } = new ChartList<LegendBoxXY>();
        public Fill GraphBackground { get; } = new Fill(Color.FromArgb(15, 15, 20), Color.FromArgb(40, 40, 50));
        public AxisLayout AxisLayout { get; } = new AxisLayout();

        public List<PointLineSeriesBase> GetAllLineSeries() =>
            PointLineSeries.Cast<PointLineSeriesBase>().Concat(FreeformPointLineSeries).ToList();

        public List<SeriesBaseXY> GetAll2DSeries() => GetAllLineSeries().Cast<SeriesBaseXY>().ToList();

        public List<SeriesBaseXY> GetSeriesOfAxisY(AxisY axis) => GetAll2DSeries().Where(s => s.AxisY == axis).ToList();

        // The plot area: the control less the title, the X labels and a slot per Y axis (one when
        // not layered); zero-sized when nothing is left.
        public RectangleF GetMarginsRect()
        {
            var s = Chart?.ClientSize ?? Size.Empty;
            int n = AxisLayout.YAxesLayout == YAxesLayout.Layered ? YAxes.Count(a => a.Visible) : 1;
            // The margins here come from fixed sizes (56 for each Y axis slot, 36 at the top, 30
            // at the right, 46 at the bottom), not from measured titles and labels as in
            // LightningChart; for example, an 800 by 600 control with two visible layered axes
            // gives a plot at 112,36 sized 658 by 518.
            float l = Math.Max(1, n) * AxisWidth, t = 36, w = s.Width - l - 30, h = s.Height - t - 46;
            return w > 0 && h > 0 ? new RectangleF(l, t, w, h) : new RectangleF(l, t, 0, 0);
        }

        // X over all series, each Y axis over its own series; a flat range is widened.
        public void ZoomToFit()
        {
            var all = GetAllLineSeries();
            Fit(XAxes[0], all.SelectMany(s => s.Points).Select(p => p.X));
            foreach (var a in YAxes) Fit(a, all.Where(s => s.AxisY == a).SelectMany(s => s.Points).Select(p => p.Y));
        }

        static void Fit(AxisXYBase a, IEnumerable<double> vs)
        {
            double lo = double.MaxValue, hi = double.MinValue;
            foreach (var v in vs)
            {
                if (v < lo) lo = v;
                if (v > hi) hi = v;
            }
            if (lo > hi) return;
            if (lo == hi)
            {
                double d = lo == 0 ? 1 : Math.Abs(lo) * 0.1;
                lo -= d;
                hi += d;
            }
            a.SetRange(lo, hi);
        }
    }

    public class PositionChangedEventArgs : EventArgs
    {
        // Set by a handler to skip the repaint for this move.
        public bool CancelRendering { get; set; }
    }

    // A vertical line at an X value, moved by code or dragged with the mouse.
    public class LineSeriesCursor
    {
        public delegate void PositionChangedEventHandler(object sender, PositionChangedEventArgs e);
        public event PositionChangedEventHandler PositionChanged;
        internal AxisX AxisX;
        double x;

        public LineSeriesCursor(ViewXY view, AxisX axisX) { AxisX = axisX; }

        public double ValueAtXAxis
        {
            get => x;
            set
            {
                if (x == value) return;
                x = value;
                var e = new PositionChangedEventArgs();
                PositionChanged?.Invoke(this, e);
                if (!e.CancelRendering) Dirty.Set();
            }
        }

        public bool MoveByMouse { get; set; } = true;
        public bool SnapToPoints { get; set; }
        public LineStyle LineStyle { get; } = new LineStyle();
        public PointStyle TrackPoint { get; } = new PointStyle();
    }
}

namespace Arction.WinForms.Charting.Annotations
{
    public enum AnnotationStyle { CircleDown }

    public enum AnnotationXYSizing { Automatic }

    // Text in a box at an offset from a target given in axis values.
    public class AnnotationXY
    {
        internal AxisX AxisX;
        internal AxisY AxisY;
        string text = "";
        bool vis = true;

        public AnnotationXY(Views.ViewXY.ViewXY view, AxisX axisX, AxisY axisY) { AxisX = axisX; AxisY = axisY; }

        public AnnotationStyle Style { get; set; }
        public AnnotationXYSizing Sizing { get; set; }
        public CoordinateSystem LocationCoordinateSystem { get; set; } = CoordinateSystem.RelativeCoordinatesToAxes;
        public PointDoubleXY LocationRelativeOffset { get; } = new PointDoubleXY();
        public PointDoubleXY TargetAxisValues { get; } = new PointDoubleXY();
        public TitleBase TextStyle { get; } = new TitleBase { Color = Color.Black };
        public Fill Fill { get; } = new Fill(Color.White, Color.White);
        public bool BorderVisible { get; set; } = true;
        public bool TargetMoveByMouse { get; set; }
        public string Text { get => text; set { text = value ?? ""; Dirty.Set(); } }
        public bool Visible { get => vis; set { vis = value; Dirty.Set(); } }
    }
}

namespace Arction.WinForms.Charting.LegendBoxes
{
    public enum LegendBoxPositionXY { TopLeft, Custom }

    public class LegendBoxXY
    {
        public LegendBoxPositionXY Position { get; set; }
        public PointIntXY Offset { get; set; }
    }
}
