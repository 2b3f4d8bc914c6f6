/*
 * Shows a borderless, manually positioned pop-up list of part-number suggestions fetched from the
 * cloud API for a search term. SuggestionSearch fills the list while holding the GUI input lock,
 * and the caller shows the form. Keyboard handling hides the form on Enter, on Escape, or on Up
 * from the first item, and LastKey records whether Enter or Escape closed it. Each time the form
 * becomes visible, LastKey is cleared and the first item is selected.
 */
using Alnevio.Platform.Cloud;
using Alnevio.Platform.Core;
using Nevron.UI.WinForm.Docking;
using Alnevio.Platform.Resources.Properties;
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Windows.Forms;

namespace Alnevio.Platform.WinUI {
	public class AutocompleteDialog : AlnevioBorderlessDialog<AtomicObject> {

        /// <summary>
        /// Null while the list is open and after it was closed with Up; holds Return or Escape when
        /// one of those hid the list.
        /// </summary>
        public Keys? LastKey { get; private set; }
        ListView autocompleteListView = new ListView();
        CloudAPILibrary apiLibrary = new CloudAPILibrary(false);

		public AutocompleteDialog() {
            StartPosition = FormStartPosition.Manual;
            FormBorderStyle = FormBorderStyle.None;

            DoubleBuffered = true;
            SetStyle(ControlStyles.ResizeRedraw, true);

            // Hide buttons
            updateButton.Visible = false;
            extraButton.Visible = false;
            closeButton.Visible = false;
            vertScrollLine.Visible = false;

            controlHostPanel.Dock = DockStyle.Fill;
            // A single column with its header hidden, so the list reads as plain lines of part
            // numbers.
            autocompleteListView.Columns.Add(string.Empty);
            autocompleteListView.HeaderStyle = ColumnHeaderStyle.None;
            autocompleteListView.View = View.Details;
            autocompleteListView.Dock = DockStyle.Fill;
            autocompleteListView.MultiSelect = false;
            controlHostPanel.Controls.Add(autocompleteListView);
            autocompleteListView.KeyDown += OnKeyDown;

		}

        public string SelectedItemText() {
            if (autocompleteListView.SelectedItems.Count > 0) {
                return autocompleteListView.SelectedItems[0].Text;
            }
            return null;
        }

        public bool SuggestionSearch(string searchTerm) {
            bool found = false;
            // If the lock cannot be taken, the list is left as it was and false is returned.
            if (TaskSynchronisation.RequestGUIInputEventLock()) {
			    try {
				    // Clearing before the request means that an empty result or a failed request
				    // leaves an empty list.
				    autocompleteListView.Items.Clear();
				    List<AlnevioPartNumberSuggestion> partNumberSuggestions = apiLibrary.GetPartNumberSuggestions(searchTerm);
				    if (partNumberSuggestions.Count > 0) {
					    // Clear search
					    autocompleteListView.Items.Clear();
					    List<ListViewItem> searchSuggestions = new List<ListViewItem>();
					    partNumberSuggestions.Select(x => x.ManufacturerPartNumber).ToList().ForEach(x => {
						    searchSuggestions.Add(new ListViewItem(x));
					    });

					    autocompleteListView.Items.AddRange(searchSuggestions.ToArray());
					    // A width of -1 sizes the single column to its longest entry.
					    autocompleteListView.Columns[0].Width = -1;
					    found = true;
				    };
			    }
			    catch (Exception ex) {
				    // Failures are reported as soft exceptions and the method returns false; the
				    // lock is still released in finally.
				    ExceptionHandler.ReportSoftException(new ExceptionData() { exceptionCode = ExceptionCode.EXCEPTION_GETTING_SEARCH_SUGGESTION, associatedException = ex });
			    }
			    finally {
				    TaskSynchronisation.ReleaseGUIInputEventLock();
			    }
            }
            return found;
		}

        private void OnKeyDown(object Sender, KeyEventArgs e) {
            // Enter or Escape were pressed
            if (e.KeyCode == Keys.Return || e.KeyCode == Keys.Escape) {
                LastKey = e.KeyCode;
                // Suppressing the key stops it from producing a KeyPress after the list hides.
                e.Handled = true;
                e.SuppressKeyPress = true;
                Hide();
            }
                // Arrow up was pressed while at idx 0
            else if (e.KeyCode == Keys.Up && autocompleteListView.Items.Count > 0 && autocompleteListView.Items[0].Selected) {
                // Up on the first item hides the list without setting LastKey, so the caller can
                // tell it apart from Enter or Escape.
                e.Handled = true;
                e.SuppressKeyPress = true;
                Hide();
            }
        }

        protected override void OnVisibleChanged(EventArgs e) {
            if (Visible) {
                LastKey = null;
                if (autocompleteListView.Items.Count > 0) {
                    // Preselecting the first item lets Enter pick the top suggestion straight
                    // away.
                    autocompleteListView.Items[0].Selected = true;
                }
            }
            base.OnVisibleChanged(e);
        }

        public void SelectFirstItem() {
            if (autocompleteListView.Items.Count > 0) {
                autocompleteListView.Items[0].Selected = true;
            }
        }
	}
}
