/*
 * Holds an analysis summary in eight attribute slots: two pie charts, one bar chart, three decimal
 * values and two component counts. The constructor passes the static validator and rendition lists
 * to the AtomicObject base. Each property reads or writes attributeData at the position of its
 * index value. The enum and both lists are matched by position alone, so they must keep the same
 * order and length.
 */
using System.Collections.Generic;
using Alnevio.Platform.Core;
using Alnevio.ApiServer.SYMENIA.ClientDto;
using Alnevio.WebServer.SYMENIA.LanteTix;
using Alnevio.Platform.Resources;

namespace Alnevio.Platform.Analyser
{
	// The hard coded order of this block by "owners" is specified by the order in which these are placed in the list. Don't reorder unless you know you're doing.
	public class AnalysisSummaryObject : AtomicObject
		{
		/// <summary>
		/// Each value is a slot number in attributeData. For example, unit_cost is 3, which is also
		/// the fourth entry of both static lists, so a new member needs entries at the same
		/// position in both lists.
		/// </summary>
		public enum index { lifecycle_summary, supplier_source_summary, unit_cost_vs_quantity, unit_cost, total_cost, coverage, unique_components, total_components };

		/// <summary>
		/// Static fields initialise in textual order, so this field must stay above
		/// dataSourceRendition. If it were moved below, the chart renditions would be built while
		/// it is still null rather than empty.
		/// </summary>
		private static string chartPopulateInstruction = "";

		/// <summary>
		/// The base call can use the static lists because static initialisers finish before any
		/// instance constructor runs.
		/// </summary>
		public AnalysisSummaryObject() : base(dataSourceValidator, dataSourceRendition) { AssociatedImage16 = ImageLibrary.reportsQueries16; InitialiseDefaultValues(); }
		public PieChartDataObject LifecycleSummary
			{
			// A direct cast lets null pass through, which matters because the chart validators are
			// optional with no initial value. A slot holding any other type throws
			// InvalidCastException.
			get { return (PieChartDataObject)attributeData[(int)index.lifecycle_summary].current; }
			set { attributeData[(int)index.lifecycle_summary].current = value; }
			}
		public PieChartDataObject SupplierSourceSummary
			{
			get { return (PieChartDataObject)attributeData[(int)index.supplier_source_summary].current; }
			set { attributeData[(int)index.supplier_source_summary].current = value; }
			}
		public BarChartDataObject UnitCostVsQuantity
			{
			get { return (BarChartDataObject)attributeData[(int)index.unit_cost_vs_quantity].current; }
			set { attributeData[(int)index.unit_cost_vs_quantity].current = value; }
			}
		public decimal? UnitCost
			{
			// The setter stores the nullable as given, and the getter turns the stored object back
			// into decimal? through ConvertOrNull.
			get { return attributeData[(int)index.unit_cost].current.ConvertOrNull<decimal>(); }
			set { attributeData[(int)index.unit_cost].current = value; }
			}
		public decimal? TotalCost
			{
			get { return attributeData[(int)index.total_cost].current.ConvertOrNull<decimal>(); }
			set { attributeData[(int)index.total_cost].current = value; }
			}
		public decimal? Coverage
			{
			get { return attributeData[(int)index.coverage].current.ConvertOrNull<decimal>(); }
			set { attributeData[(int)index.coverage].current = value; }
			}
		public int? UniqueComponents
			{
			// The count validators below allow 0 through int.MaxValue and start at 0.
			get { return attributeData[(int)index.unique_components].current.ConvertOrNull<int>(); }
			set { attributeData[(int)index.unique_components].current = value; }
			}
        public int? TotalComponents
            {
            get { return attributeData[(int)index.total_components].current.ConvertOrNull<int>(); }
            set { attributeData[(int)index.total_components].current = value; }
            }

		public bool batchSizeControlEnabled = false; // When this object is being edited, should we be using the BatchSize to compute the other values, or just reporting the real current values?

		/// <summary>
		/// The third entry keys the bar chart as anso_SingleProductVsQuantity, while the enum calls
		/// it unit_cost_vs_quantity, so matching is by position, not name. The chart entries share
		/// chartPopulateInstruction, and the text boxes pass null for it.
		/// </summary>
		public static readonly List<DataSourceRendition> dataSourceRendition = new List<DataSourceRendition>() {
				new DataSourceRendition("anso_LifecycleSummary","Lifecycle Summary",string.Empty, false, 200, 3, AlnevioUIElements.E_UIType.AlnevioUIPieChart, chartPopulateInstruction, "Lifecycle Summary", null, null, false),
				new DataSourceRendition("anso_SupplierSourceSummary","Supplier Source Summary",string.Empty, false, 200, 2, AlnevioUIElements.E_UIType.AlnevioUIPieChart, chartPopulateInstruction, "Supplier Source Summary", null, null, false),
				new DataSourceRendition("anso_SingleProductVsQuantity","Unit Cost vs. Quantity",string.Empty, false, 200, 1, AlnevioUIElements.E_UIType.AlnevioUIBarChart, chartPopulateInstruction, "Cost Estimate", null, null, false),
                new DataSourceRendition("anso_UnitCost","Unit Cost",string.Empty, true, 100, -1, AlnevioUIElements.E_UIType.AlnevioUITextBox, null, null, null, null, false),
                new DataSourceRendition("anso_TotalCost","Total Cost",string.Empty, true, 100, -1, AlnevioUIElements.E_UIType.AlnevioUITextBox, null, null, null, null, false),
                new DataSourceRendition("anso_Coverage","Coverage",string.Empty, true, 100, -1, AlnevioUIElements.E_UIType.AlnevioUITextBox , null, null, null, null, false),
				new DataSourceRendition("anso_UniqueComponents","Unique Components",string.Empty, true, 100, -1, AlnevioUIElements.E_UIType.AlnevioUITextBox, null, null, null, null, false),
				new DataSourceRendition("anso_TotalComponents","Total Components",string.Empty, true, 100, -1, AlnevioUIElements.E_UIType.AlnevioUITextBox, null, null, null, null, false)
				};
		/// <summary>
		/// The chart slots are optional and have no range or initial value. The five numeric slots
		/// are required, bounded below by 0 and start at zero. Every entry is marked Constant, and
		/// none is transient, parent-handled or local-only.
		/// </summary>
		public static readonly List<DataSourceValidator> dataSourceValidator = new List<DataSourceValidator>() { //Name  DataType MinValue MaxValue InitVal Optional Constant IsHandledByParent IsTransient IsOnlyLocalAttribute
				new DataSourceValidator("anso_LifecycleSummary", typeof(PieChartDataObject),null,null,null, true, true, false, false, false),
				new DataSourceValidator("anso_SupplierSourceSummary", typeof(PieChartDataObject),null,null,null, true, true, false, false, false),
				new DataSourceValidator("anso_SingleProductVsQuantity", typeof(BarChartDataObject),null,null,null, true, true, false, false, false),
                new DataSourceValidator("anso_UnitCost", typeof(decimal),0,decimal.MaxValue, 0.0m, false, true, false, false, false),
                new DataSourceValidator("anso_TotalCost", typeof(decimal),0,decimal.MaxValue, 0.0m, false, true, false, false, false),
                new DataSourceValidator("anso_Coverage", typeof(decimal),0,decimal.MaxValue, 0.0m, false, true, false, false, false),
                new DataSourceValidator("anso_UniqueComponents", typeof(int),0,int.MaxValue,0, false, true, false, false, false),
				new DataSourceValidator("anso_TotalComponents", typeof(int),0,int.MaxValue,0, false, true, false, false, false)
				};
		}
}
