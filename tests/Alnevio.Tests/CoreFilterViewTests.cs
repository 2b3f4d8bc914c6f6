/*
 * Tests that a filter built from attribute conditions passes or fails AtomicObjects, and that
 * filters and views saved to the user data folder load back with their values and parent links.
 * The static renditions and validators describe manufacturer, stock and lifecycle in the column
 * order that Part fills by index. NewFilter builds the same three-attribute filter for both tests,
 * and gridControl ties filters and views to one control. The static constructor switches to a
 * temporary user data folder before any test runs, because FilterConfigurator and ViewConfigurator
 * keep their configurations in static state that is saved to and loaded from that folder.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Alnevio.Platform.Core;
using Xunit;

namespace Alnevio.Tests
{
    /// <summary>
    /// Core filters applied to AtomicObjects, and the filter and view settings files written and read back.
    /// </summary>
    [Collection("Cloud")]
    public class CoreFilterViewTests
    {
        /// <summary>
        /// The control the filters and views belong to.
        /// </summary>
        private class PartGrid
        {
        }

        /// <summary>
        /// The key is the nested type's full name, the same control that
        /// GetDefaultViewConfiguration(typeof(PartGrid)) looks up later.
        /// </summary>
        private static readonly string gridControl = typeof(PartGrid).ToString();

        /// <summary>
        /// Lifecycle's dictionary maps stored values 1 and 2 to the display texts "Active" and
        /// "Obsolete", which is what the "active" condition is compared against.
        /// </summary>
        private static readonly List<DataSourceRendition> renditions = new List<DataSourceRendition>
        {
            new DataSourceRendition("Manufacturer", "Manufacturer", string.Empty, false, 100, 0),
            new DataSourceRendition("Stock", "Stock", string.Empty, false, 100, 1),
            new DataSourceRendition("Lifecycle", "Lifecycle", string.Empty, false, 100, 2, null, new Dictionary<int, string> { { 1, "Active" }, { 2, "Obsolete" } })
        };

        /// <summary>
        /// Entries follow the rendition order; Lifecycle is typed as Enum, so its filter works on
        /// display text.
        /// </summary>
        private static readonly List<DataSourceValidator> validators = new List<DataSourceValidator>
        {
            new DataSourceValidator("Manufacturer", typeof(string), null, null, null, false, false, false, false),
            new DataSourceValidator("Stock", typeof(long), null, null, null, false, false, false, false),
            new DataSourceValidator("Lifecycle", typeof(Enum), null, null, null, false, false, false, false)
        };

        static CoreFilterViewTests()
        {
            TestHost.UseTemporaryUserDataFolder();
        }

        private static AtomicObject Part(string manufacturer, object stock, int lifecycle)
        {
            // attributeData follows the validator order: 0 is manufacturer, 1 is stock, 2 is
            // lifecycle.
            AtomicObject part = new AtomicObject(validators, renditions);
            part.attributeData[0].current = manufacturer;
            part.attributeData[1].current = stock;
            part.attributeData[2].current = lifecycle;
            return part;
        }

        private static FilterConditionObject Condition(string condition, params string[] values)
        {
            FilterConditionObject filterCondition = new FilterConditionObject();
            // The condition is chosen by its text, such as "Equals" or "Greater Than or Equals".
            filterCondition.UpdateFilterCondition(condition);
            filterCondition.FilterValues = values.ToList();
            return filterCondition;
        }

        /// <summary>
        /// Manufacturer is Analog or Texas, AND stock at least 100, AND lifecycle Active (enum display text).
        /// </summary>
        private static FilterConfigurationObject NewFilter(string name)
        {
            // The new filter is registered with the configurator, which is why the theory deletes
            // it and the save test can save it.
            FilterConfigurationObject filter = FilterConfigurator.CreateNewFilter();
            filter.FilterName = name;
            filter.FilterControl = gridControl;
            FilterAttributeConfigurationObject manufacturer = new FilterAttributeConfigurationObject("Manufacturer", "Manufacturer", "Part");
            manufacturer.AddFilterCondition(Condition("Equals", "Analog"));
            manufacturer.AddFilterCondition(Condition("Equals", "Texas"));
            FilterAttributeConfigurationObject stock = new FilterAttributeConfigurationObject("Stock", "Stock", "Supply");
            stock.AddFilterCondition(Condition("Greater Than or Equals", "100"));
            FilterAttributeConfigurationObject lifecycle = new FilterAttributeConfigurationObject("Lifecycle", "Lifecycle", "Part");
            lifecycle.AddFilterCondition(Condition("Equals", "active"));
            // The filter is given as parent for each child; the save test checks that this link is
            // restored after loading.
            filter.childObjects.AddRange(new List<AtomicObject> { manufacturer, stock, lifecycle }, filter);
            return filter;
        }

        [Theory]
        [InlineData("analog", 500L, 1, true)]   // conditions compare case-insensitively
        [InlineData("Texas", 100L, 1, true)]    // conditions on one attribute are ORed; bound included
        [InlineData("Maxim", 500L, 1, false)]   // no condition of the attribute matches
        [InlineData("Texas", 99L, 1, false)]    // attributes are ANDed
        [InlineData("Texas", 500L, 2, false)]   // enum fields compare by display text
        [InlineData("Texas", null, 1, true)]    // a field without value is not filtered
        public void FilterConfigurationPassesOrFailsAtomicObjects(string manufacturer, object stock, int lifecycle, bool passes)
        {
            FilterConfigurationObject filter = NewFilter("Applied");
            // Removing the filter from the configurator keeps it usable here but out of the list
            // that the save test saves and counts.
            FilterConfigurator.DeleteFilter(filter);

            // PassesFilter checks the part against every attribute of the filter; the comments on
            // each case give the rule it shows.
            Assert.Equal(passes, Part(manufacturer, stock, lifecycle).PassesFilter(filter));
        }

        [Fact]
        public void FilterAndViewSettingsAreSavedAndLoadedBack()
        {
            // The process keeps the first data folder it was given; a test that started the plug-in may have deleted it since.
            Directory.CreateDirectory(CoreGlobalLibrary.LocalUserDataFolder);
            // Filters: saved, dropped from memory, loaded back with their conditions.
            FilterConfigurationObject filter = NewFilter("Saved");
            // Writes every registered filter; deleting it afterwards leaves the file as its only
            // source.
            Assert.True(FilterConfigurator.SaveAllFilters());
            FilterConfigurator.DeleteFilter(filter);
            Assert.Empty(FilterConfigurator.GetFilterConfigurations(gridControl));

            FilterConfigurator.LoadAllFilters();
            // Single needs exactly one filter for the control, so any filter the theory left
            // registered would fail this.
            FilterConfigurationObject loadedFilter = FilterConfigurator.GetFilterConfigurations(gridControl).Single();
            Assert.Equal("Saved", loadedFilter.FilterName);
            Assert.True(Part("Texas", 500L, 1).PassesFilter(loadedFilter));
            // Lifecycle 2 ("Obsolete") fails the restored Active condition, which shows the
            // conditions came back and not just the name.
            Assert.False(Part("Texas", 500L, 2).PassesFilter(loadedFilter));
            Assert.Same(loadedFilter, loadedFilter.childObjects[0].parentAtomicObject);

            // Views: a default view and its clone, saved, changed in memory, loaded back.
            ViewConfigurationObject view = ViewConfigurator.CreateNewView();
            view.ViewName = "Parts";
            view.ViewControl = gridControl;
            view.IsDefaultView = true;
            ViewAttributeConfigurationObject stockColumn = new ViewAttributeConfigurationObject("Stock", "Stock", "Supply");
            stockColumn.ColumnPosition = 3;
            stockColumn.ColumnVisible = false;
            view.childObjects.Add(stockColumn);
            // The clone is registered too, with the name "Parts (1)" that the loaded list shows.
            ViewConfigurationObject clone = view.CloneViewConfigurationObject();
            Assert.True(ViewConfigurator.SaveAllViews());
            // Both views are already saved; deleting the clone and renaming the view in memory
            // lets the load show it brings back what was written.
            ViewConfigurator.DeleteView(clone);
            view.ViewName = "Changed";

            ViewConfigurator.LoadAllViews();
            List<ViewConfigurationObject> loadedViews = ViewConfigurator.GetViewConfigurations(gridControl);
            Assert.Equal(new[] { "Parts", "Parts (1)" }, loadedViews.Select(x => x.ViewName));
            // The original view is still the default for the control after loading.
            Assert.Equal("Parts", ViewConfigurator.GetDefaultViewConfiguration(typeof(PartGrid)).ViewName);
            foreach (ViewConfigurationObject loadedView in loadedViews)
            {
                // Each loaded view, the clone included, has the one stock column with its
                // position, its hidden state and its parent link.
                ViewAttributeConfigurationObject loadedColumn = (ViewAttributeConfigurationObject)loadedView.childObjects.Single();
                Assert.Equal(3, loadedColumn.ColumnPosition);
                Assert.False(loadedColumn.ColumnVisible);
                Assert.Same(loadedView, loadedColumn.parentAtomicObject);
            }
        }
    }
}
