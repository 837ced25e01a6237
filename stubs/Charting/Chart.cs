// Stand-in for the Chart control of System.Windows.Forms.DataVisualization.Charting. Mono's
// System.Windows.Forms.DataVisualization assembly is empty (ChartAreas.Add throws
// NotImplementedException), so FormMain's InitializeComponent could not run. This Chart is a
// plain renderer: for each chart area an axes box with a few tick labels, one line per series in
// the series color over the area's axis range (the set Minimum/Maximum, else the data's range,
// narrowed by a ScaleView zoom), the axis titles when set, a legend list when enabled, and the
// text annotations. It repaints when its series, points or settings change; SaveImage writes
// what it paints.
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Imaging;
using System.IO;
using System.Linq;

namespace System.Windows.Forms.DataVisualization.Charting
{
    public class Chart : Control, ISupportInitialize
    {
        /// <summary>
        /// Series with no Color take these six colors in turn by their index in Series. This stub
        /// has no Palette property, unlike the real Chart, whose palette setting supplies those
        /// colors.
        /// </summary>
        private static readonly Color[] Palette =
        {
            Color.RoyalBlue, Color.DarkOrange, Color.ForestGreen, Color.Firebrick, Color.MediumPurple, Color.Teal,
        };

        private bool initializing;

        public Chart()
        {
            SetStyle(ControlStyles.UserPaint | ControlStyles.AllPaintingInWmPaint
                     | ControlStyles.OptimizedDoubleBuffer | ControlStyles.ResizeRedraw, true);
            BackColor = Color.White;
            ChartAreas = new ChartAreaCollection(this);
            Legends = new LegendCollection(this);
            Series = new SeriesCollection(this);
            Annotations = new AnnotationCollection(this);
        }

        public ChartAreaCollection ChartAreas { get; }
        public LegendCollection Legends { get; }
        public SeriesCollection Series { get; }
        public AnnotationCollection Annotations { get; }

        public void BeginInit()
        {
            initializing = true;
        }

        public void EndInit()
        {
            initializing = false;
            ElementChanged();
        }

        /// <summary>Writes the chart as it is painted, at the control's size.</summary>
        public void SaveImage(Stream imageStream, ChartImageFormat format)
        {
            using (Bitmap bitmap = new Bitmap(Math.Max(1, Width), Math.Max(1, Height)))
            {
                using (Graphics g = Graphics.FromImage(bitmap))
                {
                    Render(g, new Rectangle(0, 0, bitmap.Width, bitmap.Height));
                }
                // Only Bmp and Jpeg are honoured here; every other format, such as Gif, Tiff or
                // Emf, is written as PNG, while the real Chart writes the format asked for.
                ImageFormat imageFormat = format == ChartImageFormat.Bmp ? ImageFormat.Bmp
                    : format == ChartImageFormat.Jpeg ? ImageFormat.Jpeg : ImageFormat.Png;
                bitmap.Save(imageStream, imageFormat);
            }
        }

        internal void ElementChanged()
        {
            if (initializing || !IsHandleCreated || IsDisposed)
            {
                return;
            }
            if (InvokeRequired)
            {
                BeginInvoke((Action)Invalidate);
            }
            else
            {
                Invalidate();
            }
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            Render(e.Graphics, ClientRectangle);
        }

        // ---- model helpers -------------------------------------------------------------------

        private static bool IsFinite(double v) => !double.IsNaN(v) && !double.IsInfinity(v);

        /// <summary>The series drawn in this area: those naming it, and those naming no existing area go to the first.</summary>
        private IEnumerable<Series> SeriesIn(ChartArea area)
        {
            return Series.Where(s => (ChartAreas.FirstOrDefault(a => a.Name == s.ChartArea) ?? ChartAreas[0]) == area);
        }

        /// <summary>The series this legend lists: those naming it, and those naming no existing legend go to the first.</summary>
        private IEnumerable<Series> SeriesIn(Legend legend)
        {
            return Series.Where(s => (Legends.FirstOrDefault(l => l.Name == s.Legend) ?? Legends[0]) == legend);
        }

