// Stand-in for the SnS signal library, which can't be had: the members that XO calls, written from its callers.
// A plain renderer: grid, axes labels and one polyline a channel; no interactive zoom.
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using SnS.Ranges;
using SnS.Signals;
using SnS.Units;


namespace SnS.Controls
{
    public class Grid
    {
        private Color color = Color.LightGray;

        internal event EventHandler Changed;

        public Color Color
        {
            get { return color; }
            set { color = value; if (Changed != null) { Changed(this, EventArgs.Empty); } }
        }
    }

    /// <summary>A caption of the view (title or axis label); kept, not drawn.</summary>
    public class ViewCaption
    {
        private bool visible = true;

        public bool Visible { get { return visible; } set { visible = value; } }
    }

    public class AxisY
    {
        private readonly SignalView view;
        private bool visible;
        private LeftRightAlignment alignment;
        private Color color;

        internal AxisY(SignalView view, bool visible, LeftRightAlignment alignment, Color color)
        {
            this.view = view;
            this.visible = visible;
            this.alignment = alignment;
            this.color = color;
        }

        public bool Visible { get { return visible; } set { visible = value; view.Invalidate(); } }
        public LeftRightAlignment Alignment { get { return alignment; } }
        public Color Color { get { return color; } set { color = value; view.Invalidate(); } }
    }

    public class AxisYCollection
    {
        private readonly SignalView view;
        private readonly List<AxisY> axes = new List<AxisY>();

        internal AxisYCollection(SignalView view) { this.view = view; }

        public int Count { get { return axes.Count; } }
        public AxisY this[int index] { get { return axes[index]; } }

        public AxisY Add(LeftRightAlignment alignment, Color color)
        {
            return Add(true, alignment, color);
        }

        public AxisY Add(bool visible, LeftRightAlignment alignment, Color color)
        {
            AxisY axis = new AxisY(view, visible, alignment, color);
            axes.Add(axis);
            view.Invalidate();
            return axis;
        }

        public void Clear()
        {
            axes.Clear();
            view.Invalidate();
        }

        internal void RemoveLast()
        {
            axes.RemoveAt(axes.Count - 1);
            view.Invalidate();
        }
    }

    public class SignalChannel
    {
        // Written directly by the view: ClearSignals does not fit, and the fit leaves AutoScale on.
        internal Signal signal;
        internal RangeD rangeY;
        private readonly SignalView view;
        private Pen pen = new Pen(Color.Black);
        private int axisYIndex;

        internal SignalChannel(SignalView view) { this.view = view; }

        public Signal Signal
        {
            get { return signal; }
            set { signal = value; view.OnChannelSignalChanged(this); }
        }

        /// <summary>The channel's Y range; null uses the view's RangeY. Setting it turns AutoScale off.</summary>
        public RangeD RangeY
        {
            get { return rangeY; }
            set { rangeY = value; view.AutoScale = false; view.Invalidate(); }
        }

        public int AxisYIndex { get { return axisYIndex; } set { axisYIndex = value; view.Invalidate(); } }
        public Pen Pen { get { return pen; } set { pen = value; view.Invalidate(); } }
    }

    public class SignalChannelCollection
    {
        private readonly List<SignalChannel> channels = new List<SignalChannel>();

        public int Count { get { return channels.Count; } }
        public SignalChannel this[int index] { get { return channels[index]; } }

        internal void Resize(SignalView view, int count)
        {
            while (channels.Count < count) { channels.Add(new SignalChannel(view)); }
            if (channels.Count > count) { channels.RemoveRange(count, channels.Count - count); }
        }
    }

    public class SignalView : Control
    {
        public enum ChannelLayouts { Overlapping }
        public enum MouseModes { None, XY }

        private const int DivisionsX = 10;
        private const int DivisionsY = 8;

        private readonly SignalChannelCollection channels = new SignalChannelCollection();
        private readonly AxisYCollection axesY;
        private readonly ViewCaption title = new ViewCaption();
        private readonly ViewCaption labelX = new ViewCaption();
        private readonly ViewCaption labelY = new ViewCaption();
        private RangeD rangeX = new RangeD(0, 1);
        private RangeD rangeY = new RangeD(0, 1);
        private Grid grid;
        private bool autoScale;
        private bool gridVisible = true;
        private bool showXAxis;
        private BorderStyle borderStyle = BorderStyle.None;
        private Color channelBackColor = Color.White;
        private Color xAxisColor = SystemColors.ControlText;

