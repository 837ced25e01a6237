// Stand-in for the chart model types of System.Windows.Forms.DataVisualization.Charting
// (chart areas, axes, series, data points, legends, annotations, enums). Mono's
// System.Windows.Forms.DataVisualization assembly is empty (ChartAreas.Add throws
// NotImplementedException), so FormMain's InitializeComponent could not run. Only the types
// and members that src/ uses are here; Chart.cs draws them.
using System.Collections.ObjectModel;
using System.Drawing;
using System.Globalization;

namespace System.Windows.Forms.DataVisualization.Charting
{
    public enum SeriesChartType
    {
        // The program cycles its PLOT_CHART_TYPE table through these; Line is the default.
        Line,
        FastLine,
        Spline,
        StepLine,
        Point,
        FastPoint,
    }

    public enum AxisType { Primary, Secondary }

    public enum AxisEnabled { Auto, True, False }

    public enum IntervalAutoMode { FixedCount, VariableCount }

    public enum Docking { Right, Bottom }

    public enum ChartImageFormat { Png, Bmp, Jpeg }

    /// <summary>Base of every chart part: finds its Chart through its parent and asks it to repaint.</summary>
    public abstract class ChartElement
    {
        internal ChartElement Parent;
        internal Chart OwnerChart;

        internal Chart Chart => OwnerChart ?? Parent?.Chart;

        internal void Changed()
        {
            Chart?.ElementChanged();
        }
    }

    /// <summary>Keeps its items' owner chart and repaints the chart when the list changes.</summary>
    public abstract class ChartElementCollection<T> : Collection<T> where T : ChartElement
    {
        internal Chart OwnerChart;

        internal ChartElementCollection(Chart owner)
        {
            OwnerChart = owner;
        }

        protected override void InsertItem(int index, T item)
        {
            if (item == null)
            {
                throw new ArgumentNullException(nameof(item));
            }
            item.OwnerChart = OwnerChart;
            base.InsertItem(index, item);
            OwnerChart?.ElementChanged();
        }

        protected override void SetItem(int index, T item)
        {
            if (item == null)
            {
                throw new ArgumentNullException(nameof(item));
            }
            this[index].OwnerChart = null;
            item.OwnerChart = OwnerChart;
            base.SetItem(index, item);
            OwnerChart?.ElementChanged();
        }

        protected override void RemoveItem(int index)
        {
            this[index].OwnerChart = null;
            base.RemoveItem(index);
            OwnerChart?.ElementChanged();
        }

        protected override void ClearItems()
        {
            foreach (T item in this)
            {
                item.OwnerChart = null;
            }
            base.ClearItems();
            OwnerChart?.ElementChanged();
        }
    }

    public class ChartAreaCollection : ChartElementCollection<ChartArea>
    {
        internal ChartAreaCollection(Chart owner) : base(owner) { }
    }

    public class LegendCollection : ChartElementCollection<Legend>
    {
        internal LegendCollection(Chart owner) : base(owner) { }
    }

    public class AnnotationCollection : ChartElementCollection<TextAnnotation>
    {
        internal AnnotationCollection(Chart owner) : base(owner) { }
    }

    public class SeriesCollection : ChartElementCollection<Series>
    {
        internal SeriesCollection(Chart owner) : base(owner) { }

        /// <summary>Adds a new series with this name and returns it.</summary>
        public Series Add(string name)
        {
            Series series = new Series { Name = name };
            Add(series);
            return series;
        }
    }

    public class ChartArea : ChartElement
    {
        private string name = "";

        public ChartArea()
        {
            AxisX = new Axis(this, isX: true);
            AxisY = new Axis(this, isX: false);
            AxisY2 = new Axis(this, isX: false);
            CursorX = new Cursor();
            CursorY = new Cursor();
        }

        public string Name
        {
            get => name;
            set { name = value ?? ""; Changed(); }
        }

        public Axis AxisX { get; }
        public Axis AxisY { get; }
        public Axis AxisY2 { get; }
        public Cursor CursorX { get; }
        public Cursor CursorY { get; }

