/*
 * Plugs the Alnevio tool into the host: PluginFactory builds a PluginServerModule, whose
 * constructor performs setup in a fixed order of deployment target, message suppression, Nevron
 * licence, preferences, host libraries, filter definitions, and finally the shared persistent
 * panel and its server view. The host then drives the module through its overrides:
 * InitializeCommands binds ten command names to pairs of methods, NewDocumentInstance creates
 * analysis documents, and ReceiveNotificationImpl saves preferences on one system notification.
 * Every command and state method builds a fresh Commands object and forwards its arguments by ref,
 * so the flags and text set there reach the host. The class's own shared state is the static
 * persistentPanelForm.
 */
using Alnevio.Application.Altium;
using Alnevio.Platform.Cloud;
using Alnevio.Platform.Core;
using Alnevio.Platform.WinUI;
using Nevron;
using Nevron.Collections;
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using System.Xml.Serialization;

namespace CSharpPlugin
{
    /// <summary>
    /// Entry point the host calls to create the server module under the module name "Alnevio".
    /// </summary>
    [ClassInterface(ClassInterfaceType.None)]
    public class PluginFactory : IPluginFactory
    {
        /// <summary>
        /// Each call builds a new PluginServerModule, so the constructor's setup runs again for
        /// every call.
        /// </summary>
        public object InvokePluginFactory(DXP.IClient client)
        {
            return new PluginServerModule(client, "Alnevio");
        }
    }

    /// <summary>
    /// AutoDispatch exposes this class through a late-bound COM class interface, unlike
    /// PluginFactory, which uses ClassInterfaceType.None and exposes none.
    /// </summary>
    [ClassInterface(ClassInterfaceType.AutoDispatch)]
    public class PluginServerModule : DXP.ServerModule
    {
        // Singleton access to the persistent panel
        internal static AlnevioPersistentPanelForm persistentPanelForm;
        /// <summary>
        /// Used as the view name, and the caption constant below as its caption, when the panel's
        /// server view is registered in the constructor.
        /// </summary>
        public const string VIEW_PERSISTENT_PANEL = "AlnevioPersistentPanel";
        public const string VIEW_PERSISTENT_PANEL_CAPTION = "Alnevio Search";

