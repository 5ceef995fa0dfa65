// Stand-in for the LightningChart chart control: plain GDI+ painting of the XY view's data model, a movable legend box and zoom by a mouse drag.
using System;
using System.Collections.ObjectModel;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Printing;
using System.Linq;
using System.Windows.Forms;
using Arction.WinForms.Charting.Annotations;
using Arction.WinForms.Charting.Axes;
using Arction.WinForms.Charting.LegendBoxes;
using Arction.WinForms.Charting.SeriesXY;
using Arction.WinForms.Charting.Titles;
using Arction.WinForms.Charting.Views.ViewXY;

namespace Arction.WinForms.Charting
{
    /// <summary>
    /// LightningChart renders with DirectX and can show 3D, pie, polar and Smith views; this stub
    /// paints with GDI+ only the XY view's first X axis, visible Y axes, line series, cursors,
    /// first legend box and annotations.
    /// </summary>
    public class LightningChartUltimate : Control
    {
        ViewXY xy;
        Fill bg = new Fill(Color.FromArgb(45, 45, 55), Color.FromArgb(10, 10, 15));
        ChartTitle title = new ChartTitle();
        ChartOptions options = new ChartOptions();
        Views.RenderOptionsCommon render = new Views.RenderOptionsCommon();
        Views.View3D.View3D v3d = new Views.View3D.View3D();
        Views.ViewPie3D.ViewPie3D pie = new Views.ViewPie3D.ViewPie3D();
        int updates;
        LineSeriesCursor drag;
        // The legend box as last painted, where it was grabbed, and a zoom drag's corners.
        RectangleF legend;
        Size? grab;
        Point? zoom;
        Point zoomTo;

        public LightningChartUltimate()
        {
            SetStyle(ControlStyles.AllPaintingInWmPaint | ControlStyles.OptimizedDoubleBuffer | ControlStyles.UserPaint | ControlStyles.ResizeRedraw, true);
            ViewXY = new ViewXY();
            Dirty.Raised += OnDirty;
        }

        // Null (a designer resource that isn't there) keeps the default.
        public ViewXY ViewXY { get => xy; set { if (value != null) { xy = value; xy.Chart = this; } } }
        public Fill Background { get => bg; set { if (value != null) bg = value; } }
        public ChartTitle Title { get => title; set { if (value != null) title = value; } }
        public ChartOptions Options { get => options; set { if (value != null) options = value; } }
        public Views.RenderOptionsCommon RenderOptions { get => render; set { if (value != null) render = value; } }
        public Views.View3D.View3D View3D { get => v3d; set { if (value != null) v3d = value; } }
        public Views.ViewPie3D.ViewPie3D ViewPie3D { get => pie; set { if (value != null) pie = value; } }
        /// <summary>
        /// These four are plain objects that nothing here reads, whereas LightningChart gives them
        /// their own typed classes, ViewPolar and ViewSmith being views the chart can show.
        /// </summary>
        public object ChartManager { get; set; }
        public object OutputStream { get; set; }
        public object ViewPolar { get; set; }
        public object ViewSmith { get; set; }

        public void BeginUpdate() => updates++;
        public void EndUpdate()
        {
            if (updates > 0 && --updates == 0) Invalidate();
        }

        void OnDirty()
        {
            if (updates == 0 && IsHandleCreated && !InvokeRequired) Invalidate();
        }

        protected override void Dispose(bool disposing)
        {
            Dirty.Raised -= OnDirty;
            base.Dispose(disposing);
        }