        private Color SeriesColor(Series s)
        {
            return s.Color.IsEmpty ? Palette[Math.Max(0, Series.IndexOf(s)) % Palette.Length] : s.Color;
        }

        /// <summary>X of point i: its number (from 1) in an indexed series, else its X value.</summary>
        private static double PointX(Series s, int i)
        {
            return s.Points.Indexed ? i + 1 : s.Points[i].XValue;
        }

        private static bool Usable(DataPoint p)
        {
            return !p.IsEmpty && p.YValues.Length > 0 && IsFinite(p.YValues[0]);
        }

        /// <summary>Each axis' range: its set Minimum/Maximum, the data's range where NaN.</summary>
        internal void ComputeRanges(ChartArea area, out ChartRange x, out ChartRange y, out ChartRange y2)
        {
            double xMin = double.NaN, xMax = double.NaN, yMin = double.NaN, yMax = double.NaN, y2Min = double.NaN, y2Max = double.NaN;
            foreach (Series s in SeriesIn(area))
            {
                bool secondary = s.YAxisType == AxisType.Secondary;
                for (int i = 0; i < s.Points.Count; i++)
                {
                    DataPoint p = s.Points[i];
                    if (!Usable(p))
                    {
                        continue;
                    }
                    Extend(ref xMin, ref xMax, PointX(s, i));
                    if (secondary)
                    {
                        Extend(ref y2Min, ref y2Max, p.YValues[0]);
                    }
                    else
                    {
                        Extend(ref yMin, ref yMax, p.YValues[0]);
                    }
                }
            }
            x = Combine(area.AxisX, xMin, xMax);
            y = Combine(area.AxisY, yMin, yMax);
            y2 = Combine(area.AxisY2, y2Min, y2Max);
        }

        private static void Extend(ref double min, ref double max, double v)
        {
            if (!IsFinite(v))
            {
                return;
            }
            if (double.IsNaN(min) || v < min) min = v;
            if (double.IsNaN(max) || v > max) max = v;
        }

        private static ChartRange Combine(Axis axis, double dataMin, double dataMax)
        {
            bool autoMin = !IsFinite(axis.FixedMinimum), autoMax = !IsFinite(axis.FixedMaximum);
            double min = autoMin ? dataMin : axis.FixedMinimum;
            double max = autoMax ? dataMax : axis.FixedMaximum;
            if (double.IsNaN(min) && double.IsNaN(max))
            {
                return new ChartRange(0, 1);
            }
            if (double.IsNaN(min)) min = max - 1;
            if (double.IsNaN(max)) max = min + 1;
            if (max <= min)
            {
                double span = min == 0 ? 1 : Math.Abs(min) * 0.1;
                if (autoMin && autoMax) { min -= span; max += span; }
                else if (autoMax) max = min + span;
                else min = max - span;
            }
            return new ChartRange(min, max);
        }

        /// <summary>The visible part: the ScaleView zoom within the range, else the range.</summary>
        private static ChartRange View(Axis axis, ChartRange range)
        {
            if (!axis.ScaleView.IsZoomed)
            {
                return range;
            }
            double min = Math.Max(range.Min, axis.ScaleView.ViewMinimum);
            double max = Math.Min(range.Max, axis.ScaleView.ViewMaximum);
            return max > min ? new ChartRange(min, max) : range;
        }

        // ---- drawing ---------------------------------------------------------------------------

        private void Render(Graphics g, Rectangle bounds)
        {
            g.SmoothingMode = SmoothingMode.AntiAlias;
            using (SolidBrush back = new SolidBrush(BackColor.A == 0 ? Color.White : BackColor))
            {
                g.FillRectangle(back, bounds);
            }
            Rectangle rest = Rectangle.Inflate(bounds, -4, -4);
            foreach (Legend legend in Legends)
            {
                if (legend.Enabled)
                {
                    rest = DrawLegend(g, legend, rest);
                }
            }
            int count = ChartAreas.Count;
            for (int i = 0; i < count; i++)
            {
                int top = rest.Top + rest.Height * i / count;
                int bottom = rest.Top + rest.Height * (i + 1) / count;
                DrawArea(g, ChartAreas[i], new Rectangle(rest.Left, top, rest.Width, bottom - top));
            }
            foreach (TextAnnotation a in Annotations)
            {
                DrawAnnotation(g, a, bounds);
            }
        }

