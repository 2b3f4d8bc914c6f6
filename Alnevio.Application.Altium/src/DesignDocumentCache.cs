/*
 * Opens the schematic or PCB documents of the workspace's focused project that the editor hasn't
 * loaded, and later closes only those again. A static dictionary keyed by full path records which
 * server documents were opened here, so the close methods leave documents that were already open
 * alone. Each open call pairs with the matching close call, and the schematic and PCB pairs share
 * the one dictionary. Errors are reported as soft exceptions and never thrown to the caller.
 */
using System;
using System.Collections.Concurrent;
using Alnevio.Platform.Core;
using EDP;
using PCB;
using SCH;
using DXP;

namespace Alnevio.Application.Altium
{
    internal class DesignDocumentCache
    {
        internal const string SCHEMATIC_DOC_TYPE = "SCH";
        internal const string PCB_DOC_TYPE = "PCB";
        /// <summary>
        /// Shared across all calls and both document kinds. An entry exists only for a document
        /// opened here and then found in the server, and closing removes it.
        /// </summary>
        static private ConcurrentDictionary<string, IServerDocument> documentCache = new ConcurrentDictionary<string, IServerDocument>();

        static internal bool OpenRequiredSchematicDocuments(IProject project)
        {
            bool failed = false;
            try
            {
                ISch_ServerInterface schematicServerInterface = SCH.GlobalVars.SchServer;
                // A missing schematic server is started and read again; if it still can't be
                // obtained, the method opens nothing and returns true.
                if ((schematicServerInterface == null) && DXP.GlobalVars.Client.StartServer(SCHEMATIC_DOC_TYPE)) schematicServerInterface = SCH.GlobalVars.SchServer;
                if (schematicServerInterface != null)
                {
                    // The documents come from the project that has focus in the workspace, which
                    // is read here in place of the argument.
                    project = IWorkspaceHelper.DM_FocusedProject((DXP.GlobalVars.DXPWorkSpace as IWorkspace));
                    if (project != null)
                    {
                        int docCount = project.DM_LogicalDocumentCount();
                        for (int docLoop = 0; docLoop < docCount; docLoop++)
                        {
                            IDocument chkDoc = IProjectHelper.DM_LogicalDocuments(project, docLoop);
                            if (chkDoc.DM_DocumentKind() == SCHEMATIC_DOC_TYPE)
                            {
                                string fullPath = chkDoc.DM_FullPath();
                                // Only documents the server doesn't already hold are opened. For
                                // example, with A.SchDoc open and B.SchDoc closed, only B is
                                // opened and cached, so a later close leaves A as the user had it.
                                if (ISch_ServerInterfaceHelper.GetSchDocumentByPath(schematicServerInterface, fullPath) == null) // cache doesn't have matching document
                                {
                                    IServerDocument servDoc = IClientHelper.OpenDocument(DXP.GlobalVars.Client, SCHEMATIC_DOC_TYPE, fullPath);
                                    // A document is recorded only once the server can find it by
                                    // path; if opening didn't load it, the close method won't
                                    // touch it. TryAdd keeps an existing entry for a repeated
                                    // path.
                                    if (ISch_ServerInterfaceHelper.GetSchDocumentByPath(schematicServerInterface, fullPath) != null) // cached
                                    {
                                        documentCache.TryAdd(fullPath, servDoc);
                                    }
                                }
                            }

                        }
                    }
                }
            }
            catch (Exception e)
            {
                // An exception ends the loop, so documents handled before it stay open and cached
                // while later ones are skipped, and the caller gets false.
                failed = true;
                ExceptionHandler.ReportSoftException(new ExceptionData() { exceptionCode = ExceptionCode.EXCEPTION_ERROR_OPENING_ALL_SCHEMATIC_DOCS, associatedException = e });
            }
            return !failed;
        }

        static public void CloseRequiredSchematicDocuments(IProject project)
        {
            try
            {
                ISch_ServerInterface schematicServerInterface = SCH.GlobalVars.SchServer;
                if ((schematicServerInterface == null) && DXP.GlobalVars.Client.StartServer(SCHEMATIC_DOC_TYPE)) schematicServerInterface = SCH.GlobalVars.SchServer;
                if (schematicServerInterface != null)
                {
                    project = IWorkspaceHelper.DM_FocusedProject((DXP.GlobalVars.DXPWorkSpace as IWorkspace));
                    if (project != null)
                    {
                        int docCount = project.DM_LogicalDocumentCount();
                        for (int docLoop = 0; docLoop < docCount; docLoop++)
                        {
                            IDocument chkDoc = IProjectHelper.DM_LogicalDocuments(project, docLoop);
                            if (chkDoc.DM_DocumentKind() == SCHEMATIC_DOC_TYPE)
                            {
                                string fullPath = chkDoc.DM_FullPath();
                                // Paths missing from the dictionary were open before the open call
                                // or never loaded, and are left as they are.
                                if (documentCache.ContainsKey(fullPath) )
                                {
                                    IServerDocument servDoc;
                                    // The entry is removed even when a modified document stays
                                    // open, so a later close call won't handle it again.
                                    documentCache.TryRemove(fullPath, out servDoc);                                    
                                    if (!servDoc.GetModified()) DXP.GlobalVars.Client.CloseDocument(servDoc); // closing a modified document always blocks with a Save Prompt
                                    else DXP.GlobalVars.Client.ShowDocumentDontFocus(servDoc);
                                }
                            }

                        }
                    }
                }
            }
            catch (Exception e)
            {
                // An exception ends the loop and leaves the remaining cached entries for a later
                // close call.
                ExceptionHandler.ReportSoftException(new ExceptionData() { exceptionCode = ExceptionCode.EXCEPTION_ERROR_CLOSING_ALL_SCHEMATIC_DOCS, associatedException = e });
            }
        }

