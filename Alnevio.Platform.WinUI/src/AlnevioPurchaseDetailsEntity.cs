/*
 * A tree-list cell shows one purchase option chosen from a list of supply-chain options. It shows
 * total and unit price, MOQ, stock, a part-number link and a gauge comparing nearby price breaks.
 * The constructor registers the cell as the UI object of every option and builds controls with
 * placeholder text. OwnerUpdate fills them in only when called by the currently chosen option.
 * ConfigureControls switches between a compact and an extended layout. A radio button makes the
 * chosen option active. When more than one option exists, an image opens a modal dialog for
 * picking a different option by its summary text.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using System.Windows.Forms.VisualStyles;
using System.Drawing;
using Alnevio.Platform.Core;
using Alnevio.Platform.Cloud;
using Nevron.UI.WinForm.Controls;
using Nevron.UI;

using Alnevio.Platform.Resources;

namespace Alnevio.Platform.WinUI
{
    public class AlnevioPurchaseDetailsEntity : AlnevioDynamicUserControl, ISupplyChainUI
    {
        #region Member variables

        /// <summary>
        /// Created only when there are two or more purchase options; otherwise it stays null.
        /// </summary>
        private AlnevioDynamicImage supplierComponentChangeImage;
        private AlnevioDynamicRadioButton selectedPurchaseRadioButton;

        #region Text labels

        private AlnevioDynamicText totalPriceLabel;
        private AlnevioDynamicText unitPriceLabel;
        private AlnevioDynamicText moqLabel;
        private AlnevioDynamicText stockLabel;
        private AlnevioDynamicURL partNumberLabel;

        #endregion

        private AlnevioDynamicValueCompareGauge priceQuantityCompareGauge;

        #endregion

        #region Construction

        /// <summary>The purchase object data that is exposed in this control
        /// </summary>
        public SupplyChainInfoObject SelectedPurchaseInfoObject
        {
            // The list is searched again on every access. It returns the first option with
            // isSupplyChainChoice set, or null when none has it.
            get { return this.associatedPurchaseInfoObjects.Find(x => x.isSupplyChainChoice == true); }
        }
        /// <summary>
        /// Holds the caller's list by reference; every element in it points back to this cell
        /// through supplyChainUIObject.
        /// </summary>
        private List<SupplyChainInfoObject> associatedPurchaseInfoObjects;

        public bool ControlExtended { get { return this.controlExtended; } set { this.controlExtended = value; } }
        /// <summary>
        /// Starts true, but the detail controls stay hidden until ConfigureControls is called,
        /// because the constructor hides them.
        /// </summary>
        internal bool controlExtended = true;

        /// <summary>
        /// Non-null only while the selector dialog is open; the image handler uses this to stop a
        /// second dialog opening.
        /// </summary>
        private RadioButtonSelectorDialog supplierPartNumberSelect;

        internal AlnevioPurchaseDetailsEntity(
                                            AlnevioNTreeListNodePurchaseDetailsSubItem initOwnerSubItem,
                                            List<SupplyChainInfoObject> initPurchaseInfoObjects,
                                            Action initPeriodicUpdateCallback               = null
                                           ) : base(initOwnerSubItem, initPeriodicUpdateCallback)
        {
            this.associatedPurchaseInfoObjects = initPurchaseInfoObjects;
            // Each option is linked back to this cell, so a change on any option can reach this
            // UI.
            this.associatedPurchaseInfoObjects.ForEach(x => x.supplyChainUIObject = this);

            #region Construct UI controls

            #region Required controls

            this.selectedPurchaseRadioButton    = new AlnevioDynamicRadioButton(
                                                                                this,
                                                                                new Rectangle(AlnevioPurchaseDetailsEntity.UI_RADIO_BTN_X, AlnevioPurchaseDetailsEntity.UI_RADIO_BTN_Y, AlnevioPurchaseDetailsEntity.UI_RADIO_BTN_W, AlnevioPurchaseDetailsEntity.UI_RADIO_BTN_H),
                                                                                new Point(10, 4),
                                                                                this.selectedPurchaseRadioButton_MouseEvent
                                                                               );
            #endregion

            #region Pricing controls

            // The price labels start grey with dot placeholders until OwnerUpdate finds a price
            // object.
            this.totalPriceLabel                = new AlnevioDynamicText(
                                                                       this,
                                                                       new Point(AlnevioPurchaseDetailsEntity.UI_TOTAL_PRICE_X, AlnevioPurchaseDetailsEntity.UI_TOTAL_PRICE_Y),
                                                                       null,
                                                                       string.Empty,
                                                                       null,
                                                                       FontStyle.Bold
                                                                      );
            this.totalPriceLabel.foreColour     = Color.LightGray;
            this.totalPriceLabel.text           = "....";

            this.unitPriceLabel                 = new AlnevioDynamicText(
                                                                       this,
                                                                       new Point(AlnevioPurchaseDetailsEntity.UI_UNIT_PRICE_X, AlnevioPurchaseDetailsEntity.UI_UNIT_PRICE_Y),
                                                                       null,
                                                                       "",
                                                                       null
                                                                      );
            this.unitPriceLabel.text            = "...";
            this.unitPriceLabel.foreColour      = Color.LightGray;

            this.moqLabel                       = new AlnevioDynamicText(this, new Point(AlnevioPurchaseDetailsEntity.UI_MOQ_X, AlnevioPurchaseDetailsEntity.UI_MOQ_Y), null, "");
            this.moqLabel.text                  = "MOQ: ...";
            this.moqLabel.foreColour            = Color.LightGray;
            // The MOQ, stock, part-number and gauge controls are hidden here and shown only by
            // ConfigureControls in extended mode.
            this.moqLabel.visible               = false;

            this.stockLabel                     = new AlnevioDynamicText(this, new Point(AlnevioPurchaseDetailsEntity.UI_STOCK_X, AlnevioPurchaseDetailsEntity.UI_STOCK_Y), null, "");
            this.stockLabel.text                = "Stock: ...";
            this.stockLabel.foreColour          = Color.LightGray;
            this.stockLabel.visible             = false;

            this.partNumberLabel                = new AlnevioDynamicURL(this, new Point(AlnevioPurchaseDetailsEntity.UI_PART_NUMBER_X, AlnevioPurchaseDetailsEntity.UI_PART_NUMBER_Y), "", null, "");
            this.partNumberLabel.visible        = false;

            this.priceQuantityCompareGauge      = new AlnevioDynamicValueCompareGauge(
                                                                                     this,
                                                                                     new Rectangle(AlnevioPurchaseDetailsEntity.UI_COMP_GAUGE_X, AlnevioPurchaseDetailsEntity.UI_COMP_GAUGE_Y, AlnevioPurchaseDetailsEntity.UI_COMP_GAUGE_W, AlnevioPurchaseDetailsEntity.UI_COMP_GAUGE_H)
                                                                                   );

            this.priceQuantityCompareGauge.visible  = false;

            #endregion

            #region Optional controls

            // A single option leaves nothing to switch to, so the selector image is not built in
            // that case.
            if (this.associatedPurchaseInfoObjects.Count > 1)
            {
                Image supplierPartNumberSelectImage = ImageLibrary.supplierPartNumberSelect16;
                // Image size follows the display zoom: 16 by default, 24 for large and xlarge, 32
                // for xxlarge and xxxlarge.
                if (WinUIGlobalLibrary.DisplayZoom == WinUIGlobalLibrary.E_DisplayZoom.large || WinUIGlobalLibrary.DisplayZoom == WinUIGlobalLibrary.E_DisplayZoom.xlarge) { supplierPartNumberSelectImage = ImageLibrary.supplierPartNumberSelect24; }
                else if (WinUIGlobalLibrary.DisplayZoom == WinUIGlobalLibrary.E_DisplayZoom.xxlarge || WinUIGlobalLibrary.DisplayZoom == WinUIGlobalLibrary.E_DisplayZoom.xxxlarge) { supplierPartNumberSelectImage = ImageLibrary.supplierPartNumberSelect32; }

                GraphicsUnit supplierPartNumberSelectImageBounds    = GraphicsUnit.Point;
                // GetBounds fills the unit through the ref argument; the bounds are rounded to a
                // whole-pixel rectangle before being offset.
                Rectangle supplierPartNumberSelectTargetRect        = Rectangle.Round(supplierPartNumberSelectImage.GetBounds(ref supplierPartNumberSelectImageBounds));
                // Default up-top-left corner position
                supplierPartNumberSelectTargetRect.Offset(AlnevioPurchaseDetailsEntity.UI_SUP_COMP_SEL_X, AlnevioPurchaseDetailsEntity.UI_SUP_COMP_SEL_Y);

                this.supplierComponentChangeImage   = new AlnevioDynamicImage(this, supplierPartNumberSelectTargetRect, this.supplierComponentChangeImage_MouseEvent, supplierPartNumberSelectImage);
            }

            #endregion

            #endregion
        }

        #endregion

        #region Private Methods

        private void OverrideSelectedPurchaseInfoObject(string supplierComponentSummary)
        {
            // An empty result, such as a dialog closed without a pick, changes nothing.
            if(supplierComponentSummary.ToStringEx() != string.Empty)
            {
                foreach(SupplyChainInfoObject sourcingObject in this.associatedPurchaseInfoObjects)
                {
                    // The first option whose summary text matches is made active; later options
                    // with the same summary are never reached.
                    if(sourcingObject.SummaryInformation() == supplierComponentSummary)
                    {
                        this.SelectedPurchaseInfoObject.associatedPurchaseOptionsObject.UserSetPurchaseInfoObjectActive(sourcingObject);
                        return;
                    }
                }
            }
        }

        #endregion

        #region Public Methods

        /// <summary>
        /// callerObject is compared by reference. With the default null caller, nothing updates,
        /// because the second condition then fails.
        /// </summary>
        internal override void OwnerUpdate(Rectangle? ownerCanvasArea = null, object callerObject = null)
        {
            #region Calling object restriction logic
            // If this user control needs updating, update it - else don't
            if (this.SelectedPurchaseInfoObject == callerObject && this.SelectedPurchaseInfoObject != null)
            {
                // Part / Quote info
                this.partNumberLabel.text                       = "P/N: " + this.SelectedPurchaseInfoObject.PartNumber.ToStringEx();
                this.partNumberLabel.destinationURL             = this.SelectedPurchaseInfoObject.SupplierURL.ToStringEx();

                // The price object only decides between real prices and placeholders; the shown
                // amounts come from the option's normalised totals.
                PriceObject selectedPriceObject = this.SelectedPurchaseInfoObject.GetOptimalPriceObject();

                if (selectedPriceObject != null)
                {
                    string currencySymbol = string.Empty;

                    // An unknown currency acronym gives no symbol prefix. A known one is prefixed
                    // with a trailing space.
                    if (SupplyChainLibrary.CurrencyAcronymToSymbolMapping.ContainsKey(this.SelectedPurchaseInfoObject.NormalisedCurrency))
                    { currencySymbol = SupplyChainLibrary.CurrencyAcronymToSymbolMapping[this.SelectedPurchaseInfoObject.NormalisedCurrency] + " "; }

                    // The format gives two to three decimals with grouping, in the current
                    // culture: 1234.5 shows as 1,234.50 and 0.1234 as 0.123.
                    this.totalPriceLabel.text                   = currencySymbol + string.Format("{0:#,##0.00#}", this.SelectedPurchaseInfoObject.NormalisedTotalPrice.Value);
                    this.totalPriceLabel.foreColour             = Color.Black;

                    this.unitPriceLabel.text                    = currencySymbol + string.Format("{0:#,##0.00#}", this.SelectedPurchaseInfoObject.NormalisedUnitPrice.Value);
                    this.unitPriceLabel.foreColour              = Color.Black;
                }

                else
                {
                    // Both labels fall back to four dots, unlike the three used for the unit label
                    // in the constructor.
                    this.totalPriceLabel.text               = "....";
                    this.totalPriceLabel.foreColour         = Color.LightGray;
                    this.unitPriceLabel.text                = "....";
                    this.unitPriceLabel.foreColour          = Color.LightGray;
                }

                // With no MOQ value, the label keeps whatever text and colour it already had.
                if(this.SelectedPurchaseInfoObject.MinimumOrderQuantity.HasValue)
                {
                    this.moqLabel.text                          = "MOQ: " + this.SelectedPurchaseInfoObject.MinimumOrderQuantity.Value.ToString();
                    this.moqLabel.foreColour                    = Color.Black;
                    // For example, an MOQ of 100 against an order quantity of 50 shows the MOQ in
                    // red.
                    if(this.SelectedPurchaseInfoObject.MinimumOrderQuantity.Value > this.SelectedPurchaseInfoObject.OrderQuantity.Value)
                    {
                        this.moqLabel.foreColour                = Color.FromArgb(255, 0, 0);
                    }
                }

                // Reset on every update, so a missing or empty stock list shows as Unknown in
                // grey.
                this.stockLabel.text                            = "Stock: Unknown";
                this.stockLabel.foreColour                      = Color.LightGray;
                decimal stockValue                              = default(decimal);
                if (this.SelectedPurchaseInfoObject.StockObjects != null && this.SelectedPurchaseInfoObject.StockObjects.Count > 0)
                {
                    stockValue                                  = this.SelectedPurchaseInfoObject.GetAvailableStock();
                    this.stockLabel.foreColour                  = Color.Black;

                    // The stock is cast to int for the lookup, which truncates it: 12.7 looks up
                    // key 12.
                    if (CloudPriceAvailabilityObject.stockKeys.ContainsKey((int)stockValue))
                    {
                        this.stockLabel.text                    = "Stock: " + CloudPriceAvailabilityObject.stockKeys[(int)stockValue].ToStringEx();
                        this.stockLabel.foreColour              = CloudPriceAvailabilityObject.stockColours[(int)stockValue];
                    }

                    else
                    {
                        // When the stock is not a key in the table, the number is shown and turns
                        // red if it is below the order quantity.
                        this.stockLabel.text                    = "Stock: " + stockValue.ToStringEx();
                        if (stockValue < this.SelectedPurchaseInfoObject.OrderQuantity.Value)
                        {
                            this.stockLabel.foreColour          = Color.FromArgb(255, 0, 0);
                        }
                    }
                }

                // Button states
                if (this.SelectedPurchaseInfoObject.Active.Value)
                {
                    this.selectedPurchaseRadioButton.radioButtonState           = RadioButtonState.CheckedNormal;
                }

                else
                {
                    this.selectedPurchaseRadioButton.radioButtonState           = RadioButtonState.UncheckedNormal;
                }

                // Tied to the same Active flag as the radio button.
                this.blockForeColourChangeOnSelection                           = this.SelectedPurchaseInfoObject.Active.Value;

                if(selectedPriceObject != null)
                {
                    // The gauge is cleared and refilled only when a price object exists; otherwise
                    // it keeps its previous entries.
                    priceQuantityCompareGauge.Clear();

                    List<PriceObject> associatedPriceObjects = this.SelectedPurchaseInfoObject.PricingObjects.GetPriceObjectsWithMOQsOnEitherSide(selectedPriceObject);
                    
                    Color[] clrArr = null;
                    
                    if(this.SelectedPurchaseInfoObject.Active.Value)
                    {
                        // Active options get three distinct colours; inactive ones get three
                        // identical greys.
                        clrArr = new Color[] { Color.FromArgb(255, 182, 193), Color.FromArgb(255, 160, 112), Color.FromArgb(032, 178, 170) };
                    }

                    else
                    {
                        clrArr = new Color[] { Color.FromArgb(211, 211, 211), Color.FromArgb(211, 211, 211), Color.FromArgb(211, 211, 211) };
                    }
                    // At most three entries are drawn, one for each colour; any further price
                    // objects are ignored.
                    for(int i = 0; i < 3 && i < associatedPriceObjects.Count; i++)
                    {
                        // For example, an MOQ of 100 at 0.1234 is labelled "100 @ 0.1234", and a
                        // price of 1.5 shows as 1.50.
                        string displayName  = associatedPriceObjects[i].minimumOrderQuantity.ToStringEx() + " @ " + string.Format("{0:0.00###}", associatedPriceObjects[i].unitPrice);
                        this.priceQuantityCompareGauge.Add(displayName, associatedPriceObjects[i].unitPrice, clrArr[i]);
                    }
                }
            }
            #endregion
        }

        /// <summary>
        /// Only the MOQ, stock, part-number and gauge controls change here; the radio button and
        /// price labels are not touched.
        /// </summary>
        public void ConfigureControls()
        {
            if (this.ControlExtended)
            {
                // Extended mode asks the owner row for 128 units of height; compact mode asks for
                // 20.
                this.ownerSubItem.minimumHeight             = 128;

                this.moqLabel.visible                       = true;
                this.stockLabel.visible                     = true;
                this.partNumberLabel.visible                = true;
                
                this.priceQuantityCompareGauge.visible      = true;
            }

            else
            {
                this.ownerSubItem.minimumHeight             = 20;

                this.moqLabel.visible                       = false;
                this.stockLabel.visible                     = false;
                this.partNumberLabel.visible                = false;
                
                this.priceQuantityCompareGauge.visible      = false;
            }
        }

        #endregion

        #region Event handling

        private void selectedPurchaseRadioButton_MouseEvent(MouseEventArgs mouseEventArgs, bool buttonDownNotUp)
        {
            // Acts on any event with a click count, whether the button went down or up.
            if (mouseEventArgs.Clicks > 0)
            {
                WinUIGlobalLibrary.AlnevioBusy();

                // Suspended for UI synching (otherwise the whole damn window would have to be refreshed on each click!)
                this.SelectedPurchaseInfoObject.SuspendExternalUpdateEvents();
                // The chosen option is handed to its own options object to be made the active
                // purchase.
                this.SelectedPurchaseInfoObject.associatedPurchaseOptionsObject.UserSetPurchaseInfoObjectActive(this.SelectedPurchaseInfoObject);
                this.SelectedPurchaseInfoObject.ResumeExternalUpdateEvents();
                // These explicit calls come after resuming, so the option and its options object
                // each raise one update once the change is complete.
                this.SelectedPurchaseInfoObject.OnExternalUpdate();
                this.SelectedPurchaseInfoObject.associatedPurchaseOptionsObject.OnExternalUpdate();

                WinUIGlobalLibrary.AlnevioIdle();
            }
        }

        /// <summary>
        /// Opens the selector on a left-button press, picks the option, then disposes of the
        /// dialog.
        /// </summary>
        private void supplierComponentChangeImage_MouseEvent(MouseEventArgs mouseEventArgs, bool buttonDownNotUp)
        {
            // A left-button press only, and only when no dialog is already open.
            if(buttonDownNotUp && mouseEventArgs.Button == MouseButtons.Left && this.supplierPartNumberSelect == null)
            {
                this.supplierPartNumberSelect   = new RadioButtonSelectorDialog();
                string selectedOptionText       = string.Empty;

                if(this.SelectedPurchaseInfoObject != null)
                {
                    selectedOptionText          = this.SelectedPurchaseInfoObject.SummaryInformation();
                }

                // Options are keyed by summary text, so duplicate summaries appear once, with the
                // first option's 16-pixel image; the current choice's summary is preselected, or
                // none if there is no choice.
                this.supplierPartNumberSelect.ConfigureOptions(this.associatedPurchaseInfoObjects.GroupBy(x => x.SummaryInformation()).ToDictionary(x => x.Key, y => y.First().AssociatedImage16), selectedOptionText);
                this.supplierPartNumberSelect.ConfigureLocation();

                // Modal, so the lines below run only after the dialog closes.
                this.supplierPartNumberSelect.ShowDialog();

                WinUIGlobalLibrary.AlnevioBusy();
                // The dialog's selected text decides the new active option; empty text leaves the
                // choice as it was.
                this.OverrideSelectedPurchaseInfoObject(this.supplierPartNumberSelect.selectedText);
                this.SelectedPurchaseInfoObject.OnExternalUpdate();
                this.supplierPartNumberSelect.Dispose();
                // Clearing the field lets the next click open a fresh dialog.
                this.supplierPartNumberSelect = null;
                WinUIGlobalLibrary.AlnevioIdle();
            }
        }

        #endregion

        /// <summary>
        /// Static initialisers run in textual order, so the origin values must stay above the
        /// fields that read them or those fields would see zero.
        /// </summary>
        private static int UI_ORIGIN_X = 10;
        private static int UI_ORIGIN_Y = 6;

        private static int UI_RADIO_BTN_X = WinUIGlobalLibrary.NormalisedPositionX(UI_ORIGIN_X, 10);
        private static int UI_RADIO_BTN_Y = WinUIGlobalLibrary.NormalisedPositionY(UI_ORIGIN_Y, UI_ORIGIN_Y);
        private static int UI_RADIO_BTN_W = WinUIGlobalLibrary.NormalisedWidth(10);
        private static int UI_RADIO_BTN_H = WinUIGlobalLibrary.NormalisedHeight(10);

        private static int UI_TOTAL_PRICE_X = WinUIGlobalLibrary.NormalisedPositionX(UI_ORIGIN_X, 28);
        private static int UI_TOTAL_PRICE_Y = WinUIGlobalLibrary.NormalisedPositionY(UI_ORIGIN_Y, UI_ORIGIN_Y);
        
        private static int UI_UNIT_PRICE_X = WinUIGlobalLibrary.NormalisedPositionX(UI_ORIGIN_X, 120);
        private static int UI_UNIT_PRICE_Y = WinUIGlobalLibrary.NormalisedPositionY(UI_ORIGIN_Y, UI_ORIGIN_Y);

        private static int UI_MOQ_X = WinUIGlobalLibrary.NormalisedPositionX(UI_ORIGIN_X, 10);
        /// <summary>
        /// Rows below the top line sit at offsets of 20, 40 and 62 from the origin.
        /// </summary>
        private static int UI_MOQ_Y = WinUIGlobalLibrary.NormalisedPositionY(UI_ORIGIN_Y, UI_ORIGIN_Y + 20);

        private static int UI_STOCK_X = WinUIGlobalLibrary.NormalisedPositionX(UI_ORIGIN_X, 90);
        private static int UI_STOCK_Y = WinUIGlobalLibrary.NormalisedPositionY(UI_ORIGIN_Y, UI_ORIGIN_Y + 20);

        private static int UI_PART_NUMBER_X = WinUIGlobalLibrary.NormalisedPositionX(UI_ORIGIN_X, 10);
        private static int UI_PART_NUMBER_Y = WinUIGlobalLibrary.NormalisedPositionY(UI_ORIGIN_Y, UI_ORIGIN_Y + 40);

        private static int UI_SUP_COMP_SEL_X = WinUIGlobalLibrary.NormalisedPositionX(UI_ORIGIN_X, 160);
        private static int UI_SUP_COMP_SEL_Y = WinUIGlobalLibrary.NormalisedPositionY(UI_ORIGIN_Y, UI_ORIGIN_Y + 40);

        private static int UI_COMP_GAUGE_X = WinUIGlobalLibrary.NormalisedPositionX(UI_ORIGIN_X, 10);
        private static int UI_COMP_GAUGE_Y = WinUIGlobalLibrary.NormalisedPositionY(UI_ORIGIN_Y, UI_ORIGIN_Y + 62);
        private static int UI_COMP_GAUGE_W = WinUIGlobalLibrary.NormalisedWidth(160);
        private static int UI_COMP_GAUGE_H = WinUIGlobalLibrary.NormalisedHeight(54);
    }
}