        public SignalView()
        {
            SetStyle(ControlStyles.AllPaintingInWmPaint | ControlStyles.UserPaint | ControlStyles.OptimizedDoubleBuffer | ControlStyles.ResizeRedraw, true);
            axesY = new AxisYCollection(this);
            Grid = new Grid();
            channels.Resize(this, 1);
        }

        public SignalChannelCollection Channel { get { return channels; } }
        public AxisYCollection AxesY { get { return axesY; } }
        public ViewCaption Title { get { return title; } }
        public ViewCaption LabelX { get { return labelX; } }
        public ViewCaption LabelY { get { return labelY; } }

        public int ChannelCount
        {
            get { return channels.Count; }
            set { channels.Resize(this, Math.Max(0, value)); Invalidate(); }
        }

        /// <summary>Channel 0's signal.</summary>
        public Signal Signal
        {
            set
            {
                if (channels.Count == 0 && value == null) { return; }
                if (channels.Count == 0) { ChannelCount = 1; }
                channels[0].Signal = value;
            }
        }

        /// <summary>Setting it true fits the ranges to the shown signals, and again on each new signal.</summary>
        public bool AutoScale
        {
            get { return autoScale; }
            set
            {
                autoScale = value;
                if (value) { Fit(true, true, null); }
            }
        }

        /// <summary>When true, a newly assigned signal fits X again.</summary>
        public bool AutoScaleX { get; set; }
        /// <summary>When true, a newly assigned signal fits Y again.</summary>
        public bool AutoScaleY { get; set; }

        /// <summary>Setting it turns AutoScale off.</summary>
        public RangeD RangeX
        {
            get { return rangeX; }
            set { rangeX = value ?? new RangeD(0, 1); autoScale = false; Invalidate(); }
        }

        /// <summary>The Y range of channels without one of their own. Setting it turns AutoScale off.</summary>
        public RangeD RangeY
        {
            get { return rangeY; }
            set { rangeY = value ?? new RangeD(0, 1); autoScale = false; Invalidate(); }
        }

        public Grid Grid
        {
            get { return grid; }
            set
            {
                if (grid != null) { grid.Changed -= OnGridChanged; }
                grid = value ?? new Grid();
                grid.Changed += OnGridChanged;
                Invalidate();
            }
        }

        public int YAxisCount
        {
            set
            {
                while (axesY.Count < value) { axesY.Add(LeftRightAlignment.Left, ForeColor); }
                while (axesY.Count > Math.Max(0, value)) { axesY.RemoveLast(); }
            }
        }

        public bool GridVisible { get { return gridVisible; } set { gridVisible = value; Invalidate(); } }
        public bool ShowXAxis { get { return showXAxis; } set { showXAxis = value; Invalidate(); } }
        /// <summary>Kept only; the Y axes drawn are the visible ones in AxesY.</summary>
        public bool ShowYAxis { get; set; }
        public BorderStyle BorderStyle { get { return borderStyle; } set { borderStyle = value; Invalidate(); } }
        public Color ChannelBackColor { get { return channelBackColor; } set { channelBackColor = value; Invalidate(); } }
        public Color XAxisColor { get { return xAxisColor; } set { xAxisColor = value; Invalidate(); } }
        public ChannelLayouts ChannelLayout { get; set; }
        public MouseModes MouseMode { get; set; }
        public ScrollBars MouseZooming { get; set; }

        public void ClearSignals()
        {
            for (int i = 0; i < channels.Count; i++) { channels[i].signal = null; }
            Invalidate();
        }

        internal void OnChannelSignalChanged(SignalChannel channel)
        {
            if (autoScale || AutoScaleX || AutoScaleY) { Fit(autoScale || AutoScaleX, autoScale || AutoScaleY, channel); }
            Invalidate();
        }

        private void OnGridChanged(object sender, EventArgs args) { Invalidate(); }

        /// <summary>
        /// Fits X to the union of the signals' X ranges and Y of each channel to its signal over X.
        /// When only is given and X did not move, only that channel's Y is fitted again.
        /// </summary>
        private void Fit(bool fitX, bool fitY, SignalChannel only)
        {
            RangeD union = null;
            for (int i = 0; i < channels.Count; i++)
            {
                Signal signal = channels[i].Signal;
                if (signal != null) { union = union == null ? signal.RangeX : union.Union(signal.RangeX); }
            }
            if (union == null) { return; }
            bool movedX = false;
            if (fitX)
            {
                union = Drawable(union);
                movedX = !union.Equals(rangeX);
                rangeX = union;
            }
            if (fitY)
            {
                for (int i = 0; i < channels.Count; i++)
                {
                    SignalChannel channel = channels[i];
                    if (channel.Signal == null || (only != null && !movedX && channel != only)) { continue; }
                    channel.rangeY = Drawable(channel.Signal.GetRangeY(rangeX.Low, rangeX.High));
                }
            }
            Invalidate();
        }