        /// <summary>Draws one legend at its docking side and returns what is left for the areas.</summary>
        private Rectangle DrawLegend(Graphics g, Legend legend, Rectangle rest)
        {
            List<Series> entries = new List<Series>(SeriesIn(legend));
            if (entries.Count == 0)
            {
                return rest;
            }
            const int sample = 24, gap = 6;
            int rowHeight = Font.Height + 4;
            int[] widths = new int[entries.Count];
            int widest = 0;
            for (int i = 0; i < entries.Count; i++)
            {
                widths[i] = sample + gap + (int)Math.Ceiling(g.MeasureString(entries[i].Name, Font).Width) + 2 * gap;
                widest = Math.Max(widest, widths[i]);
            }
            List<Rectangle> cells = new List<Rectangle>();
            Rectangle box;
            // Only Bottom docking is laid out as such. Top, Left and Right all give a column at
            // the right in this stub, unlike the real Chart, which places the legend on the side
            // its Docking names.
            if (legend.Docking == Docking.Bottom)
            {
                // Rows across the width, centred, at the bottom.
                List<List<int>> rows = new List<List<int>> { new List<int>() };
                int rowWidth = 0;
                for (int i = 0; i < entries.Count; i++)
                {
                    if (rows[rows.Count - 1].Count > 0 && rowWidth + widths[i] > rest.Width)
                    {
                        rows.Add(new List<int>());
                        rowWidth = 0;
                    }
                    rows[rows.Count - 1].Add(i);
                    rowWidth += widths[i];
                }
                int height = rows.Count * rowHeight + 4;
                box = new Rectangle(rest.Left, rest.Bottom - height, rest.Width, height);
                for (int r = 0; r < rows.Count; r++)
                {
                    int total = 0;
                    foreach (int i in rows[r]) total += widths[i];
                    int x = box.Left + Math.Max(0, (box.Width - total) / 2);
                    foreach (int i in rows[r])
                    {
                        cells.Add(new Rectangle(x, box.Top + 2 + r * rowHeight, widths[i], rowHeight));
                        x += widths[i];
                    }
                }
                rest = new Rectangle(rest.Left, rest.Top, rest.Width, Math.Max(0, rest.Height - height));
            }
            else
            {
                // One column at the right, centred vertically.
                int width = Math.Min(widest, rest.Width / 2);
                int height = entries.Count * rowHeight + 4;
                box = new Rectangle(rest.Right - width, rest.Top + Math.Max(0, (rest.Height - height) / 2), width, height);
                for (int i = 0; i < entries.Count; i++)
                {
                    cells.Add(new Rectangle(box.Left, box.Top + 2 + i * rowHeight, width, rowHeight));
                }
                rest = new Rectangle(rest.Left, rest.Top, Math.Max(0, rest.Width - width), rest.Height);
            }
            if (!legend.BackColor.IsEmpty)
            {
                using (SolidBrush b = new SolidBrush(legend.BackColor))
                {
                    g.FillRectangle(b, box);
                }
            }
            for (int i = 0; i < entries.Count; i++)
            {
                Rectangle c = cells[i];
                int mid = c.Top + c.Height / 2;
                using (Pen pen = new Pen(SeriesColor(entries[i]), Math.Max(2, entries[i].BorderWidth)))
                {
                    g.DrawLine(pen, c.Left + gap, mid, c.Left + gap + sample, mid);
                }
                using (SolidBrush text = new SolidBrush(ForeColor))
                {
                    g.DrawString(entries[i].Name, Font, text, c.Left + 2 * gap + sample, c.Top + 2);
                }
            }
            return rest;
        }

