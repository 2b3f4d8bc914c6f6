// Stand-in for Nevron.Chart: NChartControl holds charts whose bar series keep their values; it
// paints a frame and plain bars (one group per X position, one bar per series).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using Nevron.GraphicsCore;

namespace Nevron.Chart
{
    using Graphics = System.Drawing.Graphics;

    #region Enums

    public enum StandardAxis { PrimaryY, PrimaryX, Depth }
    public enum MajorTickMode { AutoMaxCount }
    public enum MultiBarMode { Series, Clustered }
    public enum SeriesType { Bar }
    public enum ShadowType { None, GaussianBlur }
    public enum VertAlign { Top }
    public enum SeriesLegendMode { }
    public enum PredefinedStyleSheet { }

    #endregion

    #region Styles

    public class NBackplaneStyle
    {
        public NSizeL Inflate { get; set; }
        public NFillStyle FillStyle { get; set; }
        public NStandardFrameStyle StandardFrameStyle { get; set; }
    }

    public class NTextStyle
    {
        public NFontStyle FontStyle { get; set; }
        public NFillStyle FillStyle { get; set; }
        public NBackplaneStyle BackplaneStyle { get; } = new NBackplaneStyle();
    }

    public class NLabelStyle
    {
        public NTextStyle TextStyle { get; } = new NTextStyle();
    }

    public class NDataLabelStyle : NLabelStyle
    {
        public bool Visible { get; set; } = true;
        public string Format { get; set; }
        public VertAlign VertAlign { get; set; }
    }

    public class NShadowStyle
    {
        public ShadowType Type { get; set; }
        public NPointL Offset { get; set; }
        public Color Color { get; set; }
        public NLength FadeLength { get; set; }
    }

    public class NVisibleStyle
    {
        public bool Visible { get; set; } = true;
    }

    public class NBackgroundStyle
    {
        public NStandardFrameStyle FrameStyle { get; set; } = new NStandardFrameStyle();
    }

    /// <summary>
    /// Predefined look; applying it records it on the document.
    /// </summary>
    public class NStyleSheet
    {
        public PredefinedStyleSheet Predefined { get; private set; }

        public static NStyleSheet CreatePredefinedStyleSheet(PredefinedStyleSheet predefinedStyleSheet)
        {
            return new NStyleSheet { Predefined = predefinedStyleSheet };
        }

        /// <summary>
        /// This stub only records the sheet on the document, and OnPaint never reads it; in Nevron,
        /// applying a predefined style sheet changes the fill and stroke styles of the charts and
        /// series it is applied to.
        /// </summary>
        public void Apply(NDocument document)
        {
            document.StyleSheet = this;
        }
    }

    #endregion

    #region Axes and series

    public class NStandardScaleConfigurator
    {
        public MajorTickMode MajorTickMode { get; set; }
        public int MaxTickCount { get; set; }
        public NLabelStyle LabelStyle { get; } = new NLabelStyle();
    }

    /// <summary>
    /// Category scale; Labels, when given, name the X positions in order.
    /// </summary>
    public class NOrdinalScaleConfigurator : NStandardScaleConfigurator
    {
        public bool AutoLabels { get; set; } = true;
        public NVisibleStyle OuterMajorTickStyle { get; } = new NVisibleStyle();
        public NVisibleStyle InnerMajorTickStyle { get; } = new NVisibleStyle();
        public NValueList Labels { get; } = new NValueList();
        public NValueList CustomLabels { get; } = new NValueList();
    }

    public class NAxis
    {
        public bool Visible { get; set; } = true;
        public NStandardScaleConfigurator ScaleConfigurator { get; set; }
        public NVisibleStyle ScrollBar { get; } = new NVisibleStyle { Visible = false };
    }

    /// <summary>
    /// List of values; AddRange takes any sequence.
    /// </summary>
    public class NValueList : List<object>
    {
        public void AddRange(IEnumerable values)
        {
            base.AddRange(values.Cast<object>());
        }
    }

    public class NSeriesLegend
    {
        public SeriesLegendMode Mode { get; set; }
    }

    public class NSeriesBase
    {
        public string Name { get; set; }
        public NValueList Values { get; } = new NValueList();
        public NSeriesLegend Legend { get; } = new NSeriesLegend();
    }

    public class NBarSeries : NSeriesBase
    {
        public NValueList XValues { get; } = new NValueList();
        public NDataLabelStyle DataLabelStyle { get; } = new NDataLabelStyle();
        public NShadowStyle ShadowStyle { get; } = new NShadowStyle();
        public bool HasBottomEdge { get; set; } = true;
        public MultiBarMode MultiBarMode { get; set; }
    }

    public class NSeriesCollection : List<NSeriesBase>
    {
        /// <summary>
        /// The seriesType argument is ignored and a bar series is always created, whereas Nevron
        /// builds a series of the requested type (line, pie and so on).
        /// </summary>
        public NSeriesBase Add(SeriesType seriesType)
        {
            NSeriesBase series = new NBarSeries();
            Add(series);
            return series;
        }
    }