        public void PrintWithPrinterSelection()
        {
            using (var doc = new PrintDocument())
            using (var dlg = new PrintDialog { Document = doc, UseEXDialog = true })
            {
                doc.PrintPage += (s, e) =>
                {
                    using (var bmp = new Bitmap(Math.Max(1, Width), Math.Max(1, Height)))
                    {
                        using (var g = Graphics.FromImage(bmp)) Render(g);
                        var m = e.MarginBounds;
                        float k = Math.Min((float)m.Width / bmp.Width, (float)m.Height / bmp.Height);
                        e.Graphics.DrawImage(bmp, m.Left, m.Top, bmp.Width * k, bmp.Height * k);
                    }
                };
                try
                {
                    if (dlg.ShowDialog(this) == DialogResult.OK) doc.Print();
                }
                catch (Exception ex)
                {
                    MessageBox.Show(this, ex.Message, "Print");
                }
            }
        }

        protected override void OnPaint(PaintEventArgs e) => Render(e.Graphics);

        void Render(Graphics g)
        {
            var v = xy;
            FillArea(g, bg, new RectangleF(0, 0, Width, Height));
            if (title.Visible) Draw(g, title.Text, title.Font, title.Color, Width / 2f, 6, 0.5f, 0);
            var r = v.GetMarginsRect();
            if (r.Width == 0) return;
            FillArea(g, v.GraphBackground, r);
            var ax = v.XAxes[0];
            using (var pen = new Pen(ax.AxisColor)) g.DrawLine(pen, r.Left, r.Bottom, r.Right, r.Bottom);
            // Labels and grid lines sit at five fixed, evenly spaced values, not at the
            // automatically chosen divisions LightningChart uses by default.
            for (int i = 0; i <= 4; i++)
            {
                float x = r.Left + r.Width * i / 4;
                if (ax.MajorGrid.Visible) Grid(g, ax, x, r.Top, x, r.Bottom);
                Draw(g, ax.Label(ax.Minimum + (ax.Maximum - ax.Minimum) * i / 4), Font, ax.LabelsColor, x, r.Bottom + 3, 0.5f, 0);
            }
            Draw(g, ax.Title.Text, ax.Title.Font, ax.Title.Color, r.Left + r.Width / 2, r.Bottom + 20, 0.5f, 0);
            bool layered = v.AxisLayout.YAxesLayout == YAxesLayout.Layered;
            int k = 0;
            foreach (var ay in v.YAxes.Where(a => a.Visible))
            {
                var b = ay.Band();
                float x0 = layered ? r.Left - k++ * ViewXY.AxisWidth : r.Left;
                using (var pen = new Pen(ay.AxisColor)) g.DrawLine(pen, x0, b.Top, x0, b.Bottom);
                for (int i = 0; i <= 4; i++)
                {
                    float y = b.Bottom - b.Height * i / 4;
                    if (ay.MajorGrid.Visible) Grid(g, ay, r.Left, y, r.Right, y);
                    Draw(g, ay.Label(ay.Minimum + (ay.Maximum - ay.Minimum) * i / 4), Font, ay.LabelsColor, x0 - 3, y, 1, 0.5f);
                }
                g.TranslateTransform(x0 - ViewXY.AxisWidth + 2, b.Top + b.Height / 2);
                g.RotateTransform(-90);
                Draw(g, ay.Title.Text, ay.Title.Font, ay.Title.Color, 0, 0, 0.5f, 0);
                g.ResetTransform();
            }
            g.SetClip(r);
            foreach (var s in v.GetAllLineSeries())
            {
                if (!v.YAxes.Contains(s.AxisY)) continue;
                var line = Trace(s);
                if (s.LineVisible && line.Length > 1)
                    using (var pen = new Pen(s.LineStyle.Color, s.LineStyle.Width)) g.DrawLines(pen, line);
                if (s.PointsVisible)
                    using (var br = new SolidBrush(s.PointStyle.Color1))
                        foreach (var p in line.Where(p => r.Contains(p)))
                            g.FillEllipse(br, p.X - s.PointStyle.Width / 2f, p.Y - s.PointStyle.Height / 2f, s.PointStyle.Width, s.PointStyle.Height);
            }
            foreach (var c in v.LineSeriesCursors)
            {
                float x = c.AxisX.ValueToCoord(c.ValueAtXAxis);
                using (var pen = new Pen(c.LineStyle.Color, Math.Max(1, c.LineStyle.Width))) g.DrawLine(pen, x, r.Top, x, r.Bottom);
            }
            g.ResetClip();
            var ls = v.GetAllLineSeries().Where(s => v.YAxes.Contains(s.AxisY)).ToList();
            // Only the first legend box is drawn, listing every line series on a shown Y axis;
            // LightningChart can lay out and show several legend boxes.
            var lb = v.LegendBoxes[0];
            legend = RectangleF.Empty;
            if (ls.Count > 0)
            {
                float lh = Font.GetHeight(g) + 2, lw = ls.Max(s => g.MeasureString(s.Title.Text, Font).Width) + 30;
                bool custom = lb.Position == LegendBoxPositionXY.Custom;
                float lx = r.Left + (custom ? lb.Offset.X : 4), ly = r.Top + (custom ? lb.Offset.Y : 4), lht = ls.Count * lh + 6;
                // Kept inside the control, as the annotations are.
                legend = new RectangleF(Math.Max(0, Math.Min(Width - lw, lx)), Math.Max(0, Math.Min(Height - lht, ly)), lw, lht);
                FillArea(g, v.GraphBackground, legend);
                g.DrawRectangle(Pens.Gray, legend.X, legend.Y, legend.Width, legend.Height);
                for (int i = 0; i < ls.Count; i++)
                {
                    float y = legend.Top + 3 + lh * i + lh / 2;
                    using (var pen = new Pen(ls[i].LineStyle.Color, 2)) g.DrawLine(pen, legend.Left + 4, y, legend.Left + 20, y);
                    Draw(g, ls[i].Title.Text, Font, ls[i].LineStyle.Color, legend.Left + 24, y, 0, 0.5f);
                }
            }
            if (zoom is Point z)
                using (var pen = new Pen(Color.White) { DashStyle = DashStyle.Dash })
                    g.DrawRectangle(pen, Math.Min(z.X, zoomTo.X), Math.Min(z.Y, zoomTo.Y), Math.Abs(zoomTo.X - z.X), Math.Abs(zoomTo.Y - z.Y));
            // Each annotation here is only a text box centred on its target plus offset and kept
            // inside the control; LightningChart's other annotation styles, such as arrows, are
            // not drawn.
            foreach (var a in v.Annotations.Where(a => a.Visible && a.Text.Length > 0))
            {
                var sz = g.MeasureString(a.Text, a.TextStyle.Font) + new SizeF(8, 8);
                float x = a.AxisX.ValueToCoord(a.TargetAxisValues.X) + (float)a.LocationRelativeOffset.X - sz.Width / 2;
                float y = a.AxisY.ValueToCoord(a.TargetAxisValues.Y) + (float)a.LocationRelativeOffset.Y - sz.Height / 2;
                var box = new RectangleF(Math.Max(0, Math.Min(Width - sz.Width, x)), Math.Max(0, Math.Min(Height - sz.Height, y)), sz.Width, sz.Height);
                FillArea(g, a.Fill, box);
                if (a.BorderVisible) g.DrawRectangle(Pens.Black, box.X, box.Y, box.Width, box.Height);
                Draw(g, a.Text, a.TextStyle.Font, a.TextStyle.Color, box.X + 4, box.Y + 4, 0, 0);
            }
        }

