using Alnevio.Application.Altium;
using System.Linq;

/// <summary>
/// Command handlers for the parts list document. Each GetState method always leaves the command
/// visible and enables it only when its checks pass; each Command method does nothing when no parts
/// list document can be found.
/// </summary>
public class Commands
{
    /// <summary>
    /// The check for an existing "SmartParts" document means a project can hold at most one parts
    /// list document, so the command turns off once one exists.
    /// </summary>
    public void GetState_NewAlnevioBOM(DXP.IServerDocumentView argContext, ref string argParameters, ref bool argEnabled, ref bool argChecked, ref bool argVisible, ref string argCaption, ref string argImageFile)
    {
        // Default to not being enabled and visible
        argEnabled = false;
        argVisible = true; 

        // Exit if the FSM is busy, as this is indicative that an event is being processed
        if (AlnevioAnalysisDocument.FSMIsBusy)
            return; 

        // Check to see if the focused project is valid
        EDP.IProject focusedProject = (DXP.GlobalVars.Client.GetDXPWorkspace() as EDP.IWorkspace).DM_FocusedProject();
        // A null focused project means there is no workspace context, so the command stays
        // disabled.
        if (null == focusedProject)
            return;

        // Exit if this is a FreeDocuments project, not a standard project
        if (null != focusedProject && "Free Documents" == focusedProject.DM_ObjectKindString())
            return;
         
        // Exit if we don't have space for a new smart parts document
        for (int i = 0; i < focusedProject.DM_LogicalDocumentCount(); i++)
            if ("SmartParts" == focusedProject.DM_LogicalDocuments(i).DM_DocumentKind())
                return; 

        // We now know that the context is valid
        argEnabled = true; 
        return; 
    }

    public void Command_NewAlnevioBOM(DXP.IServerDocumentView view, ref string parameters)
    {         
        // The document is created through the host's open-object command with Kind=SmartParts, so
        // NewDocumentInstance in the server module builds the instance.
        DXP.Utils.RunCommand("WorkspaceManager:OpenObject", "ObjectKind=NewAnything|Kind=SmartParts");
    }

    public void GetState_ImportChanges(DXP.IServerDocumentView argContext, ref string argParameters, ref bool argEnabled, ref bool argChecked, ref bool argVisible, ref string argCaption, ref string argImageFile)
    {
        // Default to not being enabled and visible
        argEnabled = false;
        argVisible = true; 

        // Exit if the FSM is busy, as this is indicative that an event is being processed
        if (AlnevioAnalysisDocument.FSMIsBusy)
            return; 

        // A null project name means there is no valid project or no parts list document, and the
        // command stays disabled.
        string projectName = CheckValidAnalysisDocumentGetProjectName(); 
        if (null != projectName)
        {
            // The caption includes the project file name so the menu shows which project the
            // import reads from.
            argCaption = "Import Changes from " + projectName;
            argEnabled = true;
        }        
    }

    public void Command_ImportChanges(DXP.IServerDocumentView view, ref string parameters)
    {
        AlnevioAnalysisDocument analysisDocument = GetPartAnalysisDocumentForProject();
        if (null != analysisDocument)
            analysisDocument.ExecuteIncrementalAnalysis();
    }

    public void GetState_UpdateSchematics(DXP.IServerDocumentView argContext, ref string argParameters, ref bool argEnabled, ref bool argChecked, ref bool argVisible, ref string argCaption, ref string argImageFile)
    {
        // Default to not being enabled and visible
        argEnabled = false;
        argVisible = true;

        // Exit if the FSM is busy, as this is indicative that an event is being processed
        if (AlnevioAnalysisDocument.FSMIsBusy)
            return;

        string projectName = CheckValidAnalysisDocumentGetProjectName();
        if (null != projectName)
        {
            argCaption = "Update Schematics in " + projectName;
            argEnabled = true;
        }
    }

    public void Command_UpdateSchematics(DXP.IServerDocumentView view, ref string parameters)
    {
        AlnevioAnalysisDocument analysisDocument = GetPartAnalysisDocumentForProject();
        if (null != analysisDocument)
            analysisDocument.ExecuteDesignUpdate();        
    }