        public PluginServerModule(DXP.IClient argClient, string argModuleName)
            : base(argClient, argModuleName)
        {
            // All setup runs inside one try, so a failure at any step skips every later step, for
            // example the filter setup or the panel creation, and is reported as a soft exception
            // instead of being thrown to the host. The message suppression a few lines down
            // therefore has to come early, before the steps that can fail.
            try
            {
                // Configure the deployment target
                CoreGlobalLibrary.ConfigureDeploymentTarget(CoreGlobalLibrary.E_DeploymentTarget.WINDOWS_UI);                

                // Completely disable the display of message boxes. Any errors relating to plugin
                // activation will be reported as soft exceptions, but any other issues will be silent.
                AlnevioMessageBox.DisableDialogs();                

                // This unlocks Nevron Pro for the duration of the Dll's instance
                NLicense nevronProLicense = new NLicense("NEVRON-LICENSE-KEY-PLACEHOLDER");
                // LockLicense is set only after SetLicense, so the key is already in place when
                // the lock flag is raised.
                NLicenseManager.Instance.SetLicense(nevronProLicense);
                NLicenseManager.Instance.LockLicense = true;
                                
                // Load preferences - this has to be done once only in the constructor of the plugin
                // because the VBScript API does not fire a notification to tell us that the application
                // is about to come down.
                AlnevioPreferences.Load();

                // Initialise the Altium global library
                AltiumGlobalLibrary.Initialise();
                AltiumConfigurationManager.Initialise();

                // Filters are loaded before the owner list is built and before
                // ConfigureStandardFilterOwners and CreateStandardFilters run below.
                FilterConfigurator.LoadAllFilters();
                // Create the filter groups that will be used by each form instance                                 
                List<Tuple<Type, List<List<FilterAttributeConfigurationObject>>>> uiOwners = new List<Tuple<Type, List<List<FilterAttributeConfigurationObject>>>>();                
                // Exactly one owner is registered: CloudSearchNavigator gets a single filter
                // group, built from the cloud price and availability rendition under the caption
                // "Pricing and Availability".
                uiOwners.Add(new Tuple<Type, List<List<FilterAttributeConfigurationObject>>>(typeof(CloudSearchNavigator), 
                    new List<List<FilterAttributeConfigurationObject>>() { 
                        WinUIExtensions.CreateFilterAttributeConfigurationObjects(CloudPriceAvailabilityObject.dataSourceRendition, "Pricing and Availability")}));

                // Register the classes with the underlying core library, so that the filters will be available to them                                
                FilterViewObject.supportedDataSourceRendition.Add(CoreExtensions.CreateNewDataSourceRendition(CloudPriceAvailabilityObject.dataSourceRendition));
                // The rendition and validator lists are reached through the FilterViewObject type
                // and appended to, so each constructor run adds one more entry to each.
                FilterViewObject.supportedDataSourceValidator.Add(CoreExtensions.CreateNewDataSourceValidator(CloudPriceAvailabilityObject.dataSourceValidator, false));                
                                
                // Owners are configured first and standard filters created second, after the
                // rendition and validator have been registered above.
                FilterConfigurator.ConfigureStandardFilterOwners(uiOwners);                
                FilterConfigurator.CreateStandardFilters();
                
                // Required to correct the rendition of the filter group selection combo box
                WinUIGlobalLibrary.DetermineDisplayZoom(new Control());

                // Create our late construction singleton services. We need to do this
                // here as opposed to using the constructor as we need to make sure
                // the plugin has loaded before we attempt to create any views that come
                // from the plugin.
                PluginServerModule.persistentPanelForm = new AlnevioPersistentPanelForm();
                // The form is held in a static field, so every module instance shares it, and a
                // second constructor run replaces it.
                PluginServerModule.persistentPanelForm.Text = VIEW_PERSISTENT_PANEL_CAPTION;

                // The same form instance is wrapped in the view registered with the host, together
                // with the panel name and caption constants.
                DXP.GlobalVars.Client.AddServerView(new AlnevioBOMPanelView(persistentPanelForm, VIEW_PERSISTENT_PANEL, VIEW_PERSISTENT_PANEL_CAPTION));					
            }
            catch (Exception e)
            {              
                // Report the failure without interrupting the host application
                ExceptionHandler.ReportSoftException(new ExceptionData() { exceptionCode = ExceptionCode.EXCEPTION_STARTING_PLUGIN_SERVER_MODULE, associatedException = e });
            }            
        }

        /// <summary>
        /// Each name is paired with a command proc that runs it and a state proc that fills the
        /// enabled, checked, visible, caption and image arguments by ref.
        /// </summary>
        protected override void InitializeCommands()
        {
            CommandLauncher.RegisterCommand("NewAlnevioBOM", new DXP.CommandProc(Command_NewAlnevioBOM), new DXP.GetStateProc(GetState_NewAlnevioBOM));
            CommandLauncher.RegisterCommand("ImportChanges", new DXP.CommandProc(Command_ImportChanges), new DXP.GetStateProc(GetState_ImportChanges));
            CommandLauncher.RegisterCommand("UpdateSchematics", new DXP.CommandProc(Command_UpdateSchematics), new DXP.GetStateProc(GetState_UpdateSchematics));
            CommandLauncher.RegisterCommand("UpdateHostedVault", new DXP.CommandProc(Command_UpdateHostedVault), new DXP.GetStateProc(GetState_UpdateHostedVault));
            CommandLauncher.RegisterCommand("ShowAll", new DXP.CommandProc(Command_ShowAll), new DXP.GetStateProc(GetState_ShowAll));
            CommandLauncher.RegisterCommand("Top5", new DXP.CommandProc(Command_Top5), new DXP.GetStateProc(GetState_Top5));
            CommandLauncher.RegisterCommand("Top10", new DXP.CommandProc(Command_Top10), new DXP.GetStateProc(GetState_Top10));
            CommandLauncher.RegisterCommand("Top20", new DXP.CommandProc(Command_Top20), new DXP.GetStateProc(GetState_Top20));
            CommandLauncher.RegisterCommand("NoSolution", new DXP.CommandProc(Command_NoSolution), new DXP.GetStateProc(GetState_NoSolution));
            CommandLauncher.RegisterCommand("ShowDetailedInfo", new DXP.CommandProc(Command_ShowDetailedInfo), new DXP.GetStateProc(GetState_ShowDetailedInfo));
        }