        // The series' points in screen coordinates; runs of points in one pixel column keep only
        // their first, lowest, highest and last point.
        static PointF[] Trace(PointLineSeriesBase s)
        {
            RectangleF bx = s.AxisX.Band(), by = s.AxisY.Band();
            var o = new System.Collections.Generic.List<PointF>();
            float col = float.NaN;
            PointF a = default, lo = default, hi = default, z = default;
            void Flush()
            {
                foreach (var p in new[] { a, lo, hi, z })
                    if (o.Count == 0 || o[o.Count - 1] != p) o.Add(p);
            }
            foreach (var q in s.Points)
            {
                var p = new PointF(Clamp(s.AxisX.Map(q.X, bx)), Clamp(s.AxisY.Map(q.Y, by)));
                float c = (float)Math.Round(p.X);
                if (c != col)
                {
                    if (!float.IsNaN(col)) Flush();
                    col = c;
                    a = lo = hi = z = p;
                }
                else
                {
                    if (p.Y < lo.Y) lo = p;
                    if (p.Y > hi.Y) hi = p;
                    z = p;
                }
            }
            if (!float.IsNaN(col)) Flush();
            return o.ToArray();
        }

        static float Clamp(float f) => Math.Max(-1e6f, Math.Min(1e6f, f));

        static void FillArea(Graphics g, Fill f, RectangleF r)
        {
            if (r.Width <= 0 || r.Height <= 0) return;
            using (var b = new LinearGradientBrush(r, f.Color, f.GradientColor.IsEmpty ? f.Color : f.GradientColor, 90f))
                g.FillRectangle(b, r);
        }