    public class NProjection
    {
        public PredefinedProjection Predefined { get; private set; }

        public void SetPredefinedProjection(PredefinedProjection projection)
        {
            Predefined = projection;
        }
    }

    public class NLightModel
    {
        public PredefinedLightModel Predefined { get; private set; }

        public void SetPredefinedLightModel(PredefinedLightModel lightModel)
        {
            Predefined = lightModel;
        }
    }

    public class NChart
    {
        private readonly Dictionary<StandardAxis, NAxis> axes = new Dictionary<StandardAxis, NAxis>
        {
            { StandardAxis.PrimaryY, new NAxis { ScaleConfigurator = new NStandardScaleConfigurator() } },
            { StandardAxis.PrimaryX, new NAxis { ScaleConfigurator = new NOrdinalScaleConfigurator() } },
            { StandardAxis.Depth, new NAxis { ScaleConfigurator = new NOrdinalScaleConfigurator() } }
        };

        public bool Enable3D { get; set; }
        public NProjection Projection { get; } = new NProjection();
        public NLightModel LightModel { get; } = new NLightModel();
        public NSeriesCollection Series { get; } = new NSeriesCollection();

        public NAxis Axis(StandardAxis axis)
        {
            return axes[axis];
        }
    }

    public class NLabel
    {
        public string Text { get; set; }
    }

    public class NLegend
    {
        public bool Visible { get; set; } = true;
    }

    public class NDocument
    {
        public NStyleSheet StyleSheet { get; set; }
    }

    #endregion

    /// <summary>
    /// Control showing its charts: a frame, then each chart's bar series as plain bars with the
    /// category labels below and the series names as a legend.
    /// </summary>
    public class NChartControl : Control
    {
        private static readonly Color[] BarColours = { Color.SteelBlue, Color.IndianRed, Color.SeaGreen, Color.Goldenrod, Color.MediumPurple, Color.Gray };

        public NChartControl()
        {
            SetStyle(ControlStyles.OptimizedDoubleBuffer | ControlStyles.ResizeRedraw, true);
            BackColor = Color.White;
        }

        public List<NChart> Charts { get; } = new List<NChart> { new NChart() };
        public List<NLegend> Legends { get; } = new List<NLegend> { new NLegend() };
        public NDocument Document { get; } = new NDocument();
        public NBackgroundStyle BackgroundStyle { get; } = new NBackgroundStyle();

        /// <summary>
        /// Unlike Nevron's control, this paint ignores Enable3D, the projection, the light model,
        /// data labels, shadows, the style sheet and the axis and legend settings. It draws flat 2D
        /// bars scaled so the largest value fills the plot height, with series names along the top.
        /// </summary>
        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            Graphics g = e.Graphics;
            g.DrawRectangle(SystemPens.ControlDark, 0, 0, Width - 1, Height - 1);
            Rectangle plot = Rectangle.FromLTRB(40, 24, Width - 12, Height - 24);
            List<NBarSeries> series = Charts.SelectMany(chart => chart.Series).OfType<NBarSeries>().Where(s => s.Values.Count > 0).ToList();
            if (series.Count == 0 || plot.Width <= 0 || plot.Height <= 0)
                return;
            double maximum = Math.Max(series.SelectMany(s => s.Values).Max(value => Convert.ToDouble(value)), 1e-9);
            int slots = series.Max(s => s.Values.Count);
            float slotWidth = plot.Width / (float)slots;
            float barWidth = slotWidth * 0.8f / series.Count;
            g.DrawLine(SystemPens.ControlDark, plot.Left, plot.Bottom, plot.Right, plot.Bottom);
            g.DrawString(maximum.ToString("G4"), Font, Brushes.Black, 2, plot.Top);
            for (int i = 0; i < series.Count; i++)
            {
                using (Brush brush = new SolidBrush(BarColours[i % BarColours.Length]))
                {
                    for (int j = 0; j < series[i].Values.Count; j++)
                    {
                        float height = (float)(Convert.ToDouble(series[i].Values[j]) / maximum * plot.Height);
                        g.FillRectangle(brush, plot.Left + j * slotWidth + slotWidth * 0.1f + i * barWidth, plot.Bottom - height, barWidth, height);
                    }
                    g.DrawString(series[i].Name, Font, brush, plot.Left + i * 100, 4);
                }
            }
            NOrdinalScaleConfigurator categories = Charts[0].Axis(StandardAxis.PrimaryX).ScaleConfigurator as NOrdinalScaleConfigurator;
            IList<object> labels = categories != null && categories.Labels.Count > 0 ? (IList<object>)categories.Labels : series[0].XValues;
            for (int j = 0; j < Math.Min(slots, labels.Count); j++)
                g.DrawString(Convert.ToString(labels[j]), Font, Brushes.Black, plot.Left + j * slotWidth, plot.Bottom + 4);
        }
    }
}