        /// <summary>
        /// Works out the automatic range of each axis from the data now in this area's series, so
        /// that an axis whose Minimum or Maximum is NaN (automatic) reports the range in use.
        /// </summary>
        public void RecalculateAxesScale()
        {
            Chart chart = Chart;
            if (chart == null)
            {
                return;
            }
            chart.ComputeRanges(this, out ChartRange x, out ChartRange y, out ChartRange y2);
            AxisX.SetAutoRange(x);
            AxisY.SetAutoRange(y);
            AxisY2.SetAutoRange(y2);
        }
    }

    /// <summary>A chart area's cursor; its settings are stored, the stand-in draws no cursor.</summary>
    public class Cursor
    {
        public bool IsUserEnabled { get; set; }
        public bool IsUserSelectionEnabled { get; set; }
        public double Interval { get; set; } = 1.0;
    }

    public class Axis : ChartElement
    {
        private double minimum = double.NaN;
        private double maximum = double.NaN;
        private double autoMinimum = double.NaN;
        private double autoMaximum = double.NaN;
        private string title = "";
        private AxisEnabled enabled = AxisEnabled.Auto;
        private IntervalAutoMode intervalAutoMode = IntervalAutoMode.FixedCount;

        internal readonly bool IsX;

        internal Axis(ChartArea area, bool isX)
        {
            Parent = area;
            IsX = isX;
            LabelStyle = new LabelStyle { Parent = this };
            MajorGrid = new Grid { Parent = this };
            ScaleView = new AxisScaleView(this);
            ScrollBar = new AxisScrollBar();
        }

        /// <summary>Lower end; NaN means automatic (after RecalculateAxesScale it reads the automatic value).</summary>
        public double Minimum
        {
            get => double.IsNaN(minimum) ? autoMinimum : minimum;
            set { minimum = value; Changed(); }
        }

        /// <summary>Upper end; NaN means automatic (after RecalculateAxesScale it reads the automatic value).</summary>
        public double Maximum
        {
            get => double.IsNaN(maximum) ? autoMaximum : maximum;
            set { maximum = value; Changed(); }
        }

        public string Title
        {
            get => title;
            set { title = value ?? ""; Changed(); }
        }

        public AxisEnabled Enabled
        {
            get => enabled;
            set { enabled = value; Changed(); }
        }

        public IntervalAutoMode IntervalAutoMode
        {
            get => intervalAutoMode;
            set { intervalAutoMode = value; Changed(); }
        }

        public LabelStyle LabelStyle { get; }
        public Grid MajorGrid { get; }
        public AxisScaleView ScaleView { get; }
        public AxisScrollBar ScrollBar { get; }

        internal double FixedMinimum => minimum;
        internal double FixedMaximum => maximum;

        internal void SetAutoRange(ChartRange range)
        {
            autoMinimum = range.Min;
            autoMaximum = range.Max;
        }

        /// <summary>A tick label: LabelStyle.Format as a composite ("{0:0.0} m/s") or standard ("F2") format.</summary>
        internal string FormatLabel(double value)
        {
            string format = LabelStyle.Format;
            try
            {
                if (string.IsNullOrEmpty(format))
                {
                    return value.ToString("G5", CultureInfo.CurrentCulture);
                }
                if (format.IndexOf('{') >= 0)
                {
                    return string.Format(CultureInfo.CurrentCulture, format, value);
                }
                return value.ToString(format, CultureInfo.CurrentCulture);
            }
            catch (FormatException)
            {
                return value.ToString("G5", CultureInfo.CurrentCulture);
            }
        }
    }

    public class LabelStyle : ChartElement
    {
        private Color foreColor = Color.Black;
        private string format = "";

        public Color ForeColor
        {
            get => foreColor;
            set { foreColor = value; Changed(); }
        }

        public string Format
        {
            get => format;
            set { format = value ?? ""; Changed(); }
        }
    }

    public class Grid : ChartElement
    {
        private Color lineColor = Color.LightGray;

        public Color LineColor
        {
            get => lineColor;
            set { lineColor = value; Changed(); }
        }
    }

    /// <summary>The visible part of an axis, set by Zoom; unzoomed it is the axis range.</summary>
    public class AxisScaleView : ChartElement
    {
        private readonly Axis axis;
        private double viewStart = double.NaN;
        private double viewEnd = double.NaN;