        static void Grid(Graphics g, AxisXYBase a, float x1, float y1, float x2, float y2)
        {
            using (var pen = new Pen(a.MajorGrid.Color) { DashStyle = DashStyle.Dot }) g.DrawLine(pen, x1, y1, x2, y2);
        }

        // Draws s with its size's fractions (ax, ay) at (x, y).
        static void Draw(Graphics g, string s, Font f, Color c, float x, float y, float ax, float ay)
        {
            if (string.IsNullOrEmpty(s)) return;
            var sz = g.MeasureString(s, f);
            using (var b = new SolidBrush(c)) g.DrawString(s, f, b, x - sz.Width * ax, y - sz.Height * ay);
        }

        LineSeriesCursor Hit(Point pt)
        {
            var r = xy.GetMarginsRect();
            if (pt.Y < r.Top || pt.Y > r.Bottom) return null;
            return xy.LineSeriesCursors.LastOrDefault(c => c.MoveByMouse && Math.Abs(c.AxisX.ValueToCoord(c.ValueAtXAxis) - pt.X) <= 4);
        }

        /// <summary>
        /// Only the left button acts here; LightningChart by default also pans with a right drag
        /// and zooms with the mouse wheel.
        /// </summary>
        protected override void OnMouseDown(MouseEventArgs e)
        {
            base.OnMouseDown(e);
            bool left = e.Button == MouseButtons.Left;
            drag = left ? Hit(e.Location) : null;
            grab = left && drag == null && legend.Contains(e.Location) ? new Size(e.X - (int)legend.X, e.Y - (int)legend.Y) : (Size?)null;
            zoom = left && drag == null && grab == null && xy.GetMarginsRect().Contains(e.Location) ? e.Location : (Point?)null;
            zoomTo = e.Location;
            Capture = drag != null || grab != null || zoom != null;
        }

        protected override void OnMouseMove(MouseEventArgs e)
        {
            base.OnMouseMove(e);
            if (drag != null && drag.MoveByMouse)
            {
                var r = xy.GetMarginsRect();
                drag.AxisX.CoordToValue(Math.Max(r.Left, Math.Min(r.Right, e.X)), out double d);
                drag.ValueAtXAxis = d;
                return;
            }
            if (grab is Size gs)
            {
                var r = xy.GetMarginsRect();
                xy.LegendBoxes[0].Position = LegendBoxPositionXY.Custom;
                xy.LegendBoxes[0].Offset = new PointIntXY(e.X - gs.Width - (int)r.Left, e.Y - gs.Height - (int)r.Top);
                Invalidate();
                return;
            }
            if (zoom != null)
            {
                zoomTo = e.Location;
                Invalidate();
                return;
            }
            var cu = Hit(e.Location) != null ? Cursors.VSplit : Cursors.Default;
            if (Cursor != cu) Cursor = cu;
        }