        protected override DXP.IServerDocument NewDocumentInstance(string kind, string fileName)
        {            
            // Every document kind this module is asked to create becomes an
            // AlnevioAnalysisDocument, which is what Commands casts server documents to.
            return new AlnevioAnalysisDocument(this, kind, fileName);
        }

        /// <summary>
        /// Adds nothing beyond the base implementation.
        /// </summary>
        protected override void DestroyDocumentImpl(DXP.IServerDocument argDocument)
        {
            base.DestroyDocumentImpl(argDocument);
        }

        protected override void RegisterOptionsPages()
        {
            // Registered as a delegate, so the page object is built in CreateOptionsPage_General
            // and not at registration.
            RegisterOptionsPageCreator("General", new DXP.DelegateCreateOptionsPage(CreateOptionsPage_General));
        }

        protected override void ReceiveNotificationImpl(DXP.INotification argNotification)
        {
            int currentCode = argNotification.GetNotificationCode();
            // The type string is matched case-insensitively and the code exactly, and every other
            // notification is ignored. Preferences are therefore written only here, pairing with
            // the single Load in the constructor.
            if (String.Equals(argNotification.GetNotificationType(), "altium.dxp.system", StringComparison.OrdinalIgnoreCase) && argNotification.GetNotificationCode() == 1023)
            {
                // Write out the preferences file
                AlnevioPreferences.Save();
            }            
        }

        private DXP.IOptionsPage CreateOptionsPage_General()
        {   
            // A new page object on each call, wrapped in the host's OptionsPage.
            return new DXP.OptionsPage(new AlnevioOptionsPage_General());            
        }

        /// <summary>
        /// Custom command implementations
        /// </summary>
        private void GetState_NewAlnevioBOM(DXP.IServerDocumentView argContext, ref string argParameters, ref bool argEnabled, ref bool argChecked, ref bool argVisible, ref string argCaption, ref string argImageFile)
        {
            // A new Commands object per call, so Commands instance fields start fresh each time;
            // the ref arguments pass straight through, so the values Commands sets reach the host.
            Commands cmd = new Commands();
            cmd.GetState_NewAlnevioBOM(argContext, ref argParameters, ref argEnabled, ref argChecked, ref argVisible, ref argCaption, ref argImageFile);
        }
        
        private void Command_NewAlnevioBOM(DXP.IServerDocumentView argView, ref string argParameters)
        {
            Commands cmd = new Commands();
            cmd.Command_NewAlnevioBOM(argView, ref argParameters);
        }

        /// <summary>
        /// Commands enables this command and sets its caption from the focused project's file name
        /// only when the FSM is idle and an analysis document can be found.
        /// </summary>
        private void GetState_ImportChanges(DXP.IServerDocumentView argContext, ref string argParameters, ref bool argEnabled, ref bool argChecked, ref bool argVisible, ref string argCaption, ref string argImageFile)
        {
            Commands cmd = new Commands();
            cmd.GetState_ImportChanges(argContext, ref argParameters, ref argEnabled, ref argChecked, ref argVisible, ref argCaption, ref argImageFile);
        }

        private void Command_ImportChanges(DXP.IServerDocumentView argView, ref string argParameters)
        {
            Commands cmd = new Commands();
            cmd.Command_ImportChanges(argView, ref argParameters);
        }

        private void GetState_UpdateSchematics(DXP.IServerDocumentView argContext, ref string argParameters, ref bool argEnabled, ref bool argChecked, ref bool argVisible, ref string argCaption, ref string argImageFile)
        {
            Commands cmd = new Commands();
            cmd.GetState_UpdateSchematics(argContext, ref argParameters, ref argEnabled, ref argChecked, ref argVisible, ref argCaption, ref argImageFile);
        }

        private void Command_UpdateSchematics(DXP.IServerDocumentView argView, ref string argParameters)
        {
            Commands cmd = new Commands();
            cmd.Command_UpdateSchematics(argView, ref argParameters);
        }

        private void GetState_UpdateHostedVault(DXP.IServerDocumentView argContext, ref string argParameters, ref bool argEnabled, ref bool argChecked, ref bool argVisible, ref string argCaption, ref string argImageFile)
        {
            Commands cmd = new Commands();
            cmd.GetState_UpdateHostedVault(argContext, ref argParameters, ref argEnabled, ref argChecked, ref argVisible, ref argCaption, ref argImageFile);
        }