        internal AxisScaleView(Axis axis)
        {
            this.axis = axis;
            Parent = axis;
        }

        public bool Zoomable { get; set; } = true;

        public double ViewMinimum => IsZoomed ? viewStart : axis.Minimum;

        internal double ViewMaximum => IsZoomed ? viewEnd : axis.Maximum;

        internal bool IsZoomed => !double.IsNaN(viewStart) && !double.IsNaN(viewEnd) && viewEnd > viewStart;

        public void Zoom(double viewStart, double viewEnd)
        {
            this.viewStart = viewStart;
            this.viewEnd = viewEnd;
            Changed();
        }
    }

    /// <summary>An axis scroll bar's setting; stored only, the stand-in draws no scroll bar.</summary>
    public class AxisScrollBar
    {
        public bool IsPositionedInside { get; set; } = true;
    }

    public class ElementPosition
    {
        public bool Auto { get; set; } = true;
    }

    public class Legend : ChartElement
    {
        private string name = "";
        private bool enabled = true;
        private Docking docking = Docking.Right;
        private Color backColor = Color.Empty;

        public string Name
        {
            get => name;
            set { name = value ?? ""; Changed(); }
        }

        public bool Enabled
        {
            get => enabled;
            set { enabled = value; Changed(); }
        }

        public Docking Docking
        {
            get => docking;
            set { docking = value; Changed(); }
        }

        /// <summary>Empty means transparent (the chart's own background shows).</summary>
        public Color BackColor
        {
            get => backColor;
            set { backColor = value; Changed(); }
        }

        public ElementPosition Position { get; } = new ElementPosition();
    }

    public class Series : ChartElement
    {
        private string name = "";
        private string chartArea = "";
        private string legend = "";
        private Color color = Color.Empty;
        private SeriesChartType chartType = SeriesChartType.Line;
        private int borderWidth = 1;
        private AxisType yAxisType = AxisType.Primary;

        public Series()
        {
            Points = new DataPointCollection(this);
        }

        public string Name
        {
            get => name;
            set { name = value ?? ""; Changed(); }
        }

        /// <summary>Name of the chart area it is drawn in; empty means the first area.</summary>
        public string ChartArea
        {
            get => chartArea;
            set { chartArea = value ?? ""; Changed(); }
        }

        /// <summary>Name of the legend that lists it; empty means the first legend.</summary>
        public string Legend
        {
            get => legend;
            set { legend = value ?? ""; Changed(); }
        }

        /// <summary>Line color; Empty picks a palette color by the series' position.</summary>
        public Color Color
        {
            get => color;
            set { color = value; Changed(); }
        }

        public SeriesChartType ChartType
        {
            get => chartType;
            set { chartType = value; Changed(); }
        }

        public int BorderWidth
        {
            get => borderWidth;
            set { borderWidth = value; Changed(); }
        }

        public AxisType YAxisType
        {
            get => yAxisType;
            set { yAxisType = value; Changed(); }
        }

        public DataPointCollection Points { get; }
    }

    public class DataPoint
    {
        internal DataPoint(double xValue, double[] yValues)
        {
            XValue = xValue;
            YValues = yValues;
            IsEmpty = yValues.Length == 0 || double.IsNaN(yValues[0]);
        }

        public double XValue { get; set; }
        public double[] YValues { get; set; }
        public string AxisLabel { get; set; } = "";
        public Color Color { get; set; } = Color.Empty;
        /// <summary>An empty point (a NaN Y value) leaves a gap in the line.</summary>
        public bool IsEmpty { get; set; }
    }

    public class DataPointCollection : Collection<DataPoint>
    {
        private readonly Series series;

        internal DataPointCollection(Series series)
        {
            this.series = series;
        }

        /// <summary>
        /// True once a point was added with a non-numeric X (a time string): the series is then
        /// drawn by point number, 1 for the first point, as the program's X axis expects.
        /// </summary>
        internal bool Indexed { get; private set; }