        protected override void OnMouseUp(MouseEventArgs e)
        {
            base.OnMouseUp(e);
            // A drag down and to the right zooms each axis onto the rectangle.
            if (zoom is Point z && e.X > z.X && e.Y > z.Y)
            {
                BeginUpdate();
                Zoom(xy.XAxes[0], z.X, e.X);
                foreach (var a in xy.YAxes) Zoom(a, e.Y, z.Y);
                EndUpdate();
            }
            if (zoom != null) Invalidate();
            drag = null;
            grab = null;
            zoom = null;
            Capture = false;
        }

        static void Zoom(AxisXYBase a, float from, float to)
        {
            a.CoordToValue(from, out double lo);
            a.CoordToValue(to, out double hi);
            a.SetRange(lo, hi);
        }
    }

    // Any change to what is shown asks every chart for a repaint (held back while updating).
    internal static class Dirty
    {
        internal static event Action Raised;
        internal static void Set() => Raised?.Invoke();
    }

    // A list that repaints the chart when it changes.
    public class ChartList<T> : Collection<T>
    {
        protected override void InsertItem(int i, T x) { base.InsertItem(i, x); Dirty.Set(); }
        protected override void RemoveItem(int i) { base.RemoveItem(i); Dirty.Set(); }
        protected override void SetItem(int i, T x) { base.SetItem(i, x); Dirty.Set(); }
        protected override void ClearItems() { base.ClearItems(); Dirty.Set(); }
    }

    public class Fill
    {
        Color c, gc;
        public Fill(Color color, Color gradient) { c = color; gc = gradient; }
        public Color Color { get => c; set { c = value; Dirty.Set(); } }
        public Color GradientColor { get => gc; set { gc = value; Dirty.Set(); } }
    }

    public class LineStyle
    {
        Color c = Color.White;
        int w = 1;
        public Color Color { get => c; set { c = value; Dirty.Set(); } }
        public int Width { get => w; set { w = value; Dirty.Set(); } }
    }

    public class PointStyle
    {
        Color c = Color.White;
        int w = 6, h = 6;
        public Color Color1 { get => c; set { c = value; Dirty.Set(); } }
        public int Width { get => w; set { w = value; Dirty.Set(); } }
        public int Height { get => h; set { h = value; Dirty.Set(); } }
    }

    public class PointDoubleXY
    {
        public double X, Y;
    }

    public struct PointIntXY
    {
        public PointIntXY(int x, int y) { X = x; Y = y; }
        public int X, Y;
    }

    public enum CoordinateSystem { RelativeCoordinatesToAxes }

    public class ChartOptions { }
}

namespace Arction.WinForms.Charting.Titles
{
    public class TitleBase
    {
        string t = "";
        Font f = new Font(FontFamily.GenericSansSerif, 9f);
        Color c = Color.White;
        public string Text { get => t; set { t = value ?? ""; Dirty.Set(); } }
        public Font Font { get => f; set { f = value ?? f; Dirty.Set(); } }
        public Color Color { get => c; set { c = value; Dirty.Set(); } }
        /// <summary>
        /// Unlike the other setters, Visible raises no repaint here, so a change shows only at the
        /// next paint caused by something else; LightningChart redraws on such property changes.
        /// </summary>
        public bool Visible { get; set; } = true;
    }

    public class ChartTitle : TitleBase
    {
        public ChartTitle() { Font = new Font(FontFamily.GenericSansSerif, 14f); }
    }
}

// Views the program names but doesn't use.
namespace Arction.WinForms.Charting.Views { public class RenderOptionsCommon { } }
namespace Arction.WinForms.Charting.Views.View3D { public class View3D { } }
namespace Arction.WinForms.Charting.Views.ViewPie3D { public class ViewPie3D { } }
namespace Arction.WinForms.Charting.Views.ViewLinear { public static class Placeholder { } }
namespace Arction.WinForms.Charting.Markers { public static class Placeholder { } }
namespace Arction.WinForms.Charting.SeriesXY.ErrorBars { public static class Placeholder { } }