        private void Command_UpdateHostedVault(DXP.IServerDocumentView argView, ref string argParameters)
        {
            Commands cmd = new Commands();
            cmd.Command_UpdateHostedVault(argView, ref argParameters);
        }

        /// <summary>
        /// ShowAll, Top5, Top10, Top20 and NoSolution all reach the shared filter state logic in
        /// Commands; the Top commands pass the price filter with a limit of 5, 10 or 20.
        /// </summary>
        private void GetState_ShowAll(DXP.IServerDocumentView argContext, ref string argParameters, ref bool argEnabled, ref bool argChecked, ref bool argVisible, ref string argCaption, ref string argImageFile)
        {
            Commands cmd = new Commands();
            cmd.GetState_ShowAll(argContext, ref argParameters, ref argEnabled, ref argChecked, ref argVisible, ref argCaption, ref argImageFile);
        }

        private void Command_ShowAll(DXP.IServerDocumentView argView, ref string argParameters)
        {
            Commands cmd = new Commands();
            cmd.Command_ShowAll(argView, ref argParameters);
        }

        private void GetState_Top5(DXP.IServerDocumentView argContext, ref string argParameters, ref bool argEnabled, ref bool argChecked, ref bool argVisible, ref string argCaption, ref string argImageFile)
        {
            Commands cmd = new Commands();
            cmd.GetState_Top5(argContext, ref argParameters, ref argEnabled, ref argChecked, ref argVisible, ref argCaption, ref argImageFile);
        }

        private void Command_Top5(DXP.IServerDocumentView argView, ref string argParameters)
        {
            Commands cmd = new Commands();
            cmd.Command_Top5(argView, ref argParameters);
        }

        private void GetState_Top10(DXP.IServerDocumentView argContext, ref string argParameters, ref bool argEnabled, ref bool argChecked, ref bool argVisible, ref string argCaption, ref string argImageFile)
        {
            Commands cmd = new Commands();
            cmd.GetState_Top10(argContext, ref argParameters, ref argEnabled, ref argChecked, ref argVisible, ref argCaption, ref argImageFile);
        }

        private void Command_Top10(DXP.IServerDocumentView argView, ref string argParameters)
        {
            Commands cmd = new Commands();
            cmd.Command_Top10(argView, ref argParameters);
        }

        private void GetState_Top20(DXP.IServerDocumentView argContext, ref string argParameters, ref bool argEnabled, ref bool argChecked, ref bool argVisible, ref string argCaption, ref string argImageFile)
        {
            Commands cmd = new Commands();
            cmd.GetState_Top20(argContext, ref argParameters, ref argEnabled, ref argChecked, ref argVisible, ref argCaption, ref argImageFile);
        }

        private void Command_Top20(DXP.IServerDocumentView argView, ref string argParameters)
        {
            Commands cmd = new Commands();
            cmd.Command_Top20(argView, ref argParameters);
        }

        private void GetState_NoSolution(DXP.IServerDocumentView argContext, ref string argParameters, ref bool argEnabled, ref bool argChecked, ref bool argVisible, ref string argCaption, ref string argImageFile)
        {
            Commands cmd = new Commands();
            cmd.GetState_NoSolution(argContext, ref argParameters, ref argEnabled, ref argChecked, ref argVisible, ref argCaption, ref argImageFile);
        }

        private void Command_NoSolution(DXP.IServerDocumentView argView, ref string argParameters)
        {
            Commands cmd = new Commands();
            cmd.Command_NoSolution(argView, ref argParameters);
        }

        private void GetState_ShowDetailedInfo(DXP.IServerDocumentView argContext, ref string argParameters, ref bool argEnabled, ref bool argChecked, ref bool argVisible, ref string argCaption, ref string argImageFile)
        {
            Commands cmd = new Commands();
            cmd.GetState_ShowDetailedInfo(argContext, ref argParameters, ref argEnabled, ref argChecked, ref argVisible, ref argCaption, ref argImageFile);
        }

        /// <summary>
        /// Commands toggles the row detail only when an analysis document is found; the checked
        /// state of this command follows AlnevioPreferences.UseLargeRows.
        /// </summary>
        private void Command_ShowDetailedInfo(DXP.IServerDocumentView argView, ref string argParameters)
        {
            Commands cmd = new Commands();
            cmd.Command_ShowDetailedInfo(argView, ref argParameters);
        }      
    }
}