        private void DrawArea(Graphics g, ChartArea area, Rectangle bounds)
        {
            ComputeRanges(area, out ChartRange xr, out ChartRange yr, out ChartRange y2r);
            ChartRange xv = View(area.AxisX, xr), yv = View(area.AxisY, yr), y2v = View(area.AxisY2, y2r);
            List<Series> series = new List<Series>(SeriesIn(area));
            bool anySecondary = series.Exists(s => s.YAxisType == AxisType.Secondary);
            bool showY2 = area.AxisY2.Enabled == AxisEnabled.True || (area.AxisY2.Enabled == AxisEnabled.Auto && anySecondary);
            int fontH = Font.Height;

            // Margins from the label sizes, then the plot box.
            int yCount = TickCount(area.AxisY, bounds.Height / 50);
            int y2Count = TickCount(area.AxisY2, bounds.Height / 50);
            int left = LabelWidth(g, area.AxisY, yv, yCount) + 8 + (area.AxisY.Title.Length > 0 ? fontH + 4 : 0);
            int right = showY2 ? LabelWidth(g, area.AxisY2, y2v, y2Count) + 8 + (area.AxisY2.Title.Length > 0 ? fontH + 4 : 0) : 30;
            int bottom = fontH + 8 + (area.AxisX.Title.Length > 0 ? fontH + 4 : 0);
            int top = fontH / 2 + 6;
            Rectangle plot = new Rectangle(bounds.Left + left, bounds.Top + top, bounds.Width - left - right, bounds.Height - top - bottom);
            if (plot.Width < 10 || plot.Height < 10)
            {
                return;
            }
            int xCount = TickCount(area.AxisX, plot.Width / 100);
            Series labelSource = series.Find(s => s.Points.Indexed);

            using (Pen boxPen = new Pen(Color.Black))
            using (Pen xGrid = new Pen(area.AxisX.MajorGrid.LineColor) { DashStyle = DashStyle.Dot })
            using (Pen yGrid = new Pen(area.AxisY.MajorGrid.LineColor) { DashStyle = DashStyle.Dot })
            using (SolidBrush xText = new SolidBrush(area.AxisX.LabelStyle.ForeColor))
            using (SolidBrush yText = new SolidBrush(area.AxisY.LabelStyle.ForeColor))
            using (SolidBrush y2Text = new SolidBrush(area.AxisY2.LabelStyle.ForeColor))
            using (SolidBrush titleText = new SolidBrush(ForeColor))
            using (StringFormat centre = new StringFormat { Alignment = StringAlignment.Center, LineAlignment = StringAlignment.Center })
            using (StringFormat rightAligned = new StringFormat { Alignment = StringAlignment.Far, LineAlignment = StringAlignment.Center })
            using (StringFormat leftAligned = new StringFormat { Alignment = StringAlignment.Near, LineAlignment = StringAlignment.Center })
            {
                // Grid lines and tick labels.
                for (int k = 0; k <= yCount; k++)
                {
                    float py = plot.Bottom - plot.Height * k / (float)yCount;
                    if (k > 0 && k < yCount) g.DrawLine(yGrid, plot.Left, py, plot.Right, py);
                    g.DrawLine(boxPen, plot.Left - 4, py, plot.Left, py);
                    g.DrawString(area.AxisY.FormatLabel(yv.Min + (yv.Max - yv.Min) * k / yCount), Font, yText,
                                 new RectangleF(bounds.Left, py - fontH, plot.Left - 6 - bounds.Left, 2 * fontH), rightAligned);
                }
                if (showY2)
                {
                    for (int k = 0; k <= y2Count; k++)
                    {
                        float py = plot.Bottom - plot.Height * k / (float)y2Count;
                        g.DrawLine(boxPen, plot.Right, py, plot.Right + 4, py);
                        g.DrawString(area.AxisY2.FormatLabel(y2v.Min + (y2v.Max - y2v.Min) * k / y2Count), Font, y2Text,
                                     new RectangleF(plot.Right + 6, py - fontH, bounds.Right - plot.Right - 6, 2 * fontH), leftAligned);
                    }
                }
                for (int k = 0; k <= xCount; k++)
                {
                    float px = plot.Left + plot.Width * k / (float)xCount;
                    if (k > 0 && k < xCount) g.DrawLine(xGrid, px, plot.Top, px, plot.Bottom);
                    g.DrawLine(boxPen, px, plot.Bottom, px, plot.Bottom + 4);
                    string label = XLabel(area.AxisX, labelSource, xv.Min + (xv.Max - xv.Min) * k / xCount);
                    g.DrawString(label, Font, xText, new RectangleF(px - 60, plot.Bottom + 5, 120, fontH + 2), centre);
                }
                g.DrawRectangle(boxPen, plot);

                // Axis titles.
                if (area.AxisX.Title.Length > 0)
                {
                    g.DrawString(area.AxisX.Title, Font, titleText,
                                 new RectangleF(plot.Left, plot.Bottom + fontH + 8, plot.Width, fontH + 4), centre);
                }
                if (area.AxisY.Title.Length > 0)
                {
                    DrawVertical(g, area.AxisY.Title, titleText, centre, bounds.Left + fontH / 2 + 2, plot.Top + plot.Height / 2f, plot.Height);
                }
                if (showY2 && area.AxisY2.Title.Length > 0)
                {
                    DrawVertical(g, area.AxisY2.Title, titleText, centre, bounds.Right - fontH / 2 - 2, plot.Top + plot.Height / 2f, plot.Height);
                }

                // The series, clipped to the plot box.
                GraphicsState state = g.Save();
                g.SetClip(Rectangle.Inflate(plot, 1, 1));
                foreach (Series s in series)
                {
                    DrawSeries(g, s, plot, xv, s.YAxisType == AxisType.Secondary ? y2v : yv);
                }
                g.Restore(state);
            }
        }