    public void GetState_UpdateHostedVault(DXP.IServerDocumentView argContext, ref string argParameters, ref bool argEnabled, ref bool argChecked, ref bool argVisible, ref string argCaption, ref string argImageFile)
    {
        // Default to not being enabled and visible
        argEnabled = false;
        argVisible = true;

        // Exit if the FSM is busy, as this is indicative that an event is being processed
        if (AlnevioAnalysisDocument.FSMIsBusy)
            return;

        string projectName = CheckValidAnalysisDocumentGetProjectName();
        if (null != projectName)
        {
            // The vault name is read every time the state is queried, so a change in configuration
            // shows up without reloading.
            argCaption = "Update Vault '" + AltiumConfigurationManager.PrivateVaultName + "' with components from " + projectName;
            argEnabled = true;
        }
    }

    public void Command_UpdateHostedVault(DXP.IServerDocumentView view, ref string parameters)
    {
        AlnevioAnalysisDocument analysisDocument = GetPartAnalysisDocumentForProject();
        if (null != analysisDocument)
            analysisDocument.ExecuteVaultSync();            
    }

    public void GetState_ShowAll(DXP.IServerDocumentView argContext, ref string argParameters, ref bool argEnabled, ref bool argChecked, ref bool argVisible, ref string argCaption, ref string argImageFile)
    {
        // All filter commands share one state routine; the filter key is passed in argParameters
        // and marks the command as checked.
        ProcessFilterGetStateCommand(ref argParameters, ref argEnabled, ref argChecked, ref argVisible);
    }

    public void Command_ShowAll(DXP.IServerDocumentView view, ref string parameters)
    {
        ConfigureActiveFilter(ref parameters);
    }

    public void GetState_Top5(DXP.IServerDocumentView argContext, ref string argParameters, ref bool argEnabled, ref bool argChecked, ref bool argVisible, ref string argCaption, ref string argImageFile)
    {
        ProcessFilterGetStateCommand(ref argParameters, ref argEnabled, ref argChecked, ref argVisible);
    }

    public void Command_Top5(DXP.IServerDocumentView view, ref string parameters)
    {
        // Filters by price and keeps up to 5 results. Top10 and Top20 differ only in this limit.
        ConfigureActiveFilter(ref parameters, "price", 5);
    }

    public void GetState_Top10(DXP.IServerDocumentView argContext, ref string argParameters, ref bool argEnabled, ref bool argChecked, ref bool argVisible, ref string argCaption, ref string argImageFile)
    {
        ProcessFilterGetStateCommand(ref argParameters, ref argEnabled, ref argChecked, ref argVisible);
    }

    public void Command_Top10(DXP.IServerDocumentView view, ref string parameters)
    {
        ConfigureActiveFilter(ref parameters, "price", 10);
    }

    public void GetState_Top20(DXP.IServerDocumentView argContext, ref string argParameters, ref bool argEnabled, ref bool argChecked, ref bool argVisible, ref string argCaption, ref string argImageFile)
    {
        ProcessFilterGetStateCommand(ref argParameters, ref argEnabled, ref argChecked, ref argVisible);
    }

    public void Command_Top20(DXP.IServerDocumentView view, ref string parameters)
    {
        ConfigureActiveFilter(ref parameters, "price", 20);
    }

    public void GetState_NoSolution(DXP.IServerDocumentView argContext, ref string argParameters, ref bool argEnabled, ref bool argChecked, ref bool argVisible, ref string argCaption, ref string argImageFile)
    {
        ProcessFilterGetStateCommand(ref argParameters, ref argEnabled, ref argChecked, ref argVisible);
    }

    public void Command_NoSolution(DXP.IServerDocumentView view, ref string parameters)
    {
        // This filter has no result limit, so resultLimit stays null.
        ConfigureActiveFilter(ref parameters, "nosolution");
    }

    public void GetState_ShowDetailedInfo(DXP.IServerDocumentView argContext, ref string argParameters, ref bool argEnabled, ref bool argChecked, ref bool argVisible, ref string argCaption, ref string argImageFile)
    {
        // Default to not being enabled and visible
        argEnabled = false;
        argVisible = true;

        // Exit if the FSM is busy, as this is indicative that an event is being processed
        if (AlnevioAnalysisDocument.FSMIsBusy)
            return;

        string projectName = CheckValidAnalysisDocumentGetProjectName();
        if (null != projectName)
        {
            // The checked mark shows the current row size preference rather than a state held by
            // this class.
            argChecked = AlnevioPreferences.UseLargeRows;
            argEnabled = true;
        }
    }