        private static RangeD Drawable(RangeD range)
        {
            double low = Math.Min(range.Low, range.High);
            double high = Math.Max(range.Low, range.High);
            if (double.IsNaN(low) || double.IsInfinity(low) || double.IsNaN(high) || double.IsInfinity(high)) { return new RangeD(-1, 1); }
            return high > low ? new RangeD(low, high) : new RangeD(low - 1, low + 1);
        }

        private static bool IsDrawable(RangeD range)
        {
            return range != null && !double.IsNaN(range.Low) && !double.IsInfinity(range.Low) && range.Length > 0 && !double.IsInfinity(range.Length);
        }

        private RangeD RangeOf(SignalChannel channel) { return channel.rangeY ?? rangeY; }

        protected override void OnPaint(PaintEventArgs e)
        {
            Graphics g = e.Graphics;
            using (SolidBrush back = new SolidBrush(BackColor)) { g.FillRectangle(back, ClientRectangle); }

            int axisWidth = (int)Math.Ceiling(g.MeasureString("-888.88 mV", Font).Width) + 4;
            int lefts = VisibleAxes(LeftRightAlignment.Left);
            int rights = VisibleAxes(LeftRightAlignment.Right);
            Rectangle plot = new Rectangle(
                ClientRectangle.Left + Padding.Left + lefts * axisWidth,
                ClientRectangle.Top + Padding.Top,
                ClientRectangle.Width - Padding.Horizontal - (lefts + rights) * axisWidth,
                ClientRectangle.Height - Padding.Vertical - (showXAxis ? Font.Height + 4 : 0));

            if (plot.Width > 2 && plot.Height > 2)
            {
                using (SolidBrush back = new SolidBrush(channelBackColor)) { g.FillRectangle(back, plot); }
                if (gridVisible) { DrawGrid(g, plot); }
                g.SetClip(plot);
                for (int i = 0; i < channels.Count; i++) { DrawChannel(g, plot, channels[i]); }
                g.ResetClip();
                if (showXAxis) { DrawXAxis(g, plot); }
                DrawYAxes(g, plot, axisWidth);
            }
            if (borderStyle == BorderStyle.FixedSingle)
            {
                g.DrawRectangle(SystemPens.ControlDark, 0, 0, ClientSize.Width - 1, ClientSize.Height - 1);
            }
            base.OnPaint(e);
        }

        private int VisibleAxes(LeftRightAlignment alignment)
        {
            int count = 0;
            for (int i = 0; i < axesY.Count; i++)
            {
                if (axesY[i].Visible && axesY[i].Alignment == alignment) { count++; }
            }
            return count;
        }

        private void DrawGrid(Graphics g, Rectangle plot)
        {
            using (Pen pen = new Pen(grid.Color))
            {
                for (int k = 0; k <= DivisionsX; k++)
                {
                    float x = plot.Left + k * (plot.Width - 1) / (float)DivisionsX;
                    g.DrawLine(pen, x, plot.Top, x, plot.Bottom - 1);
                }
                for (int k = 0; k <= DivisionsY; k++)
                {
                    float y = plot.Top + k * (plot.Height - 1) / (float)DivisionsY;
                    g.DrawLine(pen, plot.Left, y, plot.Right - 1, y);
                }
            }
        }

