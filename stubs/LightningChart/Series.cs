// Stand-in for the LightningChart XY series: points on an X and a Y axis, and solving Y at an X.
using System;
using System.Linq;
using Arction.WinForms.Charting.Axes;
using Arction.WinForms.Charting.Titles;
using Arction.WinForms.Charting.Views.ViewXY;

namespace Arction.WinForms.Charting.SeriesXY
{
    public struct SeriesPoint
    {
        public SeriesPoint(double x, double y) { X = x; Y = y; }
        public double X, Y;
    }

    public enum LineSeriesSolveStatus { OutOfRange, OK }

    public struct LineSeriesSolveResult
    {
        public LineSeriesSolveStatus SolveStatus;
        public double YMin, YMax;
        public float CoordTop, CoordBottom;
    }

    public abstract class SeriesBaseXY : IDisposable
    {
        internal ViewXY View;
        internal AxisX AxisX;
        internal AxisY AxisY;

        protected SeriesBaseXY(ViewXY view, AxisX axisX, AxisY axisY) { View = view; AxisX = axisX; AxisY = axisY; }

        public object Tag { get; set; }
        public TitleBase Title { get; } = new TitleBase();

        // The current index of the series' Y axis in view.YAxes (-1 once that axis is gone).
        public int AssignYAxisIndex
        {
            get => View.YAxes.IndexOf(AxisY);
            set { AxisY = View.YAxes[value]; Dirty.Set(); }
        }

        public virtual void Dispose() { }
    }

    public abstract class PointLineSeriesBase : SeriesBaseXY
    {
        SeriesPoint[] pts = new SeriesPoint[0];
        bool pv, lv = true;

        protected PointLineSeriesBase(ViewXY view, AxisX axisX, AxisY axisY) : base(view, axisX, axisY) { }

        public SeriesPoint[] Points => pts;
        public int PointCount => pts.Length;
        public LineStyle LineStyle { get; } = new LineStyle();
        public PointStyle PointStyle { get; } = new PointStyle();
        public bool PointsVisible { get => pv; set { pv = value; Dirty.Set(); } }
        public bool LineVisible { get => lv; set { lv = value; Dirty.Set(); } }

        // Appends (xs[i], ys[i]) for the indexes both arrays have.
        public void AddPoints(double[] xs, double[] ys, bool invalidate)
        {
            if (xs == null || ys == null) return;
            int n = Math.Min(xs.Length, ys.Length), k = pts.Length;
            Array.Resize(ref pts, k + n);
            for (int i = 0; i < n; i++) pts[k + i] = new SeriesPoint(xs[i], ys[i]);
            // The repaint flag is set whatever invalidate says; in LightningChart that argument
            // decides whether the chart is redrawn straight away.
            Dirty.Set();
        }

        public double[] GetYValues() => pts.Select(p => p.Y).ToArray();

        public void Clear()
        {
            pts = new SeriesPoint[0];
            Dirty.Set();
        }

        public override void Dispose() => pts = new SeriesPoint[0];
    }

    // Points in rising X order.
    public class PointLineSeries : PointLineSeriesBase
    {
        public PointLineSeries(ViewXY view, AxisX axisX, AxisY axisY) : base(view, axisX, axisY) { }

        // YMin and YMax of the points at x, else the value between its neighbours.
        public LineSeriesSolveResult SolveYValueAtXValue(double x) => Solve(x, x);

        // The same over the pixel column at xCoord, given in Y coordinates.
        public LineSeriesSolveResult SolveYCoordAtXCoord(int xCoord, bool dip)
        {
            AxisX.CoordToValue(xCoord - 0.5f, out double a);
            AxisX.CoordToValue(xCoord + 0.5f, out double b);
            var r = Solve(Math.Min(a, b), Math.Max(a, b));
            if (r.SolveStatus == LineSeriesSolveStatus.OK)
            {
                r.CoordTop = AxisY.ValueToCoord(r.YMax);
                r.CoordBottom = AxisY.ValueToCoord(r.YMin);
            }
            return r;
        }

        LineSeriesSolveResult Solve(double a, double b)
        {
            var p = Points;
            var r = new LineSeriesSolveResult();
            int n = p.Length, lo = 0, hi = n;
            if (n == 0 || b < p[0].X || a > p[n - 1].X) return r;
            while (lo < hi)
            {
                int m = (lo + hi) / 2;
                if (p[m].X < a) lo = m + 1; else hi = m;
            }
            r.YMin = double.MaxValue;
            r.YMax = double.MinValue;
            for (int j = lo; j < n && p[j].X <= b; j++)
            {
                r.YMin = Math.Min(r.YMin, p[j].Y);
                r.YMax = Math.Max(r.YMax, p[j].Y);
            }
            if (r.YMin > r.YMax)
            {
                SeriesPoint q = p[lo - 1], s = p[lo];
                r.YMin = r.YMax = q.Y + (s.Y - q.Y) * ((a + b) / 2 - q.X) / (s.X - q.X);
            }
            r.SolveStatus = LineSeriesSolveStatus.OK;
            return r;
        }
    }

    // Points in any X order, joined in the order given.
    public class FreeformPointLineSeries : PointLineSeriesBase
    {
        public FreeformPointLineSeries(ViewXY view, AxisX axisX, AxisY axisY) : base(view, axisX, axisY) { }
    }
}