        /// <summary>Adds a point; a numeric X is kept as a double, a string X makes the series indexed and becomes the point's axis label.</summary>
        public int AddXY(object xValue, params object[] yValue)
        {
            double x = 0.0;
            string label = "";
            if (xValue is string text)
            {
                Indexed = true;
                label = text;
            }
            else if (xValue != null)
            {
                x = Convert.ToDouble(xValue, CultureInfo.InvariantCulture);
            }
            double[] y = new double[yValue == null ? 0 : yValue.Length];
            for (int i = 0; i < y.Length; i++)
            {
                y[i] = yValue[i] == null ? double.NaN : Convert.ToDouble(yValue[i], CultureInfo.InvariantCulture);
            }
            Add(new DataPoint(x, y) { AxisLabel = label });
            return Count - 1;
        }

        /// <summary>The point with the largest value ("X" or "Y") from startIndex on, skipping empty points; null if none.</summary>
        public DataPoint FindMaxByValue(string valueName, int startIndex)
        {
            return Find(valueName, startIndex, +1);
        }

        /// <summary>The point with the smallest value ("X" or "Y") from startIndex on, skipping empty points; null if none.</summary>
        public DataPoint FindMinByValue(string valueName, int startIndex)
        {
            return Find(valueName, startIndex, -1);
        }

        private DataPoint Find(string valueName, int startIndex, int sign)
        {
            if (startIndex < 0 || startIndex >= Count)
            {
                throw new ArgumentOutOfRangeException(nameof(startIndex));
            }
            bool useX;
            switch ((valueName ?? "").ToUpperInvariant())
            {
                case "X": useX = true; break;
                case "Y": useX = false; break;
                default: throw new ArgumentException("Unknown value name: " + valueName, nameof(valueName));
            }
            DataPoint best = null;
            double bestValue = 0.0;
            for (int i = startIndex; i < Count; i++)
            {
                DataPoint p = this[i];
                if (p.IsEmpty)
                {
                    continue;
                }
                double v = useX ? p.XValue : p.YValues[0];
                if (double.IsNaN(v))
                {
                    continue;
                }
                if (best == null || (sign > 0 ? v > bestValue : v < bestValue))
                {
                    best = p;
                    bestValue = v;
                }
            }
            return best;
        }

        protected override void InsertItem(int index, DataPoint item)
        {
            base.InsertItem(index, item ?? throw new ArgumentNullException(nameof(item)));
            series.Changed();
        }

        protected override void SetItem(int index, DataPoint item)
        {
            base.SetItem(index, item ?? throw new ArgumentNullException(nameof(item)));
            series.Changed();
        }

        protected override void RemoveItem(int index)
        {
            base.RemoveItem(index);
            series.Changed();
        }

        protected override void ClearItems()
        {
            base.ClearItems();
            Indexed = false;
            series.Changed();
        }
    }

    /// <summary>Text placed in chart coordinates: X, Y, Width and Height in percent of the chart.</summary>
    public class TextAnnotation : ChartElement
    {
        private string text = "";
        private ContentAlignment alignment = ContentAlignment.MiddleCenter;
        private double x = double.NaN;
        private double y = double.NaN;
        private double width = double.NaN;
        private double height = double.NaN;
        private Color foreColor = Color.Black;
        private Font font;

        public string Text
        {
            get => text;
            set { text = value ?? ""; Changed(); }
        }

        public ContentAlignment Alignment
        {
            get => alignment;
            set { alignment = value; Changed(); }
        }

        public double X
        {
            get => x;
            set { x = value; Changed(); }
        }

        public double Y
        {
            get => y;
            set { y = value; Changed(); }
        }

        public double Width
        {
            get => width;
            set { width = value; Changed(); }
        }

        public double Height
        {
            get => height;
            set { height = value; Changed(); }
        }

        public Color ForeColor
        {
            get => foreColor;
            set { foreColor = value; Changed(); }
        }

        /// <summary>Null draws with the chart's font.</summary>
        public Font Font
        {
            get => font;
            set { font = value; Changed(); }
        }
    }

    /// <summary>An axis range worked out for drawing.</summary>
    internal struct ChartRange
    {
        public double Min;
        public double Max;

        public ChartRange(double min, double max)
        {
            Min = min;
            Max = max;
        }
    }
}