        static internal bool OpenRequiredPCBDocuments(IProject project)
        {
            bool failed = false;
            try
            {
                IPCB_ServerInterface pcbServerInterface = PCB.GlobalVars.PCBServer;
                // Same startup rule as for schematics, applied to the PCB server.
                if ((pcbServerInterface == null) && DXP.GlobalVars.Client.StartServer(PCB_DOC_TYPE)) pcbServerInterface = PCB.GlobalVars.PCBServer;
                if (pcbServerInterface != null)
                {
                    project = IWorkspaceHelper.DM_FocusedProject((DXP.GlobalVars.DXPWorkSpace as IWorkspace));
                    if (project != null)
                    {
                        // force recompile to ensure we detect any deleted rules
                        if (project.DM_NeedsCompile())
                            project.DM_Compile();

                        int docCount = project.DM_LogicalDocumentCount();
                        for (int docLoop = 0; docLoop < docCount; docLoop++)
                        {
                            IDocument chkDoc = IProjectHelper.DM_LogicalDocuments(project, docLoop);
                            if (chkDoc.DM_DocumentKind() == PCB_DOC_TYPE)
                            {
                                string fullPath = chkDoc.DM_FullPath();
                                // Same path check as for schematics, using the PCB server's board
                                // lookup, so boards that are already open are neither reopened nor
                                // cached.
                                if (IPCB_ServerInterfaceHelper.GetPCBBoardByPath(pcbServerInterface, fullPath) == null) // cache doesn't have matching document
                                {
                                    IServerDocument servDoc = IClientHelper.OpenDocument(DXP.GlobalVars.Client, PCB_DOC_TYPE, fullPath);
                                    if (IPCB_ServerInterfaceHelper.GetPCBBoardByPath(pcbServerInterface, fullPath) != null) // cached
                                    {
                                        documentCache.TryAdd(fullPath, servDoc);
                                    }
                                }
                            }

                        }
                    }
                }
            }
            catch (Exception e)
            {
                failed = true;
                // As with schematics, a failure part way leaves the boards opened so far cached
                // and open, and returns false.
                ExceptionHandler.ReportSoftException(new ExceptionData() { exceptionCode = ExceptionCode.EXCEPTION_ERROR_OPENING_ALL_SCHEMATIC_DOCS, associatedException = e });
            }
            return !failed;
        }

        static public void CloseRequiredPCBDocuments(IProject project)
        {
            try
            {
                IPCB_ServerInterface pcbServerInterface = PCB.GlobalVars.PCBServer;
                if ((pcbServerInterface == null) && DXP.GlobalVars.Client.StartServer(PCB_DOC_TYPE)) pcbServerInterface = PCB.GlobalVars.PCBServer;
                if (pcbServerInterface != null)
                {
                    project = IWorkspaceHelper.DM_FocusedProject((DXP.GlobalVars.DXPWorkSpace as IWorkspace));
                    if (project != null)
                    {
                        int docCount = project.DM_LogicalDocumentCount();
                        for (int docLoop = 0; docLoop < docCount; docLoop++)
                        {
                            IDocument chkDoc = IProjectHelper.DM_LogicalDocuments(project, docLoop);
                            if (chkDoc.DM_DocumentKind() == PCB_DOC_TYPE)
                            {
                                string fullPath = chkDoc.DM_FullPath();
                                // Same rule as for schematics: only boards opened here are
                                // handled; unmodified ones are closed and modified ones stay open
                                // and are shown without taking focus.
                                if (documentCache.ContainsKey(fullPath))
                                {
                                    IServerDocument servDoc;
                                    documentCache.TryRemove(fullPath, out servDoc);
                                    if (!servDoc.GetModified()) DXP.GlobalVars.Client.CloseDocument(servDoc); // closing a modified document always blocks with a Save Prompt
                                    else DXP.GlobalVars.Client.ShowDocumentDontFocus(servDoc);
                                }
                            }

                        }
                    }
                }
            }
            catch (Exception e)
            {
                // An exception ends the loop and leaves the remaining board entries cached.
                ExceptionHandler.ReportSoftException(new ExceptionData() { exceptionCode = ExceptionCode.EXCEPTION_ERROR_CLOSING_ALL_SCHEMATIC_DOCS, associatedException = e });
            }
        }
    }
}