        /// <summary>
        /// Draws the samples inside RangeX (and one beyond each end); the samples falling in one
        /// pixel column become its first, smallest, largest and last point.
        /// </summary>
        private void DrawChannel(Graphics g, Rectangle plot, SignalChannel channel)
        {
            Signal signal = channel.Signal;
            RangeD rangeYc = RangeOf(channel);
            if (signal == null || signal.Length == 0 || !IsDrawable(rangeX) || !IsDrawable(rangeYc)) { return; }
            if (signal.ScaleX == 0 || double.IsNaN(signal.ScaleX) || double.IsInfinity(signal.ScaleX)) { return; }

            double a = (rangeX.Low - signal.StartX) / signal.ScaleX;
            double b = (rangeX.High - signal.StartX) / signal.ScaleX;
            double first = Math.Max(0, Math.Floor(Math.Min(a, b)) - 1);
            double last = Math.Min(signal.Length - 1, Math.Ceiling(Math.Max(a, b)) + 1);
            if (first > last) { return; }

            double scaleX = (plot.Width - 1) / rangeX.Length;
            double scaleY = (plot.Height - 1) / rangeYc.Length;
            List<PointF> points = new List<PointF>();
            int column = int.MinValue;
            int count = 0;
            float lastX = 0, lastY = 0, min = 0, max = 0;
            MethodInvoker closeColumn = delegate ()
            {
                if (count < 2) { return; }
                points.Add(new PointF(column, min));
                points.Add(new PointF(column, max));
                points.Add(new PointF(lastX, lastY));
            };
            for (int i = (int)first; i <= (int)last; i++)
            {
                double value = signal[i];
                if (double.IsNaN(value)) { continue; }
                float x = Clamp(plot.Left + (signal.GetX(i) - rangeX.Low) * scaleX);
                float y = Clamp(plot.Bottom - 1 - (value - rangeYc.Low) * scaleY);
                if ((int)Math.Floor(x) != column)
                {
                    closeColumn();
                    column = (int)Math.Floor(x);
                    count = 0;
                    min = y;
                    max = y;
                    points.Add(new PointF(x, y));
                }
                count++;
                lastX = x;
                lastY = y;
                min = Math.Min(min, y);
                max = Math.Max(max, y);
            }
            closeColumn();
            if (points.Count >= 2) { g.DrawLines(channel.Pen ?? Pens.Black, points.ToArray()); }
        }

        /// <summary>Keeps far-off points within what GDI+ draws reliably; the clip hides them anyway.</summary>
        private static float Clamp(double value) { return (float)Math.Max(-1e5, Math.Min(1e5, value)); }

        private void DrawXAxis(Graphics g, Rectangle plot)
        {
            if (!IsDrawable(rangeX)) { return; }
            Unit unit = StaticUnits.Time;
            for (int i = 0; i < channels.Count; i++)
            {
                if (channels[i].Signal != null) { unit = channels[i].Signal.UnitX; break; }
            }
            using (SolidBrush brush = new SolidBrush(xAxisColor))
            {
                for (int k = 0; k <= DivisionsX; k += 2)
                {
                    string text = unit.ToString(rangeX.Low + k * rangeX.Length / DivisionsX);
                    float width = g.MeasureString(text, Font).Width;
                    float x = plot.Left + k * (plot.Width - 1) / (float)DivisionsX - width / 2;
                    x = Math.Max(plot.Left, Math.Min(plot.Right - width, x));
                    g.DrawString(text, Font, brush, x, plot.Bottom + 2);
                }
            }
        }

        private void DrawYAxes(Graphics g, Rectangle plot, int axisWidth)
        {
            int lefts = 0;
            int rights = 0;
            for (int a = 0; a < axesY.Count; a++)
            {
                AxisY axis = axesY[a];
                if (!axis.Visible) { continue; }
                bool left = axis.Alignment == LeftRightAlignment.Left;
                int slot = left ? lefts++ : rights++;
                SignalChannel channel = null;
                for (int i = 0; i < channels.Count && channel == null; i++)
                {
                    if (channels[i].AxisYIndex == a) { channel = channels[i]; }
                }
                RangeD range = channel == null ? null : RangeOf(channel);
                if (!IsDrawable(range)) { continue; }
                Unit unit = channel.Signal != null ? channel.Signal.UnitY : StaticUnits.Voltage;
                float edge = left ? plot.Left - slot * axisWidth - 2 : plot.Right + slot * axisWidth + 2;
                using (SolidBrush brush = new SolidBrush(axis.Color))
                {
                    for (int k = 0; k <= DivisionsY; k += 2)
                    {
                        string text = unit.ToString(range.Low + k * range.Length / DivisionsY);
                        SizeF size = g.MeasureString(text, Font);
                        float y = plot.Bottom - 1 - k * (plot.Height - 1) / (float)DivisionsY - size.Height / 2;
                        y = Math.Max(plot.Top, Math.Min(plot.Bottom - size.Height, y));
                        g.DrawString(text, Font, brush, left ? edge - size.Width : edge, y);
                    }
                }
            }
        }
    }
}
