/*
 * Provides a base dialog that hosts a panel of property controls above Update, Close and an
 * optional extra button, and remembers its size per dialog type. A caller either passes a ready
 * panel to the constructor or calls InitialiseAlnevioDialog, which builds the controls from an
 * AtomicObjectProperties<T>, restores the saved size and then calls the SubscribeToEvents hook.
 * Subclasses override the button handlers and the subscribe and unsubscribe hooks, and Enter
 * triggers the Update handler. Ending a resize writes the size to the user preferences, and the
 * Disposed handler unsubscribes and disposes the property object.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

using Nevron.UI.WinForm.Controls;
using Nevron.Editors;
using Nevron.UI;

using Alnevio.Platform.Core;
using Alnevio.Platform.Resources.Properties;
using System.Drawing.Drawing2D;
using System.Linq;

namespace Alnevio.Platform.WinUI {
	public class AlnevioDialog<T> : Form {
        
		#region vars

		/// <summary>
		/// Set only by InitialiseAlnevioDialog; it stays null for dialogs built from a supplied
		/// panel, which the resize and shown handlers check for.
		/// </summary>
		internal AtomicObjectProperties<T> atomicObjectProperties;
		internal Panel controlRenderPanel;
		/// <summary>
		/// Optional extra handler, called at the end of every Resize after the hosted panel has
		/// been resized.
		/// </summary>
		internal EventHandler dialogResize;
		internal Object genericReturnObject;
		/// <summary>
		/// Runtime type name of the concrete dialog, used as the key for the saved width and
		/// height, so each subclass keeps its own size.
		/// </summary>
		string dialogTypeName = string.Empty;

		#endregion

		#region constructors

		/// <summary>
		/// In the designer, the constructor stops after InitializeComponent, so the icon, type name
		/// and taskbar setting are applied only at run time.
		/// </summary>
		public AlnevioDialog() {
			InitializeComponent();
			if (WinUIGlobalLibrary.InDesignMode()) return;

			this.Icon = Resources.Properties.Resources.AlnevioIcon32;
			dialogTypeName = this.GetType().Name;
            ShowInTaskbar = false;
			WinUIGlobalLibrary.AlnevioIdle();
		}

        /// <summary>
        /// Docks the supplied panel to fill controlHostPanel so that it resizes with the dialog.
        /// </summary>
        public AlnevioDialog(Panel initControlRenderPanel) {
			InitializeComponent();
			if (WinUIGlobalLibrary.InDesignMode()) return;

			controlRenderPanel = initControlRenderPanel;
			controlRenderPanel.Dock = DockStyle.Fill;
			this.controlHostPanel.Controls.Add(controlRenderPanel);

			this.Icon = Resources.Properties.Resources.AlnevioIcon32;
			dialogTypeName = this.GetType().Name;
			WinUIGlobalLibrary.AlnevioIdle();
		}

		#endregion

        /// <summary>
        /// Builds the property controls for the type to edit and hosts them in the dialog.
        /// </summary>
        /// <param name="existingAtomicObject">The object whose values populate the controls, if not null.</param>
        /// <param name="initDataSourceRendition">The DataSourcedRendition to render.</param>
        /// <param name="initDataSourceValidator">The DataSourcedValidator to validate Controls against.</param>
        /// <param name="initMultiObjectControlDisable">Special case option to pass a list of Controls to disable.</param>
        /// <param name="initValueChangedEventHandler">Optional extra EventHandler for value changed.</param>
        public void InitialiseAlnevioDialog(
            T existingAtomicObject, 
            List<DataSourceRendition> initDataSourceRendition, 
            List<DataSourceValidator> initDataSourceValidator, 
            List<int> initMultiObjectControlDisable,
            bool showNotes,
            AlnevioUserControl.ExtendedUIControls extendedUIControls,
            bool disableChangeVisualAids = false,
            EventHandler initValueChangedEventHandler = null) {

            // Subscribed here, so the unsubscribe hook and disposal of the property object run
            // only for dialogs set up through this method.
            Disposed += AlnevioDialog_Disposed;
            atomicObjectProperties = new AtomicObjectProperties<T>(
                initDataSourceRendition, 
                initDataSourceValidator, 
                initMultiObjectControlDisable, 
                showNotes, 
                extendedUIControls,
                null,
                null,
                initValueChangedEventHandler);

            // With a null object the controls keep their defaults; otherwise the single object is
            // wrapped in a list to populate them.
            if (existingAtomicObject != null) {
				atomicObjectProperties.PopulateControlsThreadSafe<T>(new List<T>() { existingAtomicObject }, disableChangeVisualAids, false, false, false);
            }
            controlRenderPanel = atomicObjectProperties.controlRenderPanel;
            controlRenderPanel.Dock = DockStyle.Fill;
			this.controlHostPanel.Controls.Add(controlRenderPanel);
			// The size is restored before SubscribeToEvents, so handlers a subclass attaches there
			// do not receive the Resize raised by the restored size.
			RestorePreviousSize();
            SubscribeToEvents();
        }

		protected bool RestorePreviousSize() {
			bool restored = false;

			// read from global preferences
			Dictionary<string, int> heightDictionary = CoreConfigurationManager.ReadListConfigParams<int>(AlnevioUIPreferences.DialogBoxLastHeight);
			Dictionary<string, int> widthDictionary = CoreConfigurationManager.ReadListConfigParams<int>(AlnevioUIPreferences.DialogBoxLastWidth);
			// A size is applied only when both a height and a width are stored under this type's
			// name; otherwise the current size stays and false is returned.
			if (heightDictionary.ContainsKey(dialogTypeName) && 
				widthDictionary.ContainsKey(dialogTypeName)) {
				this.Size = new Size(widthDictionary[dialogTypeName], heightDictionary[dialogTypeName]);
				restored = true;
			}
			return restored;
		}

        /// <summary>
        /// Shows the instruction bar with the given text above the hosted controls.
        /// </summary>
		public void ShowInstruction(string instruction) {
			// The instruction bar sits at y 11 with a height of 26, the same place the host panel
			// starts. Moving the host panel down by 36 takes it from y 11 to y 47, which leaves 10
			// pixels below the bar, and shrinking it by 36 keeps its bottom edge fixed.
			controlHostPanel.Location = new Point(controlHostPanel.Location.X, controlHostPanel.Location.Y + 36);
			controlHostPanel.Height -= 36;
			instructionLayoutPanel.Visible = true;
			instructionLabel.Text = instruction;
		}
        #region base event handlers

        protected virtual void updateButton_Click(object sender, EventArgs e) {}

        protected virtual void extraButton_Click(object sender, EventArgs e) {}

        protected virtual void cancelButton_Click(object sender, EventArgs e) {
            DialogResult = DialogResult.Cancel;
        }

        protected virtual void SubscribeToEvents() { }
        protected virtual void UnsubscribeFromEvents() { }

        #endregion
        #region event override and sizing

		protected void SizeRelativeToDisplay(int widthMargin, int heightMargin) {
			// Uses the screen under the mouse cursor and takes the margin off both sides. On a
			// 1920x1080 screen with margins of 100, the dialog becomes 1720x880.
			Screen currentScreen = Screen.FromPoint(Cursor.Position);
			if (currentScreen == null) {
				currentScreen = Screen.PrimaryScreen;
			}
			Size = new Size(currentScreen.Bounds.Width - (widthMargin * 2), currentScreen.Bounds.Height - (heightMargin * 2));
		}

		/// <summary>
		/// Falls back to the screen-relative size only when no saved size exists for this dialog
		/// type.
		/// </summary>
		protected void SizeRelativeRestorePreviousSize(int widthMargin = 100, int heightMargin = 100) {
			if (!RestorePreviousSize()) {
				SizeRelativeToDisplay(widthMargin, heightMargin);
			}
		}

		protected override bool ProcessCmdKey(ref Message msg, Keys keyData) {

			// Enter acts as Update anywhere in the form, but only while the Update button is
			// visible and enabled; otherwise the key passes on normally.
			if (keyData == Keys.Return) {
				// only trigger if Visible and Enabled, Control may have been disabled (along with the practical logic of the button)
				if (updateButton.Visible && updateButton.Enabled) {
					// The handler receives null EventArgs, so overrides must not read it.
					// Returning true keeps the key from reaching the focused control.
					updateButton_Click(this, null);
					return true;
				}
			}

			return base.ProcessCmdKey(ref msg, keyData);
        }

        private void AlnevioDialog_Load(object sender, EventArgs e) {
			if (controlRenderPanel != null) {
				// The separator line shows only while the hosted panel has a vertical scrollbar.
				vertScrollLine.Visible = controlRenderPanel.VerticalScroll.Visible;
			}
        }

        private void AlnevioDialog_Resize(object sender, EventArgs e) {
			if (controlRenderPanel != null) {
				// Property controls are resized through AtomicObjectProperties; a supplied panel
				// is only repainted together with its children.
				if (atomicObjectProperties != null) {
					atomicObjectProperties.ResizeUserControl(false);
				} else {
					Invalidate(true);
				}
				vertScrollLine.Visible = controlRenderPanel.VerticalScroll.Visible;
			}
            if (dialogResize != null) dialogResize(sender, e);
        }

		/// <summary>
		/// Runs when the user finishes a move or resize. It reads both preference dictionaries,
		/// stores the current height and width under this dialog's type name with AddUnique, writes
		/// both back and saves. RestorePreviousSize later reads these same values.
		/// </summary>
		private void AlnevioDialog_ResizeEnd(object sender, EventArgs e) {
			// save to global preferences
			Dictionary<string, int> heightDictionary = CoreConfigurationManager.ReadListConfigParams<int>(AlnevioUIPreferences.DialogBoxLastHeight);
			Dictionary<string, int> widthDictionary = CoreConfigurationManager.ReadListConfigParams<int>(AlnevioUIPreferences.DialogBoxLastWidth);

			CoreExtensions.AddUnique(heightDictionary, dialogTypeName, Size.Height, true);
			CoreExtensions.AddUnique(widthDictionary, dialogTypeName, Size.Width, true);

			AlnevioUIPreferences.DialogBoxLastHeight = CoreConfigurationManager.CreateListConfigParams<int>(heightDictionary);
			AlnevioUIPreferences.DialogBoxLastWidth = CoreConfigurationManager.CreateListConfigParams<int>(widthDictionary);

			AlnevioUIPreferences.Save();
		}

		protected override void OnShown(EventArgs e) {
			base.OnShown(e);
			// Focus is set after base.OnShown, once the form is visible, so the chosen control can
			// take it.
			if (atomicObjectProperties != null && atomicObjectProperties.initialFocusedControl != null) {
				atomicObjectProperties.initialFocusedControl.Focus();
			}
		}

        void AlnevioDialog_Disposed(object sender, EventArgs e) {
            UnsubscribeFromEvents();
            atomicObjectProperties.Dispose();
        }
		#endregion
		#region control dispose

		protected override void Dispose(bool disposing) {
			if (disposing && (components != null)) {
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		#endregion

        /// <summary>
        /// Designer layout. The host panel starts at 12,11 with a size of 360x187 and is anchored
        /// on all four sides, so it grows with the form. The buttons sit at y 215 and are anchored
        /// to the bottom, so they stay at the lower edge. The Close button carries
        /// DialogResult.Cancel.
        /// </summary>
        private void InitializeComponent() {
            this.controlHostPanel = new System.Windows.Forms.Panel();
            this.vertScrollLine = new Nevron.UI.WinForm.Controls.NLineControl();
            this.closeButton = new System.Windows.Forms.Button();
            this.updateButton = new System.Windows.Forms.Button();
            this.extraButton = new System.Windows.Forms.Button();
            this.instructionLayoutPanel = new System.Windows.Forms.TableLayoutPanel();
            this.pictureBox1 = new System.Windows.Forms.PictureBox();
            this.instructionLabel = new System.Windows.Forms.Label();
            this.controlHostPanel.SuspendLayout();
            this.instructionLayoutPanel.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).BeginInit();
            this.SuspendLayout();
            // 
            // controlHostPanel
            // 
            this.controlHostPanel.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.controlHostPanel.Controls.Add(this.vertScrollLine);
            this.controlHostPanel.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.controlHostPanel.Location = new System.Drawing.Point(12, 11);
            this.controlHostPanel.Name = "controlHostPanel";
            this.controlHostPanel.Size = new System.Drawing.Size(360, 187);
            this.controlHostPanel.TabIndex = 132;
            // 
            // vertScrollLine
            // 
            this.vertScrollLine.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.vertScrollLine.Location = new System.Drawing.Point(0, 185);
            this.vertScrollLine.Name = "vertScrollLine";
            this.vertScrollLine.Size = new System.Drawing.Size(360, 2);
            this.vertScrollLine.Text = "nLineControl1";
            this.vertScrollLine.Visible = false;
            // 
            // closeButton
            // 
            this.closeButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.closeButton.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.closeButton.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.closeButton.Location = new System.Drawing.Point(255, 215);
            this.closeButton.Name = "closeButton";
            this.closeButton.Size = new System.Drawing.Size(113, 25);
            this.closeButton.TabIndex = 134;
            this.closeButton.Text = "Close";
            this.closeButton.UseVisualStyleBackColor = true;
            this.closeButton.Click += new System.EventHandler(this.cancelButton_Click);
            // 
            // updateButton
            // 
            this.updateButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.updateButton.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.updateButton.Location = new System.Drawing.Point(15, 215);
            this.updateButton.Name = "updateButton";
            this.updateButton.Size = new System.Drawing.Size(113, 25);
            this.updateButton.TabIndex = 133;
            this.updateButton.Text = "Update";
            this.updateButton.UseVisualStyleBackColor = true;
            this.updateButton.Click += new System.EventHandler(this.updateButton_Click);
            // 
            // extraButton
            // 
            this.extraButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.extraButton.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.extraButton.Location = new System.Drawing.Point(135, 215);
            this.extraButton.Name = "extraButton";
            this.extraButton.Size = new System.Drawing.Size(113, 25);
            this.extraButton.TabIndex = 135;
            this.extraButton.UseVisualStyleBackColor = true;
            this.extraButton.Visible = false;
            this.extraButton.Click += new System.EventHandler(this.extraButton_Click);
            // 
            // instructionLayoutPanel
            // 
            this.instructionLayoutPanel.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.instructionLayoutPanel.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(255)))), ((int)(((byte)(192)))));
            this.instructionLayoutPanel.ColumnCount = 2;
            this.instructionLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 26F));
            this.instructionLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.instructionLayoutPanel.Controls.Add(this.pictureBox1, 0, 0);
            this.instructionLayoutPanel.Controls.Add(this.instructionLabel, 1, 0);
            this.instructionLayoutPanel.Location = new System.Drawing.Point(12, 11);
            this.instructionLayoutPanel.Name = "instructionLayoutPanel";
            this.instructionLayoutPanel.RowCount = 1;
            this.instructionLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 26F));
            this.instructionLayoutPanel.Size = new System.Drawing.Size(360, 26);
            this.instructionLayoutPanel.TabIndex = 136;
            this.instructionLayoutPanel.Visible = false;
            // 
            // pictureBox1
            // 
            this.pictureBox1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.pictureBox1.Image = ((System.Drawing.Image)(Alnevio.Platform.Resources.Properties.Resources.Information));
            this.pictureBox1.Location = new System.Drawing.Point(3, 3);
            this.pictureBox1.Name = "pictureBox1";
            this.pictureBox1.Size = new System.Drawing.Size(20, 20);
            this.pictureBox1.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
            this.pictureBox1.TabIndex = 2;
            this.pictureBox1.TabStop = false;
            // 
            // instructionLabel
            // 
            this.instructionLabel.AutoEllipsis = true;
            this.instructionLabel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.instructionLabel.Location = new System.Drawing.Point(29, 0);
            this.instructionLabel.Name = "instructionLabel";
            this.instructionLabel.Padding = new System.Windows.Forms.Padding(3);
            this.instructionLabel.Size = new System.Drawing.Size(328, 26);
            this.instructionLabel.TabIndex = 1;
            this.instructionLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // AlnevioDialog
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.White;
            this.ClientSize = new System.Drawing.Size(384, 252);
            this.Controls.Add(this.instructionLayoutPanel);
            this.Controls.Add(this.extraButton);
            this.Controls.Add(this.controlHostPanel);
            this.Controls.Add(this.closeButton);
            this.Controls.Add(this.updateButton);
            this.DoubleBuffered = true;
            this.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.KeyPreview = true;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.MinimumSize = new System.Drawing.Size(310, 39);
            this.Name = "AlnevioDialog";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "AlnevioDialog";
            this.Load += new System.EventHandler(this.AlnevioDialog_Load);
            this.ResizeEnd += new System.EventHandler(this.AlnevioDialog_ResizeEnd);
            this.Resize += new System.EventHandler(this.AlnevioDialog_Resize);
            this.controlHostPanel.ResumeLayout(false);
            this.instructionLayoutPanel.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).EndInit();
            this.ResumeLayout(false);

		}

		#region designer controls

		private IContainer components;
        public Button closeButton;
        public Button updateButton;
        public Button extraButton;
        private PictureBox pictureBox1;
        private TableLayoutPanel instructionLayoutPanel;
        private Label instructionLabel;
		public Panel controlHostPanel;
		/// <summary>
		/// Thin line along the bottom of the host panel, hidden until the hosted panel shows a
		/// vertical scrollbar.
		/// </summary>
		internal NLineControl vertScrollLine;

		#endregion
	}
}