        private static int TickCount(Axis axis, int variableCount)
        {
            // Ticks split the range into equal parts, 5 of them, or 2 to 10 with VariableCount, so
            // labels fall at whatever values that gives. The real Chart chooses rounded intervals
            // instead.
            return axis.IntervalAutoMode == IntervalAutoMode.VariableCount ? Math.Max(2, Math.Min(10, variableCount)) : 5;
        }

        private int LabelWidth(Graphics g, Axis axis, ChartRange range, int count)
        {
            float widest = 0;
            for (int k = 0; k <= count; k++)
            {
                widest = Math.Max(widest, g.MeasureString(axis.FormatLabel(range.Min + (range.Max - range.Min) * k / count), Font).Width);
            }
            return (int)Math.Ceiling(widest);
        }

        /// <summary>An X tick label: for an indexed series the axis label of the point there (none past the data), else the value.</summary>
        private static string XLabel(Axis axis, Series indexed, double x)
        {
            if (indexed == null)
            {
                return axis.FormatLabel(x);
            }
            int i = (int)Math.Round(x) - 1;
            if (i < 0 || i >= indexed.Points.Count)
            {
                return "";
            }
            string label = indexed.Points[i].AxisLabel;
            return string.IsNullOrEmpty(label) ? axis.FormatLabel(i + 1) : label;
        }

        private void DrawVertical(Graphics g, string text, Brush brush, StringFormat format, float cx, float cy, float length)
        {
            GraphicsState state = g.Save();
            g.TranslateTransform(cx, cy);
            g.RotateTransform(-90);
            g.DrawString(text, Font, brush, new RectangleF(-length / 2, -Font.Height / 2f - 2, length, Font.Height + 4), format);
            g.Restore(state);
        }