    public void Command_ShowDetailedInfo(DXP.IServerDocumentView view, ref string parameters)
    {
        AlnevioAnalysisDocument analysisDocument = GetPartAnalysisDocumentForProject();
        if (null != analysisDocument)
            analysisDocument.ToggleMoreOrLess();         
    }
    
    /// <summary>
    /// The focused document is preferred when it is a SmartParts document. Otherwise the first
    /// SmartParts document in the focused project is used, skipping Free Documents projects.
    /// Returns null when no path is found or when the server document is not an
    /// AlnevioAnalysisDocument.
    /// </summary>
    private AlnevioAnalysisDocument GetPartAnalysisDocumentForProject()
    {  
        EDP.IWorkspace currentWorkspace = (DXP.GlobalVars.Client.GetDXPWorkspace() as EDP.IWorkspace);
        EDP.IProject focusedProject = currentWorkspace.DM_FocusedProject();

        // Check to see if we can use the focused document first
        EDP.IDocument focusedDocument = currentWorkspace.DM_FocusedDocument();          
        string documentPath = string.Empty; 
        if (null != focusedDocument && "SmartParts" == focusedDocument.DM_DocumentKind())
            documentPath = focusedDocument.DM_FullPath(); 

        // The loop runs only when the focused document gave no path. An empty string marks "not
        // found yet".
        if (string.Empty == documentPath && null != focusedProject && "Free Documents" != focusedProject.DM_ObjectKindString())  
            for (int i = 0; i < focusedProject.DM_LogicalDocumentCount(); i++)
            {
                EDP.IDocument logicalDocument = focusedProject.DM_LogicalDocuments(i);
                if ("SmartParts" == logicalDocument.DM_DocumentKind())
                {
                    documentPath = logicalDocument.DM_FullPath(); 
                    break; 
                }                    
            }

        if (string.Empty != documentPath)
        {
            // The path is turned back into the host's live server document, so only documents the
            // host has open are returned.
            DXP.IServerDocument serverDocument = DXP.GlobalVars.Client.GetDocumentByPath(documentPath);
            if (null != serverDocument)
                return serverDocument as AlnevioAnalysisDocument;
        }

        return null; 
    }

    /// <summary>
    /// Returns the project file name only when there is a focused standard project and a parts list
    /// document can be found. Otherwise it returns null, and callers read null as "disable the
    /// command".
    /// </summary>
    private string CheckValidAnalysisDocumentGetProjectName()
    {
        EDP.IProject focusedProject = (DXP.GlobalVars.Client.GetDXPWorkspace() as EDP.IWorkspace).DM_FocusedProject();
        AlnevioAnalysisDocument analysisDocument = GetPartAnalysisDocumentForProject();
        if (null != focusedProject && null != analysisDocument && "Free Documents" != focusedProject.DM_ObjectKindString())
            return focusedProject.DM_ProjectFileName(); 
        return null; 
    }    

    /// <summary>
    /// This is per instance, and the server module creates a new Commands object for each call, so
    /// the value is not kept between commands.
    /// </summary>
    string activeFilterCaption = string.Empty; 

    private void ProcessFilterGetStateCommand(ref string argParameters, ref bool argEnabled, ref bool argChecked, ref bool argVisible)
    {
        // Default to not being enabled and visible
        argEnabled = false;
        argVisible = true;

        // Exit if the FSM is busy, as this is indicative that an event is being processed
        if (AlnevioAnalysisDocument.FSMIsBusy)
            return;
        
        if (null != CheckValidAnalysisDocumentGetProjectName())
        {
            argEnabled = true;
            // The command is checked when its parameter string equals the document's active filter
            // string. The two must use the same format.
            argChecked = (GetActiveFilter() == argParameters);
        }
    }

    private void ConfigureActiveFilter(ref string parameters, string filter = null, int? resultLimit = null)
    {
        AlnevioAnalysisDocument analysisDocument = GetPartAnalysisDocumentForProject();
        if (null != analysisDocument)
        {
            analysisDocument.ConfigureAnalysisResultsFilter(filter, resultLimit);              
            // Set only when a document exists, so a command with no target leaves the caption as
            // it was.
            activeFilterCaption = parameters; 
        }            
    }

    /// <summary>
    /// Returns an empty string when there is no document, so no filter command appears checked.
    /// </summary>
    string GetActiveFilter()
    {
        AlnevioAnalysisDocument analysisDocument = GetPartAnalysisDocumentForProject();
        if (null != analysisDocument)
            return analysisDocument.GetActiveResultsFilter(); 
        return string.Empty; 
    }
}
