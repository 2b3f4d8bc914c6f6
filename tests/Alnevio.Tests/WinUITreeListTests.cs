/*
 * Tests AlnevioTreeList filtering and sorting of AtomicObjects, and a navigator that applies a
 * saved filter. PartList builds a four-column list from the static renditions and validators;
 * SearchBox takes a column header's Tag as its text filter, and setting its Text filters the rows.
 * ShownParts reads the first attribute of each visible node in node order, so it reflects both
 * filters and sorting. The saved filter and view tests go through FilterConfigurator and
 * ViewConfigurator, whose storage the static constructor points at a temporary user data folder.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Alnevio.Platform.Core;
using Alnevio.Platform.WinUI;
using Nevron.UI.WinForm.Controls;
using Xunit;
using E_UIType = Alnevio.Platform.Core.AlnevioUIElements.E_UIType;

// The filter and view configurators are process-wide, and WinForms controls are made here: the
// test classes run one after another.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Alnevio.Tests
{
    /// <summary>
    /// WinUI tree list of AtomicObjects: header search operators, column filters, the natural-order
    /// comparer, and a saved filter chosen in an AlnevioNavigator.
    /// </summary>
    [Collection("Cloud")]
    public class WinUITreeListTests
    {
        /// <summary>
        /// The integer before each UI type gives the column order 0 to 3, which is also the
        /// attributeData index: Part, Stock, Added, Maker.
        /// </summary>
        private static readonly List<DataSourceRendition> renditions = new List<DataSourceRendition>
        {
            new DataSourceRendition("Part", "Part", string.Empty, false, 120, 0, E_UIType.AlnevioUITextBox),
            new DataSourceRendition("Stock", "Stock", string.Empty, false, 80, 1, E_UIType.AlnevioUITextBox),
            new DataSourceRendition("Added", "Added", string.Empty, false, 120, 2, E_UIType.AlnevioUIDateTimePicker),
            new DataSourceRendition("Maker", "Maker", string.Empty, false, 100, 3, E_UIType.AlnevioUITextBox)
        };

        /// <summary>
        /// Stock is typed string, yet the header cases expect numeric comparison: as text "12"
        /// would pass "&gt;100", but the test expects it hidden.
        /// </summary>
        private static readonly List<DataSourceValidator> validators = new List<DataSourceValidator>
        {
            new DataSourceValidator("Part", typeof(string), null, null, null, false, false, false, false),
            new DataSourceValidator("Stock", typeof(string), null, null, null, false, false, false, false),
            new DataSourceValidator("Added", typeof(DateTime), null, null, null, false, false, false, false),
            new DataSourceValidator("Maker", typeof(string), null, null, null, false, false, false, false)
        };

        static WinUITreeListTests()
        {
            // Runs once before any test in the class, so saved filters and views are written under
            // a temporary folder.
            TestHost.UseTemporaryUserDataFolder();
        }

        /// <summary>
        /// Dates must be exactly yyyy-MM-dd; the maker defaults to "Texas", so only the navigator
        /// test sets another maker.
        /// </summary>
        private static AtomicObject Part(string part, string stock, string added, string maker = "Texas")
        {
            AtomicObject atomicObject = new AtomicObject(validators, renditions);
            atomicObject.attributeData[0].current = part;
            atomicObject.attributeData[1].current = stock;
            atomicObject.attributeData[2].current = DateTime.ParseExact(added, "yyyy-MM-dd", null);
            atomicObject.attributeData[3].current = maker;
            return atomicObject;
        }

        private static AlnevioTreeList PartList()
        {
            AlnevioTreeList treeList = new AlnevioTreeList();
            treeList.CreateListColumns(typeof(AtomicObject), renditions, false, typeof(WinUITreeListTests));
            treeList.ConfigureColumnHeaders(typeof(AtomicObject));
            // Rows keep insertion order, R10, C2, R2, L1, and the unsorted expectations below list
            // parts in that order.
            treeList.AddAtomicObjects(new List<AtomicObject>
            {
                Part("R10 resistor", "12", "2020-05-01"),
                Part("C2 capacitor", "150", "2021-01-15"),
                Part("R2 resistor", "7", "2020-05-01"),
                Part("L1 inductor", "1000", "2022-03-10")
            }, renditions);
            return treeList;
        }

        private static AlnevioTreeListTextFilter SearchBox(AlnevioTreeList treeList, int columnIndex)
        {
            // The cast throws if the header's Tag is not an AlnevioTreeListTextFilter.
            return (AlnevioTreeListTextFilter)treeList.Columns[columnIndex].Header.Tag;
        }

        private static string[] ShownParts(AlnevioTreeList treeList)
        {
            // Only top-level nodes whose Visible is true are read, in their current order.
            return treeList.Nodes.Cast<AlnevioNTreeListNode>().Where(x => x.Visible).Select(x => (string)x.associatedAtomicObject.QuarkElement(0)).ToArray();
        }

        /// <summary>
        /// Each case gives a column, a search term and the expected parts joined by '|'. "r*"
        /// matches both R parts, so the match ignores case; "12&lt;&gt;1000" leaves only 150;
        /// "2021-01-01,2022-12-31" keeps the 2021 and 2022 dates.
        /// </summary>
        [Theory]
        [InlineData(0, "=R2 resistor", "R2 resistor")]
        [InlineData(0, "!resistor", "C2 capacitor|L1 inductor")]
        [InlineData(0, "*capacitor", "C2 capacitor")]
        [InlineData(0, "r*", "R10 resistor|R2 resistor")]
        [InlineData(1, ">100", "C2 capacitor|L1 inductor")]
        [InlineData(1, "<10", "R2 resistor")]
        [InlineData(1, "12<>1000", "C2 capacitor")]           // both bounds excluded
        [InlineData(2, "2020-05-01", "R10 resistor|R2 resistor")]
        [InlineData(2, "2021-01-01,2022-12-31", "C2 capacitor|L1 inductor")]
        public void HeaderSearchOperatorsFilterRows(int columnIndex, string searchTerm, string shownParts)
        {
            AlnevioTreeList treeList = PartList();
            int totalRows = -1, shownRows = -1;
            // The event reports total and shown row counts; starting at -1 shows whether it fired.
            treeList.columnFiltersUpdatedEvent += (total, shown) => { totalRows = total; shownRows = shown; };

            SearchBox(treeList, columnIndex).Text = searchTerm;

            Assert.Equal(shownParts.Split('|'), ShownParts(treeList));
            // The total stays 4 whatever the filter hides.
            Assert.Equal(4, totalRows);
            Assert.Equal(shownParts.Split('|').Length, shownRows);
        }

        [Fact]
        public void ColumnFiltersHideAndShowRows()
        {
            AlnevioTreeList treeList = PartList();

            // Filters of two columns both apply; a later search replaces a column's earlier one.
            SearchBox(treeList, 0).Text = "C*";
            SearchBox(treeList, 0).Text = "R*";
            // "R*" leaves R10 (12) and R2 (7); ">10" then hides R2, leaving R10.
            SearchBox(treeList, 1).Text = ">10";
            Assert.Equal(new[] { "R10 resistor" }, ShownParts(treeList));
            Assert.True(treeList.filterActive);

            // Emptying one box shows what only that column hid.
            SearchBox(treeList, 0).Text = string.Empty;
            // Only ">10" remains: R10 (12), C2 (150) and L1 (1000) pass, while R2 (7) stays
            // hidden.
            Assert.Equal(new[] { "R10 resistor", "C2 capacitor", "L1 inductor" }, ShownParts(treeList));

            // Rows added later are filtered once the filters are applied again.
            treeList.AddAtomicObjects(new List<AtomicObject> { Part("D1 diode", "3", "2023-01-01") }, renditions);
            // D1's stock of 3 fails ">10", so it stays hidden after the filters are applied again.
            treeList.ReapplyAllFilters();
            Assert.Equal(new[] { "R10 resistor", "C2 capacitor", "L1 inductor" }, ShownParts(treeList));

            // Clearing drops every filter: all five rows show and the search boxes are emptied.
            treeList.ClearColumnFilters();
            Assert.Equal(5, ShownParts(treeList).Length);
            Assert.False(treeList.filterActive);
            Assert.Equal(string.Empty, SearchBox(treeList, 1).Text);
        }

        [Fact]
        public void NaturalOrderComparerSortsByLengthThenNumbers()
        {
            AlnevioTreeList treeList = PartList();
            AlnevioNTreeListColumn partColumn = (AlnevioNTreeListColumn)treeList.Columns[0];
            treeList.AddAtomicObjects(new List<AtomicObject> { Part("R100 resistor", "1", "2020-01-01") }, renditions);
            // The comparer is set after R100 is added; sorting then orders by text length, then by
            // number. L1 and R2 are both 11 characters and 1 < 2; C2 and R10 are both 12
            // characters and 2 < 10; R100 is 13.
            partColumn.Comparer = new AlnevioTreeListComparerCustomSubItem(treeList, partColumn);

            treeList.SortColumn(partColumn, TreeListSortMode.Ascending);
            Assert.Equal(new[] { "L1 inductor", "R2 resistor", "C2 capacitor", "R10 resistor", "R100 resistor" }, ShownParts(treeList));

            treeList.SortColumn(partColumn, TreeListSortMode.Descending);
            // Descending gives the exact reverse of the ascending order.
            Assert.Equal(new[] { "R100 resistor", "R10 resistor", "C2 capacitor", "R2 resistor", "L1 inductor" }, ShownParts(treeList));
        }

        /// <summary>
        /// Shows the parts that pass the navigator's selected filter configuration.
        /// </summary>
        private class PartNavigator : AlnevioNavigator
        {
            /// <summary>
            /// This combo box is handed to InitialiseNavigator; selecting an item by filter name
            /// switches the navigator's filter.
            /// </summary>
            internal readonly AlnevioComboBox filterComboBox = new AlnevioComboBox();
            private readonly List<AtomicObject> parts;

            internal PartNavigator(List<AtomicObject> initParts)
            {
                parts = initParts;
                // The tree list is created before InitialiseNavigator and Populate, which both use
                // baseTreeList.
                baseTreeList = new AlnevioTreeList();
                baseTreeList.CreateListColumns(typeof(AtomicObject), renditions, false, GetType());
                baseTreeList.ConfigureColumnHeaders(typeof(AtomicObject));
                Controls.Add(filterComboBox);
                // Populate is passed as a callback, and the test shows that choosing a filter in
                // the combo refreshes the tree with it.
                InitialiseNavigator(filterComboBox, null, null, null, Populate, null);
                // Fills the tree for the filter in place after initialisation, the default "All
                // parts" in the test.
                Populate();
            }

            private void Populate()
            {
                baseTreeList.ClearAllNodes();
                // With no filter chosen every part is shown; otherwise only parts passing
                // PassesFilter are shown.
                baseTreeList.AddAtomicObjects(parts.Where(x => filterConfigurationObject == null || x.PassesFilter(filterConfigurationObject)).ToList(), renditions);
            }
        }

        private static FilterConfigurationObject SavedFilter(string name, bool isDefault, string maker)
        {
            FilterConfigurationObject filter = FilterConfigurator.CreateNewFilter();
            filter.FilterName = name;
            // FilterControl holds PartNavigator's type name, and the navigator test expects both
            // saved filters to be offered to that navigator.
            filter.FilterControl = typeof(PartNavigator).ToString();
            filter.IsDefaultFilter = isDefault;
            if (maker != null)
            {
                FilterConditionObject condition = new FilterConditionObject();
                condition.UpdateFilterCondition("Equals");
                condition.FilterValues = new List<string> { maker };
                // An "Equals" condition on Maker: "Analog" passes and "Texas" does not.
                FilterAttributeConfigurationObject makerAttribute = new FilterAttributeConfigurationObject("Maker", "Maker", "Part");
                makerAttribute.AddFilterCondition(condition);
                filter.childObjects.AddRange(new List<AtomicObject> { makerAttribute }, filter);
            }
            return filter;
        }

        [Fact]
        public void SavedFilterChosenInNavigatorFiltersItsTreeList()
        {
            // "All parts" has no condition and is the default, so the navigator starts with it and
            // shows both parts.
            SavedFilter("All parts", true, null);
            SavedFilter("Analog parts", false, "Analog");

            PartNavigator navigator = new PartNavigator(new List<AtomicObject>
            {
                Part("R10 resistor", "12", "2020-05-01", "Texas"),
                Part("U1 amplifier", "5", "2021-02-02", "Analog")
            });
            Assert.Equal("All parts", navigator.filterConfigurationObject.FilterName);
            Assert.Equal(2, navigator.baseTreeList.Nodes.Count);

            navigator.filterComboBox.SelectedItem = "Analog parts";
            Assert.Equal(new[] { "U1 amplifier" }, ShownParts(navigator.baseTreeList));
        }

        /// <summary>
        /// The view manager of a control with ten views warns of the limit and still lists them, so one can be deleted.
        /// </summary>
        [Fact]
        public void ViewManagerWithTenViewsListsThemAndWarns()
        {
            // Ten views for PartNavigator, the count the warning names as the maximum.
            List<ViewConfigurationObject> views = Enumerable.Range(0, 10).Select(x => ViewConfigurator.CreateNewView()).ToList();
            views.ForEach(x => x.ViewControl = typeof(PartNavigator).ToString());
            List<string> messages = new List<string>();
            // The handler records each message text instead of showing a dialog and answers OK.
            AlnevioMessageBox.alnevioMessageBoxHandler = (text, caption, buttons, icon) => { messages.Add(text); return DialogResult.OK; };
            AlnevioMessageBox.EnableDialogs();
            try
            {
                ViewManager viewManager = new ViewManager(typeof(PartNavigator));
                // Reads the private viewConfigurationTreeList field by name, so renaming that
                // field breaks this test.
                AlnevioTreeList tree = (AlnevioTreeList)typeof(ViewManager).GetField("viewConfigurationTreeList", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(viewManager);

                Assert.Equal(10, tree.Nodes.Count);
                // Exactly one message is expected, the limit warning.
                Assert.Equal(new[] { "The maximum number of permitted views is 10." }, messages);
            }
            finally
            {
                // Restores the shared message box handler and deletes the ten views, so later
                // tests do not start with them.
                AlnevioMessageBox.alnevioMessageBoxHandler = null;
                AlnevioMessageBox.DisableDialogs();
                views.ForEach(ViewConfigurator.DeleteView);
            }
        }
    }
}