        private void DrawSeries(Graphics g, Series s, Rectangle plot, ChartRange xv, ChartRange yv)
        {
            DataPointCollection points = s.Points;
            if (points.Count == 0)
            {
                return;
            }
            int first = 0, last = points.Count - 1;
            if (points.Indexed)
            {
                // Only the visible point numbers, plus one each side so lines reach the box edge.
                first = Math.Max(0, (int)Math.Floor(xv.Min) - 2);
                last = Math.Min(points.Count - 1, (int)Math.Ceiling(xv.Max));
            }
            double sx = plot.Width / (xv.Max - xv.Min), sy = plot.Height / (yv.Max - yv.Min);
            Color color = SeriesColor(s);
            using (Pen pen = new Pen(color, Math.Max(1, s.BorderWidth)) { LineJoin = LineJoin.Round })
            using (SolidBrush brush = new SolidBrush(color))
            {
                List<PointF> run = new List<PointF>();
                for (int i = first; i <= last + 1; i++)
                {
                    if (i <= last && Usable(points[i]))
                    {
                        double px = plot.Left + (PointX(s, i) - xv.Min) * sx;
                        double py = plot.Bottom - (points[i].YValues[0] - yv.Min) * sy;
                        run.Add(new PointF(Clamp(px), Clamp(py)));
                        if (s.ChartType == SeriesChartType.Point || s.ChartType == SeriesChartType.FastPoint)
                        {
                            Color pointColor = points[i].Color.IsEmpty ? color : points[i].Color;
                            float r = 2 + s.BorderWidth;
                            using (SolidBrush marker = new SolidBrush(pointColor))
                            {
                                g.FillEllipse(marker, (float)px - r, (float)py - r, 2 * r, 2 * r);
                            }
                        }
                        continue;
                    }
                    // An empty point, or the end, closes the current run of points.
                    if (s.ChartType != SeriesChartType.Point && s.ChartType != SeriesChartType.FastPoint)
                    {
                        DrawRun(g, s.ChartType, pen, brush, run);
                    }
                    run.Clear();
                }
            }
        }

        private static void DrawRun(Graphics g, SeriesChartType type, Pen pen, Brush brush, List<PointF> run)
        {
            if (run.Count == 1)
            {
                float r = Math.Max(1.5f, pen.Width);
                g.FillEllipse(brush, run[0].X - r, run[0].Y - r, 2 * r, 2 * r);
                return;
            }
            if (run.Count < 2)
            {
                return;
            }
            if (type == SeriesChartType.StepLine)
            {
                List<PointF> steps = new List<PointF> { run[0] };
                for (int i = 1; i < run.Count; i++)
                {
                    steps.Add(new PointF(run[i].X, run[i - 1].Y));
                    steps.Add(run[i]);
                }
                g.DrawLines(pen, steps.ToArray());
            }
            else if (type == SeriesChartType.Spline && run.Count > 2)
            {
                g.DrawCurve(pen, run.ToArray());
            }
            else
            {
                g.DrawLines(pen, run.ToArray());
            }
        }

        private static float Clamp(double v)
        {
            return (float)Math.Max(-100000.0, Math.Min(100000.0, v));
        }

        private void DrawAnnotation(Graphics g, TextAnnotation a, Rectangle bounds)
        {
            if (a.Text.Length == 0)
            {
                return;
            }
            Font font = a.Font ?? Font;
            SizeF size = g.MeasureString(a.Text, font);
            float x = bounds.Left + (float)(IsFinite(a.X) ? a.X : 0) * bounds.Width / 100f;
            float y = bounds.Top + (float)(IsFinite(a.Y) ? a.Y : 0) * bounds.Height / 100f;
            float w = IsFinite(a.Width) ? (float)a.Width * bounds.Width / 100f : size.Width + 2;
            float h = IsFinite(a.Height) ? (float)a.Height * bounds.Height / 100f : size.Height + 2;
            using (SolidBrush brush = new SolidBrush(a.ForeColor))
            using (StringFormat format = new StringFormat())
            {
                string name = a.Alignment.ToString();
                format.Alignment = name.EndsWith("Left") ? StringAlignment.Near : name.EndsWith("Right") ? StringAlignment.Far : StringAlignment.Center;
                format.LineAlignment = name.StartsWith("Top") ? StringAlignment.Near : name.StartsWith("Bottom") ? StringAlignment.Far : StringAlignment.Center;
                g.DrawString(a.Text, font, brush, new RectangleF(x, y, w, h), format);
            }
        }
    }
}
