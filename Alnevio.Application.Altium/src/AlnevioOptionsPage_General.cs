/*
 * Moves the general settings between the shared AlnevioPreferences values and the page's controls,
 * using the OptionsForm overrides. SetStateControlsImpl clears the modified state, fills each
 * control from preferences, and then rebinds the subscription and currency combos. GetModifiedImpl
 * compares trimmed control values against preferences, and GetStateControlsImpl writes them back
 * and activates the selected subscription. The two login buttons write their credentials into
 * preferences straight away and reconnect, so those fields can change before Apply. The service
 * health list and its context menu are built once, in the constructor.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using Alnevio.Platform.Analyser;
using Alnevio.Platform.Core;
using Alnevio.Platform.Cloud;
using Alnevio.Platform.Resources;
using Alnevio.Platform.WinUI;
using DXP;
using Nevron.UI.WinForm.Controls;
using Nevron.UI;
using Nevron.GraphicsCore;

namespace Alnevio.Application.Altium
{
    /// <summary>
    /// General options page: account login, subscription, currency, analysis options, proxy, hosted
    /// and network vault settings, and service health.
    /// </summary>
    public class AlnevioOptionsPage_General : OptionsForm
    {
        #region variables/constants

        /// <summary>
        /// Created with the page and docked into serviceConnectionStatusPanel by the constructor.
        /// Its rows are the connection objects present at construction.
        /// </summary>
        readonly AlnevioTreeList serviceHealthTreeList = new AlnevioTreeList();

        /// <summary>
        /// Created by the constructor through settingsContextMenu. The click handler tells the two
        /// commands apart by reference, so they must be these same instances.
        /// </summary>
        AlnevioNCommand settingsSelectAll;
        AlnevioNCommand settingsDeselectAll;

        /// <summary>
        /// Raises CommandClick for both commands. Which tree list it acts on comes from its
        /// associatedTreeList, not from this page.
        /// </summary>
        readonly AlnevioNContextMenu settingsContextMenu = new AlnevioNContextMenu();

        /// <summary>
        /// Reused on every currency load. LoadCurrenyData replaces its DataSource rather than
        /// creating a new source, so the combo stays bound to this object.
        /// </summary>
        private BindingSource currencyBindingSource = new BindingSource();

        /// <summary>
        /// Reused on every subscription load, like the currency source. LoadSubscriptionData swaps
        /// in a freshly sorted list each time.
        /// </summary>
        private BindingSource subscriptionBindingSource = new BindingSource();

        #endregion

        #region constructors

        public AlnevioOptionsPage_General()
        {
            // Every control used below is created here, so this call must come before anything
            // that touches a control field.
            InitializeComponent();
            try
            {
                //serviceHealthTreeList
                serviceHealthTreeList.Dock = DockStyle.Fill;
                // The tree list calls this delegate back to get its image columns and the function
                // that picks each row's image.
                serviceHealthTreeList.getImageColumnDefintions = GetImageColumnDefintions;
                serviceHealthTreeList.CreateListColumns(typeof(ServiceConnectionObject), ServiceConnectionObject.dataSourceRendition, false, GetType());
                serviceHealthTreeList.ConfigureColumnHeaders(typeof(ServiceConnectionObject));
                // The list only becomes visible once it is added to the panel that the designer
                // placed inside the Service Health section.
                serviceConnectionStatusPanel.Controls.Add(serviceHealthTreeList);
                // The health list is filled once, here, from the connection objects that exist at
                // construction. Nothing else on this page reloads it.
                serviceHealthTreeList.ClearAllNodes();
                serviceHealthTreeList.AddAtomicObjects(ConnectionManager.AllServiceConnectionObjects, ServiceConnectionObject.dataSourceRendition, false);

                //settingsContextMenu;
                settingsSelectAll = settingsContextMenu.CreateCommand(ImageLibrary.transparent16, "Select All");
                // Both commands use the transparent image, so the menu shows text with no icon.
                settingsDeselectAll = settingsContextMenu.CreateCommand(ImageLibrary.transparent16, "Deselect All");

                //wire up events
                settingsContextMenu.CommandClick += settingsContextMenu_CommandClick;
                // Both Format handlers set the text shown for each item, so the combos show
                // composed strings rather than the plain DisplayMember value.
                preferredCurrencyComboBox.Format += preferredCurrencyComboBox_Format;
                subscriptionComboBox.Format += subscriptionComboBox_Format;
                // Keeps the two detail boxes in step with whatever the user picks from the
                // subscription combo.
                subscriptionComboBox.SelectedValueChanged += subscriptionComboBox_SelectedValueChanged;
                // These two handlers are wired here. The other buttons are wired in
                // InitializeComponent.
                networkVaultLoginButton.Click += networkVaultLoginButton_Click;
                connectToNetworkVaultCheckBox.CheckedChanged += connectToNetworkVaultCheckBox_CheckedChanged;

                // Sets the enabled state for the initial checkbox value. The CheckedChanged
                // handler wired above handles later changes, including the one made in
                // SetStateControlsImpl.
                ConfigureVaultNetworkControls();
            }
            catch (Exception specific)
            {
                // Constructor failures are reported and swallowed, so the page can open with some
                // events or lists left unset.
                ExceptionHandler.ReportSoftException(new ExceptionData { exceptionCode = ExceptionCode.EXCEPTION_OPTIONS_PANEL_INIT, associatedException = specific });
            }
        }


        /// <summary>
        /// Supplies the single status image column for the health list, paired with the delegate
        /// that picks each row's image.
        /// </summary>
        List<Tuple<AlnevioNTreeListImageColumn, AlnevioTreeList.GetImageForImageColumnDelegate>> GetImageColumnDefintions()
        {
            // A new column and list are built on each call, so nothing is cached between calls.
            var returnValue = new List<Tuple<AlnevioNTreeListImageColumn, AlnevioTreeList.GetImageForImageColumnDelegate>>();
            var serviceConnectionStatusColumn = new AlnevioNTreeListImageColumn(serviceHealthTreeList, false);
            serviceConnectionStatusColumn.Name = "serviceConnectionStatusColumn";
            // Pairs the column with GetConnectionStatus, which the tree list then calls once for
            // each row to get that row's image.
            returnValue.Add(new Tuple<AlnevioNTreeListImageColumn, AlnevioTreeList.GetImageForImageColumnDelegate>(serviceConnectionStatusColumn, GetConnectionStatus));
            return returnValue;
        }

        Image GetConnectionStatus(AtomicObject atomicObject)
        {
            // Only service connection rows have a status. Other rows get a transparent image so
            // the column stays blank instead of failing on the cast.
            if (atomicObject.GetType().IsTypeDerivedFromType(typeof(ServiceConnectionObject)))
            {
                // The status image comes from the connection object itself, so this page does no
                // mapping from state to picture.
                return ((ServiceConnectionObject)atomicObject).GetConnectionStatus();
            }
            else
            {
                return ImageLibrary.transparent16;
            }
        }

        /// <summary>
        /// Select All and Deselect All set the check state of every node in the tree list the menu
        /// is associated with.
        /// </summary>
        void settingsContextMenu_CommandClick(object sender, CommandEventArgs e)
        {
            // The match is by reference against the stored command fields. Any other command that
            // raises CommandClick is ignored.
            if (e.Command == settingsSelectAll)
            {
                //sequence nodes
                settingsContextMenu.associatedTreeList.ConfigureNodeCheckStates(true);
            }
            else if (e.Command == settingsDeselectAll)
            {
                //sequence nodes
                settingsContextMenu.associatedTreeList.ConfigureNodeCheckStates(false);
            }
        }

        void preferredCurrencyComboBox_Format(object sender, ListControlConvertEventArgs e)
        {
            // Shows the acronym, six spaces and then the name, e.g. "EUR" and "Euro" give "EUR
            // Euro". This overrides DisplayMember, while the list stays sorted by name rather than
            // acronym.
            e.Value = ((AlnevioExchangeRate)e.ListItem).Acronym + ("      " + ((AlnevioExchangeRate)e.ListItem).CurrencyName);
        }

        /// <summary>
        /// Binds the supported currencies sorted by name, then selects the stored preferred
        /// currency when it is present.
        /// </summary>
        public void LoadCurrenyData()
        {
            // When the list is null the combo stays unbound. SelectedItem is then null, so the
            // currency is neither compared in GetModifiedImpl nor saved.
            if (EnumerationLibrary.SupportedCurrencies != null)
            {
                // A failure while binding or selecting is reported under the currency code, and
                // the combo may be left bound with no stored selection.
                try
                {
                    // ToList takes a snapshot. Later changes to SupportedCurrencies do not appear
                    // until this method runs again.
                    currencyBindingSource.DataSource = EnumerationLibrary.SupportedCurrencies.OrderBy(x => x.CurrencyName).ToList();
                    preferredCurrencyComboBox.DisplayMember = "CurrencyName";
                    preferredCurrencyComboBox.ValueMember = "Acronym";
                    preferredCurrencyComboBox.DataSource = currencyBindingSource;
                    // If the stored currency is not in the list, the combo keeps the selection
                    // binding gave it. GetModifiedImpl then reports a change, and saving stores
                    // that item's acronym.
                    if (EnumerationLibrary.SupportedCurrencies.Any(x => x.Acronym == AlnevioPreferences.PreferredCurrency.ToStringEx()))
                    {
                        // This searches the bound Items instead of SupportedCurrencies, so the
                        // object assigned to SelectedItem is one the combo actually holds.
                        foreach (AlnevioExchangeRate currency in preferredCurrencyComboBox.Items)
                        {
                            if (currency.Acronym == AlnevioPreferences.PreferredCurrency.ToStringEx())
                            {
                                // Stops at the first match. If two entries share an acronym, the
                                // earlier one by name is chosen.
                                preferredCurrencyComboBox.SelectedItem = currency;
                                break;
                            }
                        }
                    }
                }
                catch (Exception specific)
                {
                    // The error is reported and not rethrown, so SetStateControlsImpl continues
                    // and the page still opens.
                    ExceptionHandler.ReportSoftException(new ExceptionData { exceptionCode = ExceptionCode.EXCEPTION_OPTIONS_PANEL_LOADING_CURRENCIES, associatedException = specific });
                }
            }
        }


        void subscriptionComboBox_Format(object sender, ListControlConvertEventArgs e)
        {
            // The cast assumes that every bound item is an AlnevioVaultSubscriptionDetail, which
            // holds because only that list is bound here.
            var item = (AlnevioVaultSubscriptionDetail)e.ListItem;
            // Appends the service description in brackets only when SubscriptionType has a value.
            // For example, server "srv" becomes "srv   [description]".
            e.Value = item.ServerName + (item.SubscriptionType != null ? "   [" + CloudConfigurationManager.supportedServiceDescription[item.SubscriptionType.Value] + "]" : string.Empty);
        }

        void subscriptionComboBox_SelectedValueChanged(object sender, EventArgs e)
        {
            // SelectedItem can be null when the list is empty or being rebound, so the details are
            // left as they are.
            if (subscriptionComboBox.SelectedItem != null)
            {
                var vaultSubscriptionDetail = (AlnevioVaultSubscriptionDetail)subscriptionComboBox.SelectedItem;
                // Shows the summaries for the picked item at once, before Apply, even though
                // preferences are unchanged until GetStateControlsImpl runs.
                LoadSelectedSubscriptionDetails(vaultSubscriptionDetail);
            }
        }

        /// <summary>
        /// Binds the active vault subscriptions sorted by server name, then selects the active one
        /// when it is present.
        /// </summary>
        private void LoadSubscriptionData()
        {
            // A failure anywhere in the binding, selection or detail fill is reported under the
            // subscription code and leaves the combo partly loaded.
            try
            {
                // Setting DataSource can raise SelectedValueChanged and fill the detail boxes from
                // the first sorted item. The selection loop and the call to
                // LoadSelectedSubscriptionDetails below then overwrite that.
                subscriptionBindingSource.DataSource = CloudConfigurationManager.AllActiveVaultSubscriptionDetails.OrderBy(x => x.ServerName).ToList();
                subscriptionComboBox.DisplayMember = "ServerName";
                // SelectedValue is not read on this page. Selection and saving work through
                // SelectedItem and ServerName.
                subscriptionComboBox.ValueMember = "TagOfSubscription";
                subscriptionComboBox.DataSource = subscriptionBindingSource;
                // With no active subscription, no item is chosen explicitly and the combo keeps
                // whatever binding selected.
                if (CloudConfigurationManager.ActiveVaultSubscriptionDetail != null)
                {
                    // ServerName is used as the subscription key. It is stored in
                    // SubscriptionIdentifier on save, so if two subscriptions share a name, the
                    // first in sorted order is selected.
                    if (CloudConfigurationManager.AllActiveVaultSubscriptionDetails.Any(x => x.ServerName == CloudConfigurationManager.ActiveVaultSubscriptionDetail.ServerName))
                    {
                        // Items is searched so that the selected object is one of the bound,
                        // sorted entries.
                        foreach (AlnevioVaultSubscriptionDetail item in subscriptionComboBox.Items)
                        {
                            if (item.ServerName == CloudConfigurationManager.ActiveVaultSubscriptionDetail.ServerName)
                            {
                                subscriptionComboBox.SelectedItem = item;
                                break;
                            }
                        }
                    }
                }
                // This runs even when no combo item matched, so the detail boxes always show the
                // active subscription, or the placeholder text when it is null, whatever item the
                // combo ends up on.
                LoadSelectedSubscriptionDetails(CloudConfigurationManager.ActiveVaultSubscriptionDetail);
            }
            catch (Exception specific)
            {
                // Reported and not rethrown, so currency loading still runs after this in
                // SetStateControlsImpl.
                ExceptionHandler.ReportSoftException(new ExceptionData { exceptionCode = ExceptionCode.EXCEPTION_OPTIONS_PANEL_LOADING_SUBSCRIPTIONS, associatedException = specific });
            }
        }

        /// <summary>
        /// A null detail fills both boxes with "unavailable" text instead of leaving stale
        /// summaries.
        /// </summary>
        private void LoadSelectedSubscriptionDetails(AlnevioVaultSubscriptionDetail vaultSubscriptionDetail)
        {
            // Both summaries come from the same detail object, so the subscription box and the
            // server box always describe one subscription.
            if (vaultSubscriptionDetail != null)
            {
                subscriptionDetailsTextBox.Text = vaultSubscriptionDetail.GetSubscriptionSummary();
                vaultDetailsTextBox.Text = vaultSubscriptionDetail.GetHostedVaultSummary();
            }
            else
            {
                subscriptionDetailsTextBox.Text = "Subscription details unavailable";
                vaultDetailsTextBox.Text = "Server details unavailable";
            }
        }

        /// <summary>
        /// Every network vault input and the login button follow the checkbox, so they cannot be
        /// used while the checkbox is clear.
        /// </summary>
        private void ConfigureVaultNetworkControls()
        {
            // This only enables or disables the controls. The address and credentials are still
            // saved and compared while they are disabled.
            networkVaultAddressTextBox.Enabled = connectToNetworkVaultCheckBox.Checked;
            networkVaultUserNameTextBox.Enabled = connectToNetworkVaultCheckBox.Checked;
            networkVaultPasswordTextBox.Enabled = connectToNetworkVaultCheckBox.Checked;
            networkVaultLoginButton.Enabled = connectToNetworkVaultCheckBox.Checked;
        }

        #endregion

        #region implementation of abstracts

        /// <summary>
        /// Copies every control value into preferences. A currency or subscription is applied only
        /// when one is selected.
        /// </summary>
        protected override void GetStateControlsImpl()
        {
            // Preferences are written one at a time. If one assignment throws, the earlier ones
            // stay saved and the later ones are skipped.
            try
            {
                //variables
                AlnevioPreferences.NoSuggestionQueryWithAlnevioID = noSuggestionQueryWithAlnevioIDCheckBox.Checked;
                // Both user names and passwords are trimmed before saving, so leading or trailing
                // spaces are dropped from passwords too.
                AlnevioPreferences.AlnevioUserName = textBoxUName.Text.Trim();
                AlnevioPreferences.AlnevioUserPassword = textBoxPwd.Text.Trim();
                AlnevioPreferences.UseCategoryTaxonomyPartAcquisition = folderTaxonomyForPartAcquisitionCheckBox.Checked;
                // Stored as it stands, independent of the address and credentials stored in the
                // following lines.
                AlnevioPreferences.UseNetworkVault = connectToNetworkVaultCheckBox.Checked;
                AlnevioPreferences.NetworkVaultAddress = networkVaultAddressTextBox.Text.Trim();
                AlnevioPreferences.NetworkVaultUserName = networkVaultUserNameTextBox.Text.Trim();
                AlnevioPreferences.NetworkVaultUserPassword = networkVaultPasswordTextBox.Text.Trim();
                AlnevioPreferences.SyncAnalysisStatusOnOpen = syncOnOpenCheckBox.Checked;
                AlnevioPreferences.UseProxyServer = useProxyServerCheckBox.Checked;
                // With no currency selected, the stored preference is left unchanged.
                if (preferredCurrencyComboBox.SelectedItem != null)
                {
                    // Only the acronym is stored, for example "EUR". LoadCurrenyData compares
                    // against that acronym when the page is filled again.
                    AlnevioPreferences.PreferredCurrency = ((AlnevioExchangeRate)preferredCurrencyComboBox.SelectedItem).Acronym;
                }
                // With no selection the stored subscription is left as it is. Otherwise the
                // identifier is saved first because it is the argument that activates the
                // subscription.
                if (subscriptionComboBox.SelectedItem != null)
                {
                    AlnevioPreferences.SubscriptionIdentifier = ((AlnevioVaultSubscriptionDetail)subscriptionComboBox.SelectedItem).ServerName;
                    // Activation receives the server name just saved. The same name is what
                    // LoadSubscriptionData matches on when the page reloads.
                    CloudConfigurationManager.ConfigureActiveSubscription(AlnevioPreferences.SubscriptionIdentifier);
                }
            }
            catch (Exception specific)
            {
                // Reported and not rethrown, so the caller cannot tell that the save was only
                // partial.
                ExceptionHandler.ReportSoftException(new ExceptionData { exceptionCode = ExceptionCode.EXCEPTION_OPTIONS_GET_STATE_CTRL_IMPL, associatedException = specific });
            }
        }

        /// <summary>
        /// Fills every control from the stored preferences, then rebinds the subscription and
        /// currency lists.
        /// </summary>
        protected override void SetStateControlsImpl()
        {
            // A failure here is reported, and the controls keep whatever values were assigned
            // before it.
            try
            {
                // Modified state is reset before the controls are refilled from preferences.
                ClearModified();
                var supplierObjects = new List<GenericObject>();
                EnumerationLibrary.cloudSupplierEnumVals.GetSimpleDefintion().Values.ToList().ForEach(x =>
                {
                    supplierObjects.Add(new GenericObject(x));
                });
                // Each control takes its value directly from the preference that
                // GetStateControlsImpl writes back and GetModifiedImpl compares.
                noSuggestionQueryWithAlnevioIDCheckBox.Checked = AlnevioPreferences.NoSuggestionQueryWithAlnevioID;
                textBoxUName.Text = AlnevioPreferences.AlnevioUserName;
                textBoxPwd.Text = AlnevioPreferences.AlnevioUserPassword;
                folderTaxonomyForPartAcquisitionCheckBox.Checked = AlnevioPreferences.UseCategoryTaxonomyPartAcquisition;
                connectToNetworkVaultCheckBox.Checked = AlnevioPreferences.UseNetworkVault;
                networkVaultAddressTextBox.Text = AlnevioPreferences.NetworkVaultAddress;
                networkVaultUserNameTextBox.Text = AlnevioPreferences.NetworkVaultUserName;
                networkVaultPasswordTextBox.Text = AlnevioPreferences.NetworkVaultUserPassword;
                syncOnOpenCheckBox.Checked = AlnevioPreferences.SyncAnalysisStatusOnOpen;
                useProxyServerCheckBox.Checked = AlnevioPreferences.UseProxyServer;
                // Subscriptions load before currencies. Each catches its own exceptions, so a
                // failure in one does not stop the other.
                LoadSubscriptionData();
                LoadCurrenyData();
            }
            catch (Exception specific)
            {
                ExceptionHandler.ReportSoftException(new ExceptionData { exceptionCode = ExceptionCode.EXCEPTION_OPTIONS_SET_STATE_CTRL_IMPL, associatedException = specific });
            }
        }

        /// <summary>
        /// Reports whether any control differs from its stored preference. Each comparison is ORed
        /// in, so one difference is enough for true.
        /// </summary>
        protected override bool GetModifiedImpl()
        {
            // Starts false, so a page with no differences, or one that throws before the first
            // comparison, reports no changes.
            var returnValue = false;
            try
            {
                // Text fields are compared trimmed, the same way GetStateControlsImpl stores them,
                // so whitespace-only edits do not count as changes. If an exception occurs, only
                // the comparisons already made count toward the result.
                returnValue |= AlnevioPreferences.NoSuggestionQueryWithAlnevioID != noSuggestionQueryWithAlnevioIDCheckBox.Checked;
                returnValue |= AlnevioPreferences.AlnevioUserName != textBoxUName.Text.Trim();
                returnValue |= AlnevioPreferences.AlnevioUserPassword != textBoxPwd.Text.Trim();
                returnValue |= AlnevioPreferences.UseCategoryTaxonomyPartAcquisition != folderTaxonomyForPartAcquisitionCheckBox.Checked;
                returnValue |= AlnevioPreferences.UseNetworkVault != connectToNetworkVaultCheckBox.Checked;
                returnValue |= AlnevioPreferences.NetworkVaultAddress != networkVaultAddressTextBox.Text.Trim();
                returnValue |= AlnevioPreferences.NetworkVaultUserName != networkVaultUserNameTextBox.Text.Trim();
                returnValue |= AlnevioPreferences.NetworkVaultUserPassword != networkVaultPasswordTextBox.Text.Trim();
                returnValue |= AlnevioPreferences.SyncAnalysisStatusOnOpen != syncOnOpenCheckBox.Checked;
                returnValue |= AlnevioPreferences.UseProxyServer != useProxyServerCheckBox.Checked;
                // With no currency selected nothing is compared, matching GetStateControlsImpl,
                // which saves nothing in that case.
                if (preferredCurrencyComboBox.SelectedItem != null)
                {
                    returnValue |= AlnevioPreferences.PreferredCurrency != ((AlnevioExchangeRate)preferredCurrencyComboBox.SelectedItem).Acronym;
                }
                if (subscriptionComboBox.SelectedItem != null)
                {
                    // The comparison is by server name, the same key that GetStateControlsImpl
                    // stores in SubscriptionIdentifier.
                    returnValue |= AlnevioPreferences.SubscriptionIdentifier != ((AlnevioVaultSubscriptionDetail)subscriptionComboBox.SelectedItem).ServerName;
                }
            }
            catch (Exception specific)
            {
                ExceptionHandler.ReportSoftException(new ExceptionData { exceptionCode = ExceptionCode.EXCEPTION_OPTIONS_GET_MODIFIED_IMPL, associatedException = specific });
            }
            return returnValue;
        }

        protected override int GetNotificationCodeImpl()
        {
            // A fixed code is returned whatever changed on the page.
            return 1023;
        }

        #endregion

        #region handlers

        /// <summary>
        /// Logs in with the typed credentials at once, without Apply, reconnects the services,
        /// reloads the subscriptions and reports the resulting state in a message box.
        /// </summary>
        private void alnevioLoginButton_Click(object sender, EventArgs e)
		{
            // Credentials go straight into preferences before Apply. This lets the reconnect use
            // them, and it also means GetModifiedImpl no longer sees these two fields as changed.
            AlnevioPreferences.AlnevioUserName = textBoxUName.Text.Trim();
            AlnevioPreferences.AlnevioUserPassword = textBoxPwd.Text.Trim();
            // Disconnect first so the connect that follows uses the new credentials rather than
            // keeping an existing session.
            ConnectionManager.DisconnectAlnevioRelatedServices();
            ConnectionManager.ConnectAlnevioRelatedServices();
            // Reload after reconnecting so the subscription list and details match the account
            // just logged in.
            LoadSubscriptionData();
            // The state is read after the reconnect, so the message reflects the new credentials.
            var serviceState = ConnectionManager.GetAlnevioServicesConnectionState();
            if (serviceState == ServiceConnectionObject.E_ConnectionState.connected)
            {
                AlnevioMessageBox.Show("Login successful. You are connected to Alnevio services.", "Login Successful", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
            }
            else if (serviceState == ServiceConnectionObject.E_ConnectionState.error_credentials)
            {
                // Only a credentials error gets its own message. Every other state that is not
                // connected is reported as a connection problem.
                AlnevioMessageBox.Show("Invalid username/password combination. Please re-check and try again.", "Unable To Login", MessageBoxButtons.OK, MessageBoxIcon.Hand);
            }
            else
            {
                AlnevioMessageBox.Show("Could not connect to Alnevio services. Please check you have a working internet connection and try again.", "Unable To Connect", MessageBoxButtons.OK, MessageBoxIcon.Hand);
            }
		}

        /// <summary>
        /// Opens the vault configuration dialog modally for a new, empty project model object. The
        /// dialog result is not used.
        /// </summary>
        private void editConfigSettingsButton_Click(object sender, EventArgs e)
        {
            try
            {
                var vaultConfigurationDialog = new VaultConfigurationDialog(new DesignProjectModelObject());
                // ShowDialog blocks until the dialog closes, so the options page stays inactive
                // meanwhile.
                vaultConfigurationDialog.ShowDialog();
            }
            catch (Exception specific)
            {
                ExceptionHandler.ReportSoftException(new ExceptionData { exceptionCode = ExceptionCode.EXCEPTION_ERROR_OPENING_VAULT_CONFIGURATION, associatedException = specific });
            }
        }

        /// <summary>
        /// Saves the network vault settings into preferences before Apply, then forces a new
        /// connection attempt using them.
        /// </summary>
        private void networkVaultLoginButton_Click(object sender, EventArgs e)
        {
            //variables
            AlnevioPreferences.UseNetworkVault = connectToNetworkVaultCheckBox.Checked;
            AlnevioPreferences.NetworkVaultAddress = networkVaultAddressTextBox.Text.Trim();
            AlnevioPreferences.NetworkVaultUserName = networkVaultUserNameTextBox.Text.Trim();
            AlnevioPreferences.NetworkVaultUserPassword = networkVaultPasswordTextBox.Text.Trim();
            // The existing connection is dropped first, so the forced attempt below opens a new
            // one with the values just saved.
            VaultGlobal.PrivateNetworkVaultConnector.DisconnectVault();
            // Only success shows a message here; a failed attempt shows nothing from this method.
            if (VaultGlobal.PrivateNetworkVaultConnector.IsVaultConnectedAttemptConnect(forceConnectAttempt: true, reportConnectionError: true))
            {
                AlnevioMessageBox.Show("Login successful. You are connected to the Network Vault.", "Network Vault Connected", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
            }
        }

        /// <summary>
        /// Runs the vault to ID mapping synchronisation on the UI thread, between busy and idle
        /// states.
        /// </summary>
        private void reIndexButton_Click(object sender, EventArgs e)
        {
            try
            {
                // The busy state brackets the synchronisation so the tool shows activity while
                // re-indexing runs.
                WinUIGlobalLibrary.AlnevioBusy();
                // A new synchronisation object is created for each click, so no state carries over
                // between runs.
                var vaultSynchronisation = new VaultSynchronisation();
                vaultSynchronisation.SynchronisePrivateVaultToAlnevioIDMappings();
            }
            catch (Exception specific)
            {
                ExceptionHandler.ReportSoftException(new ExceptionData { exceptionCode = ExceptionCode.EXCEPTION_FORCING_VAULT_REINDEX, associatedException = specific });
            }
            finally
            {
                // In finally, so the idle state comes back even when synchronisation throws.
                WinUIGlobalLibrary.AlnevioIdle();
            }
        }

        private void connectToNetworkVaultCheckBox_CheckedChanged(object sender, EventArgs e)
        {
            // Runs for every change of the checkbox, including the assignment made in
            // SetStateControlsImpl.
            ConfigureVaultNetworkControls();
        }

        /// <summary>
        /// Opens the web page for subscription settings. A failure is reported and the page stays
        /// open.
        /// </summary>
        private void configureOnWebButton_Click(object sender, EventArgs e)
        {
            try
            {
                WinUIGlobalLibrary.JumpToSmartPartsSubscriptionConfiguration();
            }
            catch (Exception specific)
            {
                ExceptionHandler.ReportSoftException(new ExceptionData { exceptionCode = ExceptionCode.EXCEPTION_CONFIGURING_ON_WEB, associatedException = specific });
            }
        }

        #endregion

        /// <summary>
        /// The components container is disposed only when disposing is true and the container
        /// exists. The base class then releases the form itself.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
			if (disposing && components != null)
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		#region Designer generated code

		/// <summary>
		/// Designer layout: nine grouper sections inside a scrolling form, with click handlers
		/// wired for four buttons. The network vault login button and checkbox are wired in the
		/// constructor instead.
		/// </summary>
		private void InitializeComponent()
        {
            this.alnevioGrouperGradient7 = new Alnevio.Platform.WinUI.AlnevioGrouperGradient();
            this.serviceConnectionStatusPanel = new System.Windows.Forms.Panel();
            this.alnevioGrouperGradient6 = new Alnevio.Platform.WinUI.AlnevioGrouperGradient();
            this.label5 = new System.Windows.Forms.Label();
            this.editConfigSettingsButton = new System.Windows.Forms.Button();
            this.label10 = new System.Windows.Forms.Label();
            this.reIndexButton = new System.Windows.Forms.Button();
            this.alnevioGrouperGradient5 = new Alnevio.Platform.WinUI.AlnevioGrouperGradient();
            this.networkVaultAddressTextBox = new System.Windows.Forms.TextBox();
            this.label9 = new System.Windows.Forms.Label();
            this.connectToNetworkVaultCheckBox = new System.Windows.Forms.CheckBox();
            this.networkVaultLoginButton = new System.Windows.Forms.Button();
            this.networkVaultUserNameTextBox = new System.Windows.Forms.TextBox();
            this.label7 = new System.Windows.Forms.Label();
            this.networkVaultPasswordTextBox = new System.Windows.Forms.MaskedTextBox();
            this.label8 = new System.Windows.Forms.Label();
            this.alnevioGrouperGradient4 = new Alnevio.Platform.WinUI.AlnevioGrouperGradient();
            this.folderTaxonomyForPartAcquisitionCheckBox = new System.Windows.Forms.CheckBox();
            this.vaultDetailsTextBox = new System.Windows.Forms.TextBox();
            this.label6 = new System.Windows.Forms.Label();
            this.alnevioGrouperGradient3 = new Alnevio.Platform.WinUI.AlnevioGrouperGradient();
            this.label12 = new System.Windows.Forms.Label();
            this.subscriptionComboBox = new System.Windows.Forms.ComboBox();
            this.subscriptionDetailsTextBox = new System.Windows.Forms.TextBox();
            this.label11 = new System.Windows.Forms.Label();
            this.alnevioLoginButton = new System.Windows.Forms.Button();
            this.textBoxUName = new System.Windows.Forms.TextBox();
            this.label2 = new System.Windows.Forms.Label();
            this.textBoxPwd = new System.Windows.Forms.MaskedTextBox();
            this.label3 = new System.Windows.Forms.Label();
            this.alnevioGrouperGradient2 = new Alnevio.Platform.WinUI.AlnevioGrouperGradient();
            this.syncOnOpenCheckBox = new System.Windows.Forms.CheckBox();
            this.noSuggestionQueryWithAlnevioIDCheckBox = new System.Windows.Forms.CheckBox();
            this.alnevioGrouperGradient1 = new Alnevio.Platform.WinUI.AlnevioGrouperGradient();
            this.label4 = new System.Windows.Forms.Label();
            this.preferredCurrencyComboBox = new System.Windows.Forms.ComboBox();
            this.alnevioGrouperGradient8 = new Alnevio.Platform.WinUI.AlnevioGrouperGradient();
            this.useProxyServerCheckBox = new System.Windows.Forms.CheckBox();
            this.alnevioGrouperGradient9 = new Alnevio.Platform.WinUI.AlnevioGrouperGradient();
            this.configureOnWebButton = new System.Windows.Forms.Button();
            this.label1 = new System.Windows.Forms.Label();
            ((System.ComponentModel.ISupportInitialize)(this.alnevioGrouperGradient7)).BeginInit();
            this.alnevioGrouperGradient7.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.alnevioGrouperGradient6)).BeginInit();
            this.alnevioGrouperGradient6.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.alnevioGrouperGradient5)).BeginInit();
            this.alnevioGrouperGradient5.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.alnevioGrouperGradient4)).BeginInit();
            this.alnevioGrouperGradient4.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.alnevioGrouperGradient3)).BeginInit();
            this.alnevioGrouperGradient3.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.alnevioGrouperGradient2)).BeginInit();
            this.alnevioGrouperGradient2.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.alnevioGrouperGradient1)).BeginInit();
            this.alnevioGrouperGradient1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.alnevioGrouperGradient8)).BeginInit();
            this.alnevioGrouperGradient8.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.alnevioGrouperGradient9)).BeginInit();
            this.alnevioGrouperGradient9.SuspendLayout();
            this.SuspendLayout();
            // 
            // alnevioGrouperGradient7
            // 
            this.alnevioGrouperGradient7.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.alnevioGrouperGradient7.BackColor = System.Drawing.Color.White;
            this.alnevioGrouperGradient7.Controls.Add(this.serviceConnectionStatusPanel);
            this.alnevioGrouperGradient7.FillInfo.Color = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(255)))), ((int)(((byte)(255)))));
            this.alnevioGrouperGradient7.FillInfo.FillStyle = Nevron.UI.WinForm.Controls.FillStyle.Solid_Color;
            this.alnevioGrouperGradient7.FillInfo.HatchStyle = System.Drawing.Drawing2D.HatchStyle.LightUpwardDiagonal;
            this.alnevioGrouperGradient7.FillInfo.SigmaFocus = 1F;
            this.alnevioGrouperGradient7.FillInfo.SmoothingMode = System.Drawing.Drawing2D.SmoothingMode.None;
            this.alnevioGrouperGradient7.FillInfo.TextureMode = Nevron.UI.WinForm.Controls.TextureMode.MotifScale;
            this.alnevioGrouperGradient7.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.alnevioGrouperGradient7.FooterItem.ContentAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.alnevioGrouperGradient7.FooterItem.Enabled = false;
            this.alnevioGrouperGradient7.FooterItem.Text = "Footer";
            this.alnevioGrouperGradient7.FooterItem.Visible = false;
            this.alnevioGrouperGradient7.HeaderFillInfo.Color = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(255)))), ((int)(((byte)(255)))));
            this.alnevioGrouperGradient7.HeaderFillInfo.Gradient1 = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(255)))), ((int)(((byte)(255)))));
            this.alnevioGrouperGradient7.HeaderFillInfo.Gradient2 = System.Drawing.Color.FromArgb(((int)(((byte)(225)))), ((int)(((byte)(225)))), ((int)(((byte)(225)))));
            this.alnevioGrouperGradient7.HeaderFillInfo.GradientAngle = 0F;
            this.alnevioGrouperGradient7.HeaderItem.ImageSize = new Nevron.GraphicsCore.NSize(24, 24);
            this.alnevioGrouperGradient7.HeaderItem.Padding = new Nevron.UI.NPadding(4, 5, 7, 4);
            this.alnevioGrouperGradient7.HeaderItem.Style.FontInfo = new Nevron.UI.NThemeFontInfo("Tahoma", 8.25F, Nevron.GraphicsCore.FontStyleEx.Bold);
            this.alnevioGrouperGradient7.HeaderItem.Style.TextFillStyle = new Nevron.GraphicsCore.NColorFillStyle(new Nevron.GraphicsCore.NArgbColor(255, 0, 0, 0));
            this.alnevioGrouperGradient7.HeaderItem.Style.TextRenderMode = Nevron.UI.TextRenderMode.Antialiased;
            this.alnevioGrouperGradient7.HeaderItem.Text = "Service Health";
            this.alnevioGrouperGradient7.HeaderStrokeInfo.Draw = false;
            this.alnevioGrouperGradient7.Location = new System.Drawing.Point(12, 12);
            this.alnevioGrouperGradient7.Name = "alnevioGrouperGradient7";
            this.alnevioGrouperGradient7.PaletteInheritance = Nevron.UI.WinForm.Controls.PaletteInheritance.System;
            this.alnevioGrouperGradient7.ShadowInfo.Draw = false;
            this.alnevioGrouperGradient7.ShadowInfo.OffsetX = 0;
            this.alnevioGrouperGradient7.ShadowInfo.OffsetY = 0;
            this.alnevioGrouperGradient7.ShadowInfo.Style = Nevron.UI.WinForm.Controls.ShadowStyle.None;
            this.alnevioGrouperGradient7.Size = new System.Drawing.Size(614, 130);
            this.alnevioGrouperGradient7.StrokeInfo.Draw = false;
            this.alnevioGrouperGradient7.TabIndex = 93;
            this.alnevioGrouperGradient7.Text = "alnevioGrouperGradient7";
            // 
            // serviceConnectionStatusPanel
            // 
            this.serviceConnectionStatusPanel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.serviceConnectionStatusPanel.Location = new System.Drawing.Point(0, 25);
            this.serviceConnectionStatusPanel.Name = "serviceConnectionStatusPanel";
            this.serviceConnectionStatusPanel.Padding = new System.Windows.Forms.Padding(3);
            this.serviceConnectionStatusPanel.Size = new System.Drawing.Size(615, 106);
            this.serviceConnectionStatusPanel.TabIndex = 0;
            // 
            // alnevioGrouperGradient6
            // 
            this.alnevioGrouperGradient6.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.alnevioGrouperGradient6.BackColor = System.Drawing.Color.White;
            this.alnevioGrouperGradient6.Controls.Add(this.label5);
            this.alnevioGrouperGradient6.Controls.Add(this.editConfigSettingsButton);
            this.alnevioGrouperGradient6.Controls.Add(this.label10);
            this.alnevioGrouperGradient6.Controls.Add(this.reIndexButton);
            this.alnevioGrouperGradient6.FillInfo.Color = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(255)))), ((int)(((byte)(255)))));
            this.alnevioGrouperGradient6.FillInfo.FillStyle = Nevron.UI.WinForm.Controls.FillStyle.Solid_Color;
            this.alnevioGrouperGradient6.FillInfo.HatchStyle = System.Drawing.Drawing2D.HatchStyle.LightUpwardDiagonal;
            this.alnevioGrouperGradient6.FillInfo.SigmaFocus = 1F;
            this.alnevioGrouperGradient6.FillInfo.SmoothingMode = System.Drawing.Drawing2D.SmoothingMode.None;
            this.alnevioGrouperGradient6.FillInfo.TextureMode = Nevron.UI.WinForm.Controls.TextureMode.MotifScale;
            this.alnevioGrouperGradient6.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.alnevioGrouperGradient6.FooterItem.ContentAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.alnevioGrouperGradient6.FooterItem.Enabled = false;
            this.alnevioGrouperGradient6.FooterItem.Text = "Footer";
            this.alnevioGrouperGradient6.FooterItem.Visible = false;
            this.alnevioGrouperGradient6.HeaderFillInfo.Color = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(255)))), ((int)(((byte)(255)))));
            this.alnevioGrouperGradient6.HeaderFillInfo.Gradient1 = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(255)))), ((int)(((byte)(255)))));
            this.alnevioGrouperGradient6.HeaderFillInfo.Gradient2 = System.Drawing.Color.FromArgb(((int)(((byte)(225)))), ((int)(((byte)(225)))), ((int)(((byte)(225)))));
            this.alnevioGrouperGradient6.HeaderFillInfo.GradientAngle = 0F;
            this.alnevioGrouperGradient6.HeaderItem.ImageSize = new Nevron.GraphicsCore.NSize(24, 24);
            this.alnevioGrouperGradient6.HeaderItem.Padding = new Nevron.UI.NPadding(4, 5, 7, 4);
            this.alnevioGrouperGradient6.HeaderItem.Style.FontInfo = new Nevron.UI.NThemeFontInfo("Tahoma", 8.25F, Nevron.GraphicsCore.FontStyleEx.Bold);
            this.alnevioGrouperGradient6.HeaderItem.Style.TextFillStyle = new Nevron.GraphicsCore.NColorFillStyle(new Nevron.GraphicsCore.NArgbColor(255, 0, 0, 0));
            this.alnevioGrouperGradient6.HeaderItem.Style.TextRenderMode = Nevron.UI.TextRenderMode.Antialiased;
            this.alnevioGrouperGradient6.HeaderItem.Text = "Vault";
            this.alnevioGrouperGradient6.HeaderStrokeInfo.Draw = false;
            this.alnevioGrouperGradient6.Location = new System.Drawing.Point(12, 954);
            this.alnevioGrouperGradient6.Name = "alnevioGrouperGradient6";
            this.alnevioGrouperGradient6.PaletteInheritance = Nevron.UI.WinForm.Controls.PaletteInheritance.System;
            this.alnevioGrouperGradient6.ShadowInfo.Draw = false;
            this.alnevioGrouperGradient6.ShadowInfo.OffsetX = 0;
            this.alnevioGrouperGradient6.ShadowInfo.OffsetY = 0;
            this.alnevioGrouperGradient6.ShadowInfo.Style = Nevron.UI.WinForm.Controls.ShadowStyle.None;
            this.alnevioGrouperGradient6.Size = new System.Drawing.Size(614, 157);
            this.alnevioGrouperGradient6.StrokeInfo.Draw = false;
            this.alnevioGrouperGradient6.TabIndex = 92;
            this.alnevioGrouperGradient6.Text = "alnevioGrouperGradient6";
            // 
            // label5
            // 
            this.label5.AutoSize = true;
            this.label5.Location = new System.Drawing.Point(17, 117);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(72, 13);
            this.label5.TabIndex = 20;
            this.label5.Text = "Configuration";
            // 
            // editConfigSettingsButton
            // 
            this.editConfigSettingsButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.editConfigSettingsButton.Location = new System.Drawing.Point(226, 107);
            this.editConfigSettingsButton.Name = "editConfigSettingsButton";
            this.editConfigSettingsButton.Size = new System.Drawing.Size(373, 32);
            this.editConfigSettingsButton.TabIndex = 21;
            this.editConfigSettingsButton.Text = "Auto-Part Number";
            this.editConfigSettingsButton.UseVisualStyleBackColor = true;
            this.editConfigSettingsButton.Click += new System.EventHandler(this.editConfigSettingsButton_Click);
            // 
            // label10
            // 
            this.label10.AutoSize = true;
            this.label10.Location = new System.Drawing.Point(17, 60);
            this.label10.Name = "label10";
            this.label10.Size = new System.Drawing.Size(83, 13);
            this.label10.TabIndex = 18;
            this.label10.Text = "Search indexing";
            // 
            // reIndexButton
            // 
            this.reIndexButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.reIndexButton.Location = new System.Drawing.Point(226, 50);
            this.reIndexButton.Name = "reIndexButton";
            this.reIndexButton.Size = new System.Drawing.Size(373, 32);
            this.reIndexButton.TabIndex = 19;
            this.reIndexButton.Text = "Force Re-Index";
            this.reIndexButton.UseVisualStyleBackColor = true;
            this.reIndexButton.Click += new System.EventHandler(this.reIndexButton_Click);
            // 
            // alnevioGrouperGradient5
            // 
            this.alnevioGrouperGradient5.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.alnevioGrouperGradient5.BackColor = System.Drawing.Color.White;
            this.alnevioGrouperGradient5.Controls.Add(this.networkVaultAddressTextBox);
            this.alnevioGrouperGradient5.Controls.Add(this.label9);
            this.alnevioGrouperGradient5.Controls.Add(this.connectToNetworkVaultCheckBox);
            this.alnevioGrouperGradient5.Controls.Add(this.networkVaultLoginButton);
            this.alnevioGrouperGradient5.Controls.Add(this.networkVaultUserNameTextBox);
            this.alnevioGrouperGradient5.Controls.Add(this.label7);
            this.alnevioGrouperGradient5.Controls.Add(this.networkVaultPasswordTextBox);
            this.alnevioGrouperGradient5.Controls.Add(this.label8);
            this.alnevioGrouperGradient5.FillInfo.Color = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(255)))), ((int)(((byte)(255)))));
            this.alnevioGrouperGradient5.FillInfo.FillStyle = Nevron.UI.WinForm.Controls.FillStyle.Solid_Color;
            this.alnevioGrouperGradient5.FillInfo.HatchStyle = System.Drawing.Drawing2D.HatchStyle.LightUpwardDiagonal;
            this.alnevioGrouperGradient5.FillInfo.SigmaFocus = 1F;
            this.alnevioGrouperGradient5.FillInfo.SmoothingMode = System.Drawing.Drawing2D.SmoothingMode.None;
            this.alnevioGrouperGradient5.FillInfo.TextureMode = Nevron.UI.WinForm.Controls.TextureMode.MotifScale;
            this.alnevioGrouperGradient5.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.alnevioGrouperGradient5.FooterItem.ContentAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.alnevioGrouperGradient5.FooterItem.Enabled = false;
            this.alnevioGrouperGradient5.FooterItem.Text = "Footer";
            this.alnevioGrouperGradient5.FooterItem.Visible = false;
            this.alnevioGrouperGradient5.HeaderFillInfo.Color = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(255)))), ((int)(((byte)(255)))));
            this.alnevioGrouperGradient5.HeaderFillInfo.Gradient1 = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(255)))), ((int)(((byte)(255)))));
            this.alnevioGrouperGradient5.HeaderFillInfo.Gradient2 = System.Drawing.Color.FromArgb(((int)(((byte)(225)))), ((int)(((byte)(225)))), ((int)(((byte)(225)))));
            this.alnevioGrouperGradient5.HeaderFillInfo.GradientAngle = 0F;
            this.alnevioGrouperGradient5.HeaderItem.ImageSize = new Nevron.GraphicsCore.NSize(24, 24);
            this.alnevioGrouperGradient5.HeaderItem.Padding = new Nevron.UI.NPadding(4, 5, 7, 4);
            this.alnevioGrouperGradient5.HeaderItem.Style.FontInfo = new Nevron.UI.NThemeFontInfo("Tahoma", 8.25F, Nevron.GraphicsCore.FontStyleEx.Bold);
            this.alnevioGrouperGradient5.HeaderItem.Style.TextFillStyle = new Nevron.GraphicsCore.NColorFillStyle(new Nevron.GraphicsCore.NArgbColor(255, 0, 0, 0));
            this.alnevioGrouperGradient5.HeaderItem.Style.TextRenderMode = Nevron.UI.TextRenderMode.Antialiased;
            this.alnevioGrouperGradient5.HeaderItem.Text = "Network Vault";
            this.alnevioGrouperGradient5.HeaderStrokeInfo.Draw = false;
            this.alnevioGrouperGradient5.Location = new System.Drawing.Point(12, 1323);
            this.alnevioGrouperGradient5.Name = "alnevioGrouperGradient5";
            this.alnevioGrouperGradient5.PaletteInheritance = Nevron.UI.WinForm.Controls.PaletteInheritance.System;
            this.alnevioGrouperGradient5.ShadowInfo.Draw = false;
            this.alnevioGrouperGradient5.ShadowInfo.OffsetX = 0;
            this.alnevioGrouperGradient5.ShadowInfo.OffsetY = 0;
            this.alnevioGrouperGradient5.ShadowInfo.Style = Nevron.UI.WinForm.Controls.ShadowStyle.None;
            this.alnevioGrouperGradient5.Size = new System.Drawing.Size(614, 220);
            this.alnevioGrouperGradient5.StrokeInfo.Draw = false;
            this.alnevioGrouperGradient5.TabIndex = 91;
            this.alnevioGrouperGradient5.Text = "alnevioGrouperGradient5";
            // 
            // networkVaultAddressTextBox
            // 
            this.networkVaultAddressTextBox.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.networkVaultAddressTextBox.Location = new System.Drawing.Point(160, 106);
            this.networkVaultAddressTextBox.Name = "networkVaultAddressTextBox";
            this.networkVaultAddressTextBox.Size = new System.Drawing.Size(275, 21);
            this.networkVaultAddressTextBox.TabIndex = 20;
            // 
            // label9
            // 
            this.label9.AutoSize = true;
            this.label9.Location = new System.Drawing.Point(17, 109);
            this.label9.Name = "label9";
            this.label9.Size = new System.Drawing.Size(46, 13);
            this.label9.TabIndex = 21;
            this.label9.Text = "Address";
            // 
            // connectToNetworkVaultCheckBox
            // 
            this.connectToNetworkVaultCheckBox.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.connectToNetworkVaultCheckBox.Location = new System.Drawing.Point(22, 42);
            this.connectToNetworkVaultCheckBox.Name = "connectToNetworkVaultCheckBox";
            this.connectToNetworkVaultCheckBox.Size = new System.Drawing.Size(577, 39);
            this.connectToNetworkVaultCheckBox.TabIndex = 19;
            this.connectToNetworkVaultCheckBox.Text = "Connect to a network vault";
            this.connectToNetworkVaultCheckBox.UseVisualStyleBackColor = true;
            // 
            // networkVaultLoginButton
            // 
            this.networkVaultLoginButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.networkVaultLoginButton.Location = new System.Drawing.Point(487, 171);
            this.networkVaultLoginButton.Name = "networkVaultLoginButton";
            this.networkVaultLoginButton.Size = new System.Drawing.Size(112, 32);
            this.networkVaultLoginButton.TabIndex = 15;
            this.networkVaultLoginButton.Text = "Login";
            this.networkVaultLoginButton.UseVisualStyleBackColor = true;
            // 
            // networkVaultUserNameTextBox
            // 
            this.networkVaultUserNameTextBox.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.networkVaultUserNameTextBox.Location = new System.Drawing.Point(160, 142);
            this.networkVaultUserNameTextBox.Name = "networkVaultUserNameTextBox";
            this.networkVaultUserNameTextBox.Size = new System.Drawing.Size(275, 21);
            this.networkVaultUserNameTextBox.TabIndex = 11;
            // 
            // label7
            // 
            this.label7.AutoSize = true;
            this.label7.Location = new System.Drawing.Point(17, 181);
            this.label7.Name = "label7";
            this.label7.Size = new System.Drawing.Size(53, 13);
            this.label7.TabIndex = 14;
            this.label7.Text = "Password";
            // 
            // networkVaultPasswordTextBox
            // 
            this.networkVaultPasswordTextBox.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.networkVaultPasswordTextBox.Location = new System.Drawing.Point(160, 178);
            this.networkVaultPasswordTextBox.Name = "networkVaultPasswordTextBox";
            this.networkVaultPasswordTextBox.PasswordChar = '*';
            this.networkVaultPasswordTextBox.Size = new System.Drawing.Size(275, 21);
            this.networkVaultPasswordTextBox.TabIndex = 12;
            // 
            // label8
            // 
            this.label8.AutoSize = true;
            this.label8.Location = new System.Drawing.Point(17, 145);
            this.label8.Name = "label8";
            this.label8.Size = new System.Drawing.Size(59, 13);
            this.label8.TabIndex = 13;
            this.label8.Text = "User Name";
            // 
            // alnevioGrouperGradient4
            // 
            this.alnevioGrouperGradient4.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.alnevioGrouperGradient4.BackColor = System.Drawing.Color.White;
            this.alnevioGrouperGradient4.Controls.Add(this.folderTaxonomyForPartAcquisitionCheckBox);
            this.alnevioGrouperGradient4.Controls.Add(this.vaultDetailsTextBox);
            this.alnevioGrouperGradient4.Controls.Add(this.label6);
            this.alnevioGrouperGradient4.FillInfo.Color = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(255)))), ((int)(((byte)(255)))));
            this.alnevioGrouperGradient4.FillInfo.FillStyle = Nevron.UI.WinForm.Controls.FillStyle.Solid_Color;
            this.alnevioGrouperGradient4.FillInfo.HatchStyle = System.Drawing.Drawing2D.HatchStyle.LightUpwardDiagonal;
            this.alnevioGrouperGradient4.FillInfo.SigmaFocus = 1F;
            this.alnevioGrouperGradient4.FillInfo.SmoothingMode = System.Drawing.Drawing2D.SmoothingMode.None;
            this.alnevioGrouperGradient4.FillInfo.TextureMode = Nevron.UI.WinForm.Controls.TextureMode.MotifScale;
            this.alnevioGrouperGradient4.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.alnevioGrouperGradient4.FooterItem.ContentAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.alnevioGrouperGradient4.FooterItem.Enabled = false;
            this.alnevioGrouperGradient4.FooterItem.Text = "Footer";
            this.alnevioGrouperGradient4.FooterItem.Visible = false;
            this.alnevioGrouperGradient4.HeaderFillInfo.Color = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(255)))), ((int)(((byte)(255)))));
            this.alnevioGrouperGradient4.HeaderFillInfo.Gradient1 = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(255)))), ((int)(((byte)(255)))));
            this.alnevioGrouperGradient4.HeaderFillInfo.Gradient2 = System.Drawing.Color.FromArgb(((int)(((byte)(225)))), ((int)(((byte)(225)))), ((int)(((byte)(225)))));
            this.alnevioGrouperGradient4.HeaderFillInfo.GradientAngle = 0F;
            this.alnevioGrouperGradient4.HeaderItem.ImageSize = new Nevron.GraphicsCore.NSize(24, 24);
            this.alnevioGrouperGradient4.HeaderItem.Padding = new Nevron.UI.NPadding(4, 5, 7, 4);
            this.alnevioGrouperGradient4.HeaderItem.Style.FontInfo = new Nevron.UI.NThemeFontInfo("Tahoma", 8.25F, Nevron.GraphicsCore.FontStyleEx.Bold);
            this.alnevioGrouperGradient4.HeaderItem.Style.TextFillStyle = new Nevron.GraphicsCore.NColorFillStyle(new Nevron.GraphicsCore.NArgbColor(255, 0, 0, 0));
            this.alnevioGrouperGradient4.HeaderItem.Style.TextRenderMode = Nevron.UI.TextRenderMode.Antialiased;
            this.alnevioGrouperGradient4.HeaderItem.Text = "Hosted Vault";
            this.alnevioGrouperGradient4.HeaderStrokeInfo.Draw = false;
            this.alnevioGrouperGradient4.Location = new System.Drawing.Point(12, 1126);
            this.alnevioGrouperGradient4.Name = "alnevioGrouperGradient4";
            this.alnevioGrouperGradient4.PaletteInheritance = Nevron.UI.WinForm.Controls.PaletteInheritance.System;
            this.alnevioGrouperGradient4.ShadowInfo.Draw = false;
            this.alnevioGrouperGradient4.ShadowInfo.OffsetX = 0;
            this.alnevioGrouperGradient4.ShadowInfo.OffsetY = 0;
            this.alnevioGrouperGradient4.ShadowInfo.Style = Nevron.UI.WinForm.Controls.ShadowStyle.None;
            this.alnevioGrouperGradient4.Size = new System.Drawing.Size(614, 182);
            this.alnevioGrouperGradient4.StrokeInfo.Draw = false;
            this.alnevioGrouperGradient4.TabIndex = 90;
            this.alnevioGrouperGradient4.Text = "alnevioGrouperGradient4";
            // 
            // folderTaxonomyForPartAcquisitionCheckBox
            // 
            this.folderTaxonomyForPartAcquisitionCheckBox.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.folderTaxonomyForPartAcquisitionCheckBox.AutoEllipsis = true;
            this.folderTaxonomyForPartAcquisitionCheckBox.Location = new System.Drawing.Point(19, 139);
            this.folderTaxonomyForPartAcquisitionCheckBox.Name = "folderTaxonomyForPartAcquisitionCheckBox";
            this.folderTaxonomyForPartAcquisitionCheckBox.Size = new System.Drawing.Size(577, 39);
            this.folderTaxonomyForPartAcquisitionCheckBox.TabIndex = 18;
            this.folderTaxonomyForPartAcquisitionCheckBox.Text = "Create folder taxonomy from category when acquiring parts from the content vault";
            this.folderTaxonomyForPartAcquisitionCheckBox.UseVisualStyleBackColor = true;
            // 
            // vaultDetailsTextBox
            // 
            this.vaultDetailsTextBox.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.vaultDetailsTextBox.Location = new System.Drawing.Point(225, 40);
            this.vaultDetailsTextBox.Multiline = true;
            this.vaultDetailsTextBox.Name = "vaultDetailsTextBox";
            this.vaultDetailsTextBox.Size = new System.Drawing.Size(373, 83);
            this.vaultDetailsTextBox.TabIndex = 11;
            // 
            // label6
            // 
            this.label6.AutoSize = true;
            this.label6.Location = new System.Drawing.Point(17, 40);
            this.label6.Name = "label6";
            this.label6.Size = new System.Drawing.Size(74, 13);
            this.label6.TabIndex = 13;
            this.label6.Text = "Server Details";
            // 
            // alnevioGrouperGradient3
            // 
            this.alnevioGrouperGradient3.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.alnevioGrouperGradient3.BackColor = System.Drawing.Color.White;
            this.alnevioGrouperGradient3.Controls.Add(this.label12);
            this.alnevioGrouperGradient3.Controls.Add(this.subscriptionComboBox);
            this.alnevioGrouperGradient3.Controls.Add(this.subscriptionDetailsTextBox);
            this.alnevioGrouperGradient3.Controls.Add(this.label11);
            this.alnevioGrouperGradient3.Controls.Add(this.alnevioLoginButton);
            this.alnevioGrouperGradient3.Controls.Add(this.textBoxUName);
            this.alnevioGrouperGradient3.Controls.Add(this.label2);
            this.alnevioGrouperGradient3.Controls.Add(this.textBoxPwd);
            this.alnevioGrouperGradient3.Controls.Add(this.label3);
            this.alnevioGrouperGradient3.FillInfo.Color = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(255)))), ((int)(((byte)(255)))));
            this.alnevioGrouperGradient3.FillInfo.FillStyle = Nevron.UI.WinForm.Controls.FillStyle.Solid_Color;
            this.alnevioGrouperGradient3.FillInfo.HatchStyle = System.Drawing.Drawing2D.HatchStyle.LightUpwardDiagonal;
            this.alnevioGrouperGradient3.FillInfo.SigmaFocus = 1F;
            this.alnevioGrouperGradient3.FillInfo.SmoothingMode = System.Drawing.Drawing2D.SmoothingMode.None;
            this.alnevioGrouperGradient3.FillInfo.TextureMode = Nevron.UI.WinForm.Controls.TextureMode.MotifScale;
            this.alnevioGrouperGradient3.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.alnevioGrouperGradient3.FooterItem.ContentAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.alnevioGrouperGradient3.FooterItem.Enabled = false;
            this.alnevioGrouperGradient3.FooterItem.Text = "Footer";
            this.alnevioGrouperGradient3.FooterItem.Visible = false;
            this.alnevioGrouperGradient3.HeaderFillInfo.Color = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(255)))), ((int)(((byte)(255)))));
            this.alnevioGrouperGradient3.HeaderFillInfo.Gradient1 = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(255)))), ((int)(((byte)(255)))));
            this.alnevioGrouperGradient3.HeaderFillInfo.Gradient2 = System.Drawing.Color.FromArgb(((int)(((byte)(225)))), ((int)(((byte)(225)))), ((int)(((byte)(225)))));
            this.alnevioGrouperGradient3.HeaderFillInfo.GradientAngle = 0F;
            this.alnevioGrouperGradient3.HeaderItem.ImageSize = new Nevron.GraphicsCore.NSize(24, 24);
            this.alnevioGrouperGradient3.HeaderItem.Padding = new Nevron.UI.NPadding(4, 5, 7, 4);
            this.alnevioGrouperGradient3.HeaderItem.Style.FontInfo = new Nevron.UI.NThemeFontInfo("Tahoma", 8.25F, Nevron.GraphicsCore.FontStyleEx.Bold);
            this.alnevioGrouperGradient3.HeaderItem.Style.TextFillStyle = new Nevron.GraphicsCore.NColorFillStyle(new Nevron.GraphicsCore.NArgbColor(255, 0, 0, 0));
            this.alnevioGrouperGradient3.HeaderItem.Style.TextRenderMode = Nevron.UI.TextRenderMode.Antialiased;
            this.alnevioGrouperGradient3.HeaderItem.Text = "Alnevio Account";
            this.alnevioGrouperGradient3.HeaderStrokeInfo.Draw = false;
            this.alnevioGrouperGradient3.Location = new System.Drawing.Point(12, 579);
            this.alnevioGrouperGradient3.Name = "alnevioGrouperGradient3";
            this.alnevioGrouperGradient3.PaletteInheritance = Nevron.UI.WinForm.Controls.PaletteInheritance.System;
            this.alnevioGrouperGradient3.ShadowInfo.Draw = false;
            this.alnevioGrouperGradient3.ShadowInfo.OffsetX = 0;
            this.alnevioGrouperGradient3.ShadowInfo.OffsetY = 0;
            this.alnevioGrouperGradient3.ShadowInfo.Style = Nevron.UI.WinForm.Controls.ShadowStyle.None;
            this.alnevioGrouperGradient3.Size = new System.Drawing.Size(614, 257);
            this.alnevioGrouperGradient3.StrokeInfo.Draw = false;
            this.alnevioGrouperGradient3.TabIndex = 87;
            this.alnevioGrouperGradient3.Text = "alnevioGrouperGradient3";
            // 
            // label12
            // 
            this.label12.AutoSize = true;
            this.label12.Location = new System.Drawing.Point(17, 119);
            this.label12.Name = "label12";
            this.label12.Size = new System.Drawing.Size(98, 13);
            this.label12.TabIndex = 93;
            this.label12.Text = "Active Subscription";
            // 
            // subscriptionComboBox
            // 
            this.subscriptionComboBox.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.subscriptionComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.subscriptionComboBox.FormattingEnabled = true;
            this.subscriptionComboBox.Location = new System.Drawing.Point(229, 116);
            this.subscriptionComboBox.Name = "subscriptionComboBox";
            this.subscriptionComboBox.Size = new System.Drawing.Size(373, 21);
            this.subscriptionComboBox.TabIndex = 92;
            // 
            // subscriptionDetailsTextBox
            // 
            this.subscriptionDetailsTextBox.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.subscriptionDetailsTextBox.Location = new System.Drawing.Point(229, 156);
            this.subscriptionDetailsTextBox.Multiline = true;
            this.subscriptionDetailsTextBox.Name = "subscriptionDetailsTextBox";
            this.subscriptionDetailsTextBox.Size = new System.Drawing.Size(373, 83);
            this.subscriptionDetailsTextBox.TabIndex = 16;
            // 
            // label11
            // 
            this.label11.AutoSize = true;
            this.label11.Location = new System.Drawing.Point(17, 156);
            this.label11.Name = "label11";
            this.label11.Size = new System.Drawing.Size(100, 13);
            this.label11.TabIndex = 17;
            this.label11.Text = "Subscription Details";
            // 
            // alnevioLoginButton
            // 
            this.alnevioLoginButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.alnevioLoginButton.Location = new System.Drawing.Point(485, 69);
            this.alnevioLoginButton.Name = "alnevioLoginButton";
            this.alnevioLoginButton.Size = new System.Drawing.Size(112, 32);
            this.alnevioLoginButton.TabIndex = 15;
            this.alnevioLoginButton.Text = "Login";
            this.alnevioLoginButton.UseVisualStyleBackColor = true;
            this.alnevioLoginButton.Click += new System.EventHandler(this.alnevioLoginButton_Click);
            // 
            // textBoxUName
            // 
            this.textBoxUName.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.textBoxUName.Location = new System.Drawing.Point(158, 40);
            this.textBoxUName.Name = "textBoxUName";
            this.textBoxUName.Size = new System.Drawing.Size(275, 21);
            this.textBoxUName.TabIndex = 11;
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(17, 79);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(53, 13);
            this.label2.TabIndex = 14;
            this.label2.Text = "Password";
            // 
            // textBoxPwd
            // 
            this.textBoxPwd.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.textBoxPwd.Location = new System.Drawing.Point(158, 76);
            this.textBoxPwd.Name = "textBoxPwd";
            this.textBoxPwd.PasswordChar = '*';
            this.textBoxPwd.Size = new System.Drawing.Size(275, 21);
            this.textBoxPwd.TabIndex = 12;
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Location = new System.Drawing.Point(17, 43);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(59, 13);
            this.label3.TabIndex = 13;
            this.label3.Text = "User Name";
            // 
            // alnevioGrouperGradient2
            // 
            this.alnevioGrouperGradient2.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.alnevioGrouperGradient2.BackColor = System.Drawing.Color.White;
            this.alnevioGrouperGradient2.Controls.Add(this.syncOnOpenCheckBox);
            this.alnevioGrouperGradient2.Controls.Add(this.noSuggestionQueryWithAlnevioIDCheckBox);
            this.alnevioGrouperGradient2.FillInfo.Color = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(255)))), ((int)(((byte)(255)))));
            this.alnevioGrouperGradient2.FillInfo.FillStyle = Nevron.UI.WinForm.Controls.FillStyle.Solid_Color;
            this.alnevioGrouperGradient2.FillInfo.HatchStyle = System.Drawing.Drawing2D.HatchStyle.LightUpwardDiagonal;
            this.alnevioGrouperGradient2.FillInfo.SigmaFocus = 1F;
            this.alnevioGrouperGradient2.FillInfo.SmoothingMode = System.Drawing.Drawing2D.SmoothingMode.None;
            this.alnevioGrouperGradient2.FillInfo.TextureMode = Nevron.UI.WinForm.Controls.TextureMode.MotifScale;
            this.alnevioGrouperGradient2.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.alnevioGrouperGradient2.FooterItem.ContentAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.alnevioGrouperGradient2.FooterItem.Enabled = false;
            this.alnevioGrouperGradient2.FooterItem.Text = "Footer";
            this.alnevioGrouperGradient2.FooterItem.Visible = false;
            this.alnevioGrouperGradient2.HeaderFillInfo.Color = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(255)))), ((int)(((byte)(255)))));
            this.alnevioGrouperGradient2.HeaderFillInfo.Gradient1 = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(255)))), ((int)(((byte)(255)))));
            this.alnevioGrouperGradient2.HeaderFillInfo.Gradient2 = System.Drawing.Color.FromArgb(((int)(((byte)(225)))), ((int)(((byte)(225)))), ((int)(((byte)(225)))));
            this.alnevioGrouperGradient2.HeaderFillInfo.GradientAngle = 0F;
            this.alnevioGrouperGradient2.HeaderItem.ImageSize = new Nevron.GraphicsCore.NSize(24, 24);
            this.alnevioGrouperGradient2.HeaderItem.Padding = new Nevron.UI.NPadding(4, 5, 7, 4);
            this.alnevioGrouperGradient2.HeaderItem.Style.FontInfo = new Nevron.UI.NThemeFontInfo("Tahoma", 8.25F, Nevron.GraphicsCore.FontStyleEx.Bold);
            this.alnevioGrouperGradient2.HeaderItem.Style.TextFillStyle = new Nevron.GraphicsCore.NColorFillStyle(new Nevron.GraphicsCore.NArgbColor(255, 0, 0, 0));
            this.alnevioGrouperGradient2.HeaderItem.Style.TextRenderMode = Nevron.UI.TextRenderMode.Antialiased;
            this.alnevioGrouperGradient2.HeaderItem.Text = "BOM Analysis";
            this.alnevioGrouperGradient2.HeaderStrokeInfo.Draw = false;
            this.alnevioGrouperGradient2.Location = new System.Drawing.Point(12, 427);
            this.alnevioGrouperGradient2.Name = "alnevioGrouperGradient2";
            this.alnevioGrouperGradient2.PaletteInheritance = Nevron.UI.WinForm.Controls.PaletteInheritance.System;
            this.alnevioGrouperGradient2.ShadowInfo.Draw = false;
            this.alnevioGrouperGradient2.ShadowInfo.OffsetX = 0;
            this.alnevioGrouperGradient2.ShadowInfo.OffsetY = 0;
            this.alnevioGrouperGradient2.ShadowInfo.Style = Nevron.UI.WinForm.Controls.ShadowStyle.None;
            this.alnevioGrouperGradient2.Size = new System.Drawing.Size(614, 137);
            this.alnevioGrouperGradient2.StrokeInfo.Draw = false;
            this.alnevioGrouperGradient2.TabIndex = 86;
            this.alnevioGrouperGradient2.Text = "alnevioGrouperGradient2";
            // 
            // syncOnOpenCheckBox
            // 
            this.syncOnOpenCheckBox.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.syncOnOpenCheckBox.AutoEllipsis = true;
            this.syncOnOpenCheckBox.Location = new System.Drawing.Point(20, 85);
            this.syncOnOpenCheckBox.Name = "syncOnOpenCheckBox";
            this.syncOnOpenCheckBox.Size = new System.Drawing.Size(577, 39);
            this.syncOnOpenCheckBox.TabIndex = 2;
            this.syncOnOpenCheckBox.Text = "Synchronize status with design and vault when opening analysis document";
            this.syncOnOpenCheckBox.UseVisualStyleBackColor = true;
            // 
            // noSuggestionQueryWithAlnevioIDCheckBox
            // 
            this.noSuggestionQueryWithAlnevioIDCheckBox.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.noSuggestionQueryWithAlnevioIDCheckBox.AutoEllipsis = true;
            this.noSuggestionQueryWithAlnevioIDCheckBox.Location = new System.Drawing.Point(20, 40);
            this.noSuggestionQueryWithAlnevioIDCheckBox.Name = "noSuggestionQueryWithAlnevioIDCheckBox";
            this.noSuggestionQueryWithAlnevioIDCheckBox.Size = new System.Drawing.Size(577, 39);
            this.noSuggestionQueryWithAlnevioIDCheckBox.TabIndex = 0;
            this.noSuggestionQueryWithAlnevioIDCheckBox.Text = "Don\'t analyze components where the Alnevio ID is present (faster analysis but compon" +
    "ent suggestions will not be available)";
            this.noSuggestionQueryWithAlnevioIDCheckBox.UseVisualStyleBackColor = true;
            // 
            // alnevioGrouperGradient1
            // 
            this.alnevioGrouperGradient1.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.alnevioGrouperGradient1.BackColor = System.Drawing.Color.White;
            this.alnevioGrouperGradient1.Controls.Add(this.label4);
            this.alnevioGrouperGradient1.Controls.Add(this.preferredCurrencyComboBox);
            this.alnevioGrouperGradient1.FillInfo.Color = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(255)))), ((int)(((byte)(255)))));
            this.alnevioGrouperGradient1.FillInfo.FillStyle = Nevron.UI.WinForm.Controls.FillStyle.Solid_Color;
            this.alnevioGrouperGradient1.FillInfo.HatchStyle = System.Drawing.Drawing2D.HatchStyle.LightUpwardDiagonal;
            this.alnevioGrouperGradient1.FillInfo.SigmaFocus = 1F;
            this.alnevioGrouperGradient1.FillInfo.SmoothingMode = System.Drawing.Drawing2D.SmoothingMode.None;
            this.alnevioGrouperGradient1.FillInfo.TextureMode = Nevron.UI.WinForm.Controls.TextureMode.MotifScale;
            this.alnevioGrouperGradient1.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.alnevioGrouperGradient1.FooterItem.ContentAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.alnevioGrouperGradient1.FooterItem.Enabled = false;
            this.alnevioGrouperGradient1.FooterItem.Text = "Footer";
            this.alnevioGrouperGradient1.FooterItem.Visible = false;
            this.alnevioGrouperGradient1.HeaderFillInfo.Color = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(255)))), ((int)(((byte)(255)))));
            this.alnevioGrouperGradient1.HeaderFillInfo.Gradient1 = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(255)))), ((int)(((byte)(255)))));
            this.alnevioGrouperGradient1.HeaderFillInfo.Gradient2 = System.Drawing.Color.FromArgb(((int)(((byte)(225)))), ((int)(((byte)(225)))), ((int)(((byte)(225)))));
            this.alnevioGrouperGradient1.HeaderFillInfo.GradientAngle = 0F;
            this.alnevioGrouperGradient1.HeaderItem.ImageSize = new Nevron.GraphicsCore.NSize(24, 24);
            this.alnevioGrouperGradient1.HeaderItem.Padding = new Nevron.UI.NPadding(4, 5, 7, 4);
            this.alnevioGrouperGradient1.HeaderItem.Style.FontInfo = new Nevron.UI.NThemeFontInfo("Tahoma", 8.25F, Nevron.GraphicsCore.FontStyleEx.Bold);
            this.alnevioGrouperGradient1.HeaderItem.Style.TextFillStyle = new Nevron.GraphicsCore.NColorFillStyle(new Nevron.GraphicsCore.NArgbColor(255, 0, 0, 0));
            this.alnevioGrouperGradient1.HeaderItem.Style.TextRenderMode = Nevron.UI.TextRenderMode.Antialiased;
            this.alnevioGrouperGradient1.HeaderItem.Text = "Supply Chain";
            this.alnevioGrouperGradient1.HeaderStrokeInfo.Draw = false;
            this.alnevioGrouperGradient1.Location = new System.Drawing.Point(12, 320);
            this.alnevioGrouperGradient1.Name = "alnevioGrouperGradient1";
            this.alnevioGrouperGradient1.PaletteInheritance = Nevron.UI.WinForm.Controls.PaletteInheritance.System;
            this.alnevioGrouperGradient1.ShadowInfo.Draw = false;
            this.alnevioGrouperGradient1.ShadowInfo.OffsetX = 0;
            this.alnevioGrouperGradient1.ShadowInfo.OffsetY = 0;
            this.alnevioGrouperGradient1.ShadowInfo.Style = Nevron.UI.WinForm.Controls.ShadowStyle.None;
            this.alnevioGrouperGradient1.Size = new System.Drawing.Size(614, 90);
            this.alnevioGrouperGradient1.StrokeInfo.Draw = false;
            this.alnevioGrouperGradient1.TabIndex = 85;
            this.alnevioGrouperGradient1.Text = "alnevioGrouperGradient1";
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.Location = new System.Drawing.Point(22, 49);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(100, 13);
            this.label4.TabIndex = 93;
            this.label4.Text = "Preferred Currency";
            // 
            // preferredCurrencyComboBox
            // 
            this.preferredCurrencyComboBox.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.preferredCurrencyComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.preferredCurrencyComboBox.FormattingEnabled = true;
            this.preferredCurrencyComboBox.Location = new System.Drawing.Point(229, 46);
            this.preferredCurrencyComboBox.Name = "preferredCurrencyComboBox";
            this.preferredCurrencyComboBox.Size = new System.Drawing.Size(373, 21);
            this.preferredCurrencyComboBox.TabIndex = 92;
            // 
            // alnevioGrouperGradient8
            // 
            this.alnevioGrouperGradient8.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.alnevioGrouperGradient8.BackColor = System.Drawing.Color.White;
            this.alnevioGrouperGradient8.Controls.Add(this.useProxyServerCheckBox);
            this.alnevioGrouperGradient8.FillInfo.Color = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(255)))), ((int)(((byte)(255)))));
            this.alnevioGrouperGradient8.FillInfo.FillStyle = Nevron.UI.WinForm.Controls.FillStyle.Solid_Color;
            this.alnevioGrouperGradient8.FillInfo.HatchStyle = System.Drawing.Drawing2D.HatchStyle.LightUpwardDiagonal;
            this.alnevioGrouperGradient8.FillInfo.SigmaFocus = 1F;
            this.alnevioGrouperGradient8.FillInfo.SmoothingMode = System.Drawing.Drawing2D.SmoothingMode.None;
            this.alnevioGrouperGradient8.FillInfo.TextureMode = Nevron.UI.WinForm.Controls.TextureMode.MotifScale;
            this.alnevioGrouperGradient8.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.alnevioGrouperGradient8.FooterItem.ContentAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.alnevioGrouperGradient8.FooterItem.Enabled = false;
            this.alnevioGrouperGradient8.FooterItem.Text = "Footer";
            this.alnevioGrouperGradient8.FooterItem.Visible = false;
            this.alnevioGrouperGradient8.HeaderFillInfo.Color = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(255)))), ((int)(((byte)(255)))));
            this.alnevioGrouperGradient8.HeaderFillInfo.Gradient1 = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(255)))), ((int)(((byte)(255)))));
            this.alnevioGrouperGradient8.HeaderFillInfo.Gradient2 = System.Drawing.Color.FromArgb(((int)(((byte)(225)))), ((int)(((byte)(225)))), ((int)(((byte)(225)))));
            this.alnevioGrouperGradient8.HeaderFillInfo.GradientAngle = 0F;
            this.alnevioGrouperGradient8.HeaderItem.ImageSize = new Nevron.GraphicsCore.NSize(24, 24);
            this.alnevioGrouperGradient8.HeaderItem.Padding = new Nevron.UI.NPadding(4, 5, 7, 4);
            this.alnevioGrouperGradient8.HeaderItem.Style.FontInfo = new Nevron.UI.NThemeFontInfo("Tahoma", 8.25F, Nevron.GraphicsCore.FontStyleEx.Bold);
            this.alnevioGrouperGradient8.HeaderItem.Style.TextFillStyle = new Nevron.GraphicsCore.NColorFillStyle(new Nevron.GraphicsCore.NArgbColor(255, 0, 0, 0));
            this.alnevioGrouperGradient8.HeaderItem.Style.TextRenderMode = Nevron.UI.TextRenderMode.Antialiased;
            this.alnevioGrouperGradient8.HeaderItem.Text = "Proxy Configuration";
            this.alnevioGrouperGradient8.HeaderStrokeInfo.Draw = false;
            this.alnevioGrouperGradient8.Location = new System.Drawing.Point(12, 852);
            this.alnevioGrouperGradient8.Name = "alnevioGrouperGradient8";
            this.alnevioGrouperGradient8.PaletteInheritance = Nevron.UI.WinForm.Controls.PaletteInheritance.System;
            this.alnevioGrouperGradient8.ShadowInfo.Draw = false;
            this.alnevioGrouperGradient8.ShadowInfo.OffsetX = 0;
            this.alnevioGrouperGradient8.ShadowInfo.OffsetY = 0;
            this.alnevioGrouperGradient8.ShadowInfo.Style = Nevron.UI.WinForm.Controls.ShadowStyle.None;
            this.alnevioGrouperGradient8.Size = new System.Drawing.Size(614, 88);
            this.alnevioGrouperGradient8.StrokeInfo.Draw = false;
            this.alnevioGrouperGradient8.TabIndex = 94;
            this.alnevioGrouperGradient8.Text = "alnevioGrouperGradient8";
            // 
            // useProxyServerCheckBox
            // 
            this.useProxyServerCheckBox.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.useProxyServerCheckBox.AutoEllipsis = true;
            this.useProxyServerCheckBox.Location = new System.Drawing.Point(20, 40);
            this.useProxyServerCheckBox.Name = "useProxyServerCheckBox";
            this.useProxyServerCheckBox.Size = new System.Drawing.Size(577, 39);
            this.useProxyServerCheckBox.TabIndex = 15;
            this.useProxyServerCheckBox.Text = "Use default system proxy";
            this.useProxyServerCheckBox.UseVisualStyleBackColor = true;
            // 
            // alnevioGrouperGradient9
            // 
            this.alnevioGrouperGradient9.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.alnevioGrouperGradient9.BackColor = System.Drawing.Color.White;
            this.alnevioGrouperGradient9.Controls.Add(this.configureOnWebButton);
            this.alnevioGrouperGradient9.Controls.Add(this.label1);
            this.alnevioGrouperGradient9.FillInfo.Color = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(255)))), ((int)(((byte)(255)))));
            this.alnevioGrouperGradient9.FillInfo.FillStyle = Nevron.UI.WinForm.Controls.FillStyle.Solid_Color;
            this.alnevioGrouperGradient9.FillInfo.HatchStyle = System.Drawing.Drawing2D.HatchStyle.LightUpwardDiagonal;
            this.alnevioGrouperGradient9.FillInfo.SigmaFocus = 1F;
            this.alnevioGrouperGradient9.FillInfo.SmoothingMode = System.Drawing.Drawing2D.SmoothingMode.None;
            this.alnevioGrouperGradient9.FillInfo.TextureMode = Nevron.UI.WinForm.Controls.TextureMode.MotifScale;
            this.alnevioGrouperGradient9.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.alnevioGrouperGradient9.FooterItem.ContentAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.alnevioGrouperGradient9.FooterItem.Enabled = false;
            this.alnevioGrouperGradient9.FooterItem.Text = "Footer";
            this.alnevioGrouperGradient9.FooterItem.Visible = false;
            this.alnevioGrouperGradient9.HeaderFillInfo.Color = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(255)))), ((int)(((byte)(255)))));
            this.alnevioGrouperGradient9.HeaderFillInfo.Gradient1 = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(255)))), ((int)(((byte)(255)))));
            this.alnevioGrouperGradient9.HeaderFillInfo.Gradient2 = System.Drawing.Color.FromArgb(((int)(((byte)(225)))), ((int)(((byte)(225)))), ((int)(((byte)(225)))));
            this.alnevioGrouperGradient9.HeaderFillInfo.GradientAngle = 0F;
            this.alnevioGrouperGradient9.HeaderItem.ImageSize = new Nevron.GraphicsCore.NSize(24, 24);
            this.alnevioGrouperGradient9.HeaderItem.Padding = new Nevron.UI.NPadding(4, 5, 7, 4);
            this.alnevioGrouperGradient9.HeaderItem.Style.FontInfo = new Nevron.UI.NThemeFontInfo("Tahoma", 8.25F, Nevron.GraphicsCore.FontStyleEx.Bold);
            this.alnevioGrouperGradient9.HeaderItem.Style.TextFillStyle = new Nevron.GraphicsCore.NColorFillStyle(new Nevron.GraphicsCore.NArgbColor(255, 0, 0, 0));
            this.alnevioGrouperGradient9.HeaderItem.Style.TextRenderMode = Nevron.UI.TextRenderMode.Antialiased;
            this.alnevioGrouperGradient9.HeaderItem.Text = "Subscription Configuration";
            this.alnevioGrouperGradient9.HeaderStrokeInfo.Draw = false;
            this.alnevioGrouperGradient9.Location = new System.Drawing.Point(12, 158);
            this.alnevioGrouperGradient9.Name = "alnevioGrouperGradient9";
            this.alnevioGrouperGradient9.PaletteInheritance = Nevron.UI.WinForm.Controls.PaletteInheritance.System;
            this.alnevioGrouperGradient9.ShadowInfo.Draw = false;
            this.alnevioGrouperGradient9.ShadowInfo.OffsetX = 0;
            this.alnevioGrouperGradient9.ShadowInfo.OffsetY = 0;
            this.alnevioGrouperGradient9.ShadowInfo.Style = Nevron.UI.WinForm.Controls.ShadowStyle.None;
            this.alnevioGrouperGradient9.Size = new System.Drawing.Size(614, 145);
            this.alnevioGrouperGradient9.StrokeInfo.Draw = false;
            this.alnevioGrouperGradient9.TabIndex = 95;
            this.alnevioGrouperGradient9.Text = "alnevioGrouperGradient9";
            // 
            // configureOnWebButton
            // 
            this.configureOnWebButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.configureOnWebButton.Location = new System.Drawing.Point(229, 104);
            this.configureOnWebButton.Name = "configureOnWebButton";
            this.configureOnWebButton.Size = new System.Drawing.Size(373, 32);
            this.configureOnWebButton.TabIndex = 95;
            this.configureOnWebButton.Text = "Configure on Web";
            this.configureOnWebButton.UseVisualStyleBackColor = true;
            this.configureOnWebButton.Click += new System.EventHandler(this.configureOnWebButton_Click);
            // 
            // label1
            // 
            this.label1.Location = new System.Drawing.Point(22, 38);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(580, 51);
            this.label1.TabIndex = 94;
            this.label1.Text = "Some settings are managed at a subscription level and affect all users assigned t" +
    "o the subscription. These need to be configured on the web by an administrator."+
    "";
            // 
            // AlnevioOptionsPage_General
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.AutoScroll = true;
            this.BackColor = System.Drawing.Color.White;
            this.ClientSize = new System.Drawing.Size(638, 1565);
            this.Controls.Add(this.alnevioGrouperGradient9);
            this.Controls.Add(this.alnevioGrouperGradient8);
            this.Controls.Add(this.alnevioGrouperGradient7);
            this.Controls.Add(this.alnevioGrouperGradient6);
            this.Controls.Add(this.alnevioGrouperGradient5);
            this.Controls.Add(this.alnevioGrouperGradient4);
            this.Controls.Add(this.alnevioGrouperGradient3);
            this.Controls.Add(this.alnevioGrouperGradient2);
            this.Controls.Add(this.alnevioGrouperGradient1);
            this.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.KeyPreview = true;
            this.Margin = new System.Windows.Forms.Padding(2);
            this.Name = "AlnevioOptionsPage_General";
            this.Text = "Form1";
            ((System.ComponentModel.ISupportInitialize)(this.alnevioGrouperGradient7)).EndInit();
            this.alnevioGrouperGradient7.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.alnevioGrouperGradient6)).EndInit();
            this.alnevioGrouperGradient6.ResumeLayout(false);
            this.alnevioGrouperGradient6.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.alnevioGrouperGradient5)).EndInit();
            this.alnevioGrouperGradient5.ResumeLayout(false);
            this.alnevioGrouperGradient5.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.alnevioGrouperGradient4)).EndInit();
            this.alnevioGrouperGradient4.ResumeLayout(false);
            this.alnevioGrouperGradient4.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.alnevioGrouperGradient3)).EndInit();
            this.alnevioGrouperGradient3.ResumeLayout(false);
            this.alnevioGrouperGradient3.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.alnevioGrouperGradient2)).EndInit();
            this.alnevioGrouperGradient2.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.alnevioGrouperGradient1)).EndInit();
            this.alnevioGrouperGradient1.ResumeLayout(false);
            this.alnevioGrouperGradient1.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.alnevioGrouperGradient8)).EndInit();
            this.alnevioGrouperGradient8.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.alnevioGrouperGradient9)).EndInit();
            this.alnevioGrouperGradient9.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        #endregion

		#region UI events to process

		#endregion

		#region UI controls
        /// <summary>
        /// Checked for null before disposal in Dispose.
        /// </summary>
        private System.ComponentModel.IContainer components;
        private Alnevio.Platform.WinUI.AlnevioGrouperGradient alnevioGrouperGradient1;
        private Alnevio.Platform.WinUI.AlnevioGrouperGradient alnevioGrouperGradient2;
        private CheckBox noSuggestionQueryWithAlnevioIDCheckBox;
        private Alnevio.Platform.WinUI.AlnevioGrouperGradient alnevioGrouperGradient3;
        private TextBox textBoxUName;
        private Label label2;
        /// <summary>
        /// Shows the password masked. Its text is trimmed when saved, compared or used to log in.
        /// </summary>
        private MaskedTextBox textBoxPwd;
        private Label label3;
        private Button alnevioLoginButton;
        private Alnevio.Platform.WinUI.AlnevioGrouperGradient alnevioGrouperGradient4;
        private CheckBox folderTaxonomyForPartAcquisitionCheckBox;
        private TextBox vaultDetailsTextBox;
        private Label label6;
        private Alnevio.Platform.WinUI.AlnevioGrouperGradient alnevioGrouperGradient5;
        private TextBox networkVaultAddressTextBox;
        private Label label9;
        private CheckBox connectToNetworkVaultCheckBox;
        private Button networkVaultLoginButton;
        private TextBox networkVaultUserNameTextBox;
        private Label label7;
        private MaskedTextBox networkVaultPasswordTextBox;
        private Label label8;
        private Alnevio.Platform.WinUI.AlnevioGrouperGradient alnevioGrouperGradient6;
        private Label label10;
        private Button reIndexButton;
        private TextBox subscriptionDetailsTextBox;
        private Label label11;
        private CheckBox syncOnOpenCheckBox;
        private Label label5;
		private Button editConfigSettingsButton;
        private Alnevio.Platform.WinUI.AlnevioGrouperGradient alnevioGrouperGradient7;
        private Panel serviceConnectionStatusPanel;
        private Alnevio.Platform.WinUI.AlnevioGrouperGradient alnevioGrouperGradient8;
        private Alnevio.Platform.WinUI.AlnevioGrouperGradient alnevioGrouperGradient9;
        private CheckBox useProxyServerCheckBox;
        private Label label12;
        /// <summary>
        /// A drop-down list only, so the user can pick existing subscriptions but cannot type new
        /// ones.
        /// </summary>
        private ComboBox subscriptionComboBox;
        private Label label1;
        private Button configureOnWebButton;
        private Label label4;
        /// <summary>
        /// Also a drop-down list. The stored preference is the Acronym of the selected item.
        /// </summary>
        private ComboBox preferredCurrencyComboBox;


        #endregion

        #region Utility controls
        #endregion
    }
}
