/*
 * Draws a 3D bar chart with one bar series per named entry in dataSeriesCollection, using each
 * entry's integer keys as category labels and its decimal values as bar heights. The constructor
 * sets the axis, projection and scale styling once. PopulateChart rebuilds all series from the
 * collection, while ConfigureAsEmpty clears them and brings back the instruction text that OnPaint
 * draws over the chart. AddNormalisationControl supplies a map from series name to the unit that
 * series is stated in, plus an optional conversion delegate. PopulateChart then converts each
 * mapped series into the unit chosen in normalisationComboBox, and CurrencyChanged repopulates
 * when that choice changes.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Text;
using System.Linq;
using System.Windows.Forms;
using Nevron;
using Nevron.Chart;
using Nevron.GraphicsCore;
using Point = System.Drawing.Point;

namespace Alnevio.Platform.WinUI
{
    public class AlnevioBarChart : AlnevioBaseChartControl
    {
        /// <summary>
        /// Taken from the base control's first chart in the constructor; every series is added to
        /// and cleared from this chart.
        /// </summary>
        private readonly NChart barChart;
        private readonly List<NBarSeries> barSeries = new List<NBarSeries>();

        /// <summary>
        /// Optional conversion delegate; while it is null, PopulateChart plots raw values even if
        /// seriesNormalisers is set.
        /// </summary>
        private NormalisationMethod seriesNormaliser;
        /// <summary>
        /// Maps a series name to its category key to value pairs; the sorted keys keep X values and
        /// labels in ascending order. It is assigned from outside and must be set before
        /// PopulateChart, which enumerates it directly.
        /// </summary>
        internal Dictionary<string, SortedDictionary<int, decimal>> dataSeriesCollection;
        internal AlnevioComboBox normalisationComboBox = new AlnevioComboBox();
        /// <summary>
        /// Maps a series name to the unit its values are stated in; the combo box lists the
        /// distinct values, and only series named here are converted.
        /// </summary>
        private Dictionary<string, string> seriesNormalisers;
        private readonly NStyleSheet styleSheet = NStyleSheet.CreatePredefinedStyleSheet((PredefinedStyleSheet)7);
        private NLabel title;

        /// <summary>
        /// True until the first PopulateChart and again after ConfigureAsEmpty; OnPaint draws
        /// populateInstruction over the chart while it is set.
        /// </summary>
        private bool showPopulateInstruction = true;
        private string populateInstruction = string.Empty;
        /// <summary>
        /// Remembered from the last PopulateChart so that a repopulate triggered by CurrencyChanged
        /// keeps the same warning behaviour.
        /// </summary>
        private bool suppressWarnings = false;
        /// <summary>
        /// Set while AddNormalisationControl replaces the combo box items, so CurrencyChanged
        /// ignores calls made during that update instead of repopulating with a partly set map.
        /// </summary>
        private bool updatingNormalisationControl = false;

        public AlnevioBarChart(string initPopulateInstruction)
        {
            populateInstruction = initPopulateInstruction;
            barChart = Charts[0];

            barChart.Projection.SetPredefinedProjection((Nevron.GraphicsCore.PredefinedProjection)16);
            barChart.LightModel.SetPredefinedLightModel((Nevron.GraphicsCore.PredefinedLightModel)11);

            barChart.Axis(StandardAxis.Depth).Visible = false;
            barChart.Enable3D = true;

            NStandardFrameStyle backgroundStyle = new NStandardFrameStyle { InnerBorderWidth = new NLength(0) };
            BackgroundStyle.FrameStyle = backgroundStyle;

            NStandardScaleConfigurator valueScaleConfigurator =
                (NStandardScaleConfigurator)barChart.Axis(StandardAxis.PrimaryY).ScaleConfigurator;
            valueScaleConfigurator.MajorTickMode = MajorTickMode.AutoMaxCount;
            valueScaleConfigurator.MaxTickCount = 20;
            valueScaleConfigurator.LabelStyle.TextStyle.FontStyle = new NFontStyle("Tahoma", 8, FontStyle.Regular);

            NAxis categoryAxis = barChart.Axis(StandardAxis.PrimaryX);
            categoryAxis.ScrollBar.Visible = true;

            // AutoLabels is turned off because PopulateChart supplies the category labels
            // explicitly from the series keys.
            NOrdinalScaleConfigurator categoryScaleConfigurator = categoryAxis.ScaleConfigurator as NOrdinalScaleConfigurator;
            categoryScaleConfigurator.AutoLabels = false;
            categoryScaleConfigurator.OuterMajorTickStyle.Visible = false;
            categoryScaleConfigurator.InnerMajorTickStyle.Visible = false;

            ApplyLayoutTemplate(0, barChart, title, Legends[0]);
        }

        public void PopulateChart(bool initSuppressWarnings)
        {
            suppressWarnings = initSuppressWarnings;
            showPopulateInstruction = false;

            // Clearing first means a second call, for instance after a unit change, replaces every
            // series instead of appending duplicates.
            barChart.Series.Clear();
            NOrdinalScaleConfigurator categoryScaleConfigurator = barChart.Axis(StandardAxis.PrimaryX).ScaleConfigurator as NOrdinalScaleConfigurator;
            categoryScaleConfigurator.LabelStyle.TextStyle.FontStyle = new NFontStyle("Tahoma", 8, FontStyle.Regular);

            foreach (KeyValuePair<string, SortedDictionary<int, decimal>> dataSeries in dataSeriesCollection)
            {
                NBarSeries newSeries = barChart.Series.Add(SeriesType.Bar) as NBarSeries;
                newSeries.Name = dataSeries.Key;
                newSeries.DataLabelStyle.Visible = false;
                newSeries.ShadowStyle.Type = ShadowType.GaussianBlur;
                newSeries.ShadowStyle.Offset = new NPointL(2, 2);
                newSeries.ShadowStyle.Color = Color.FromArgb(80, 0, 0, 0);
                newSeries.ShadowStyle.FadeLength = new NLength(5);
                newSeries.HasBottomEdge = false;
                newSeries.Legend.Mode = (SeriesLegendMode)0;

                // The new series is already in the collection, so Count is 1 for the first series,
                // which gets Series mode, and greater for each later one, which is clustered
                // beside it.
                if (barChart.Series.Count > 1)
                    newSeries.MultiBarMode = MultiBarMode.Clustered;
                else
                    newSeries.MultiBarMode = MultiBarMode.Series;

                NDataLabelStyle rightValue = newSeries.DataLabelStyle;
                rightValue.Format = "<value>";
                rightValue.TextStyle.FontStyle = new NFontStyle("Tahoma", 8, FontStyle.Regular);
                rightValue.TextStyle.FillStyle = new NColorFillStyle(Color.Black);
                rightValue.TextStyle.BackplaneStyle.Inflate = new NSizeL(3, 3);
                rightValue.TextStyle.BackplaneStyle.FillStyle = new NColorFillStyle(Color.Transparent);
                rightValue.VertAlign = VertAlign.Top;

                NStandardFrameStyle backgroundStyle = new NStandardFrameStyle { InnerBorderWidth = new NLength(0) };
                rightValue.TextStyle.BackplaneStyle.StandardFrameStyle = backgroundStyle;

                newSeries.XValues.AddRange(dataSeries.Value.Keys.ToList());

                List<decimal> outputValues = dataSeries.Value.Values.ToList();
                // Example: for series "A" with values [10, 12], seriesNormalisers["A"] = "X" and
                // "Y" selected in the combo box, the delegate is called with ([10, 12], "X", "Y")
                // and its result replaces the raw values. Series absent from the map are plotted
                // unconverted.
                if (seriesNormaliser != null && seriesNormalisers.ContainsKey(dataSeries.Key))
                {
                    string sourceNormaliser = seriesNormalisers[dataSeries.Key];
                    string targetNormaliser = normalisationComboBox.Text;

                    outputValues = seriesNormaliser(dataSeries.Value.Values.ToList(), sourceNormaliser, targetNormaliser);
                }

                // An empty result means either the series had no data or the delegate returned
                // nothing; such a series stays in the chart with no values, so it draws no bars.
                if (outputValues.Count > 0)
                {
                    newSeries.Values.AddRange(outputValues);

                    // Labels are replaced by each series that has values, so the axis ends up
                    // labelled with the keys of the last such series in dictionary order.
                    categoryScaleConfigurator.Labels.Clear();
                    categoryScaleConfigurator.CustomLabels.Clear();
                    categoryScaleConfigurator.Labels.AddRange(dataSeries.Value.Keys.ToList());
                }
                else if (suppressWarnings == false)
                {
                    // Raw values present but an empty output means the conversion produced
                    // nothing, which is reported apart from a series that had no data at all.
                    if (dataSeries.Value.Values.Count > 0)
                    {
                        AlnevioMessageBox.Show("Could not complete the currency conversion for the component:\n\n" + dataSeries.Key.ToString() + ".\n\nPrices for this component will not be displayed.",
                            "Currency Conversion Failed", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                    }
                    else
                    {
                        AlnevioMessageBox.Show("No pricing information available for component:\n\n" + dataSeries.Key.ToString() + ".\n\nPrices for this component will not be displayed.",
                            "No Pricing Information Found", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                    }
                }
            }

            // The style sheet is applied after all series exist so it reaches each of them;
            // Refresh then repaints without the overlay, since showPopulateInstruction is now
            // false.
            styleSheet.Apply(Document);
            Refresh();
        }

        public void ConfigureAsEmpty()
        {
            showPopulateInstruction = true;

            // Returns the chart to its initial state, with no series and no category labels, and
            // the instruction overlay shows again on the next paint.
            barChart.Series.Clear();
            NOrdinalScaleConfigurator categoryScaleConfigurator = barChart.Axis(StandardAxis.PrimaryX).ScaleConfigurator as NOrdinalScaleConfigurator;
            categoryScaleConfigurator.LabelStyle.TextStyle.FontStyle = new NFontStyle("Tahoma", 8, FontStyle.Regular);
            
            categoryScaleConfigurator.Labels.Clear();
            categoryScaleConfigurator.CustomLabels.Clear();

            styleSheet.Apply(Document);
            Refresh();
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);

            // Drawn after base.OnPaint so the text lies on top of the rendered chart.
            if (showPopulateInstruction == true)
            {
                DrawChartOverlayText(e, populateInstruction);
            }
        }

        public void CurrencyChanged(object sender, EventArgs e)
        {
            // Repopulates only once a normalisation map exists, outside AddNormalisationControl's
            // own update, and when the combo box text is one of the mapped units, so any other
            // text is ignored.
            if (seriesNormalisers != null && !updatingNormalisationControl && seriesNormalisers.Values.Contains(normalisationComboBox.Text))
            {
                PopulateChart(suppressWarnings);
            }
        }

        public void AddNormalisationControl(Dictionary<string, string> initSeriesNormalisers, NormalisationMethod initSeriesNormaliser = null)
        {
            updatingNormalisationControl = true;

            normalisationComboBox.Items.Clear();
            // Several series may share a unit, so duplicates are removed; with Sorted set,
            // selecting index 0 below picks the first unit in sorted order as the default target.
            normalisationComboBox.Items.AddRange(initSeriesNormalisers.Values.ToList().ToList().Distinct().ToArray());
            normalisationComboBox.Sorted = true;

            seriesNormaliser = initSeriesNormaliser;
            seriesNormalisers = initSeriesNormalisers;

            if (normalisationComboBox.Items.Count > 0)
            {
                normalisationComboBox.SelectedIndex = 0;
            }

            updatingNormalisationControl = false;
        }

        /// <summary>
        /// Converts a series' values from sourceNormaliser to targetNormaliser; an empty returned
        /// list tells PopulateChart the conversion failed and brings up a warning unless warnings
        /// are suppressed.
        /// </summary>
        public delegate List<decimal> NormalisationMethod(List<decimal> originalValues, string sourceNormaliser, String targetNormaliser);
    }
}
