/*
 * Turns the symbols and footprints of the focused design project into per-part library files in
 * the system temp folder, then fingerprints each file with an MD5 hash. The file path and hash are
 * recorded on the caller's design model objects. Three entry points share the temp folders and the
 * static project field: one builds and splits an integrated library, one rebuilds each placed
 * schematic component as its own library, and one does the same for each placed board component.
 * Hashing loads a saved file back and serialises a fixed sequence of properties into one string,
 * so the order of fields in the serialiser helpers defines the fingerprint.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using Alnevio.Platform.Core;
using Alnevio.Platform.Analyser;
using Alnevio.Platform.Cloud;
using DXP;
using SCH;
using EDP;
using PCB;
using Alnevio.Platform.Resources;

namespace Alnevio.Application.Altium
{
    /// <summary>
    /// Every member is static, so the working folders and the project field are shared by all
    /// callers in the process. A later call clears and refills the same split folders that an
    /// earlier call filled, and it replaces the project field. Results from one run therefore stay
    /// valid only until the next run of the same kind starts.
    /// </summary>
    internal class ECADLibrary
    {
        /// <summary>
        /// Each entry method assigns this from the workspace's focused project and reads it only
        /// within that same call. Nothing here sets it back to null afterwards, so it keeps the
        /// last project seen until another entry method runs.
        /// </summary>
        static IProject project;
        /// <summary>
        /// This one string does two jobs. It is passed to StartServer to start the schematic
        /// editor, and it is compared with DM_DocumentKind to pick out schematic documents, so
        /// changing it affects both uses.
        /// </summary>
        public const string SCHEMATIC_DOC_TYPE = "SCH";
        /// <summary>
        /// Serves the same two roles for the board side: it names the server that StartServer
        /// launches and the document kind that ExtractFootprints scans.
        /// </summary>
        public const string PCB_DOC_TYPE = "PCB";

        /// <summary>
        /// These are subfolder names under the user temp path. Extracted receives the unpacked
        /// sources of the integrated library, and the two split folders receive one library file
        /// per part together with their GUID copy folders. Path.Combine keeps the trailing
        /// backslash, so every resulting location ends in a separator.
        /// </summary>
        const string extractedLibFolder = "Extracted\\";
        const string splitSchLibsFolder = "SplitSchLibs\\";
        const string splitPCBLibsFolder = "SplitPCBLibs\\";

        /// <summary>
        /// Every read goes through GetTempFolder, so the folder is created on demand and callers
        /// never need to create it first. The path is recomputed on each access rather than cached.
        /// </summary>
        private static string ExtractedLibLocation
        {
            get
            {
                return GetTempFolder(extractedLibFolder);
            }
        }

        private static string SplitSchLibsLocation
        {
            get
            {
                return GetTempFolder(splitSchLibsFolder); 
            }
        }

        private static string SplitPCBLibsLocation
        {
            get
            {
                return GetTempFolder(splitPCBLibsFolder);
            }
        }

        /// <summary>
        /// Combines the user temp path with the folder name and creates the folder if it is
        /// missing. For example, "Extracted\" becomes "&lt;temp&gt;\Extracted\". CreateDirectory
        /// also creates any missing parents, and calling it on an existing folder does nothing.
        /// </summary>
        private static string GetTempFolder(string folder)
        {
            string libLocation = System.IO.Path.Combine(System.IO.Path.GetTempPath(), folder);
            if (!System.IO.Directory.Exists(libLocation))
            { 
                System.IO.Directory.CreateDirectory(libLocation);
            }
            return libLocation;
        }

        /// <summary>
        /// Deletes only the files directly inside the folder. Subfolders and their contents stay.
        /// DirectoryInfo.GetFiles throws if the folder is absent, but every caller passes a
        /// location property that has just created it. A file that cannot be deleted throws, and
        /// the caller's try block reports that throw.
        /// </summary>
        private static void CleanDirectory(string directoryName)
        {
            System.IO.DirectoryInfo directoryInfo = new System.IO.DirectoryInfo(directoryName);
            if (directoryInfo != null)
            {
                foreach (System.IO.FileInfo file in directoryInfo.GetFiles())
                {
                    file.Delete();
                }
            }
        }

        /// <summary>
        /// Builds an integrated library from the focused project and extracts its sources. The
        /// first schematic and PCB library found are split into one file per part. Symbols and
        /// footprints are then matched to those files by name, case-insensitively. Returns true if
        /// either side produced split files. Exceptions are reported and produce false unless a
        /// side had already succeeded.
        /// </summary>
        internal static bool ExtractLibraryFromProject(DesignProjectModelObject designProjectModelObject)
        {
            // This flag is set only after a side has produced split files, and nothing clears it.
            // If the schematic side completes and the board side then throws, the method still
            // returns true.
            bool librariesExtracted = false;
            try
            {
                EDP.IWorkspace workspace = DXP.GlobalVars.DXPWorkSpace as EDP.IWorkspace;
                EDP.IWorkspaceHelper.DM_FocusedDocument(workspace);
                // The project is stored in a static field, so concurrent calls would overwrite
                // each other.
                project = EDP.IWorkspaceHelper.DM_FocusedProject(workspace);

                if (project != null)
                {
                    // The project is compiled first so the generated library reflects its current
                    // state.
                    if (project.DM_NeedsCompile())
                    {
                        project.DM_Compile();
                    }
                    // The path is read after compiling and is later rewritten to find the
                    // generated library. A project file named Board.PrjPcb, for example, leads to
                    // a lookup of board.intlib in the same folder.
                    string projectLocation = project.DM_ProjectFullPath();
                    // Either server can be null at this point if its editor has not been started
                    // in this session. The two blocks below then try to start each one.
                    SCH.ISch_ServerInterface schServer = SCH.GlobalVars.SchServer;
                    PCB.IPCB_ServerInterface pcbServer = PCB.GlobalVars.PCBServer;
                    
                    // The editor server is started on demand. If starting fails, the server stays
                    // null and extraction is skipped.
                    if (schServer == null)
                    { 
                        if (DXP.GlobalVars.Client.StartServer(ECADLibrary.SCHEMATIC_DOC_TYPE))
                        { 
                            schServer = SCH.GlobalVars.SchServer;
                        }
                    }

                    if (pcbServer == null )
                    {
                        if (DXP.GlobalVars.Client.StartServer(ECADLibrary.PCB_DOC_TYPE))
                        {
                            pcbServer = PCB.GlobalVars.PCBServer;
                        }
                    }

                    // Both servers are required even though each side uses only one of them. If
                    // either server fails to start, the whole extraction is skipped and the method
                    // returns false.
                    if (schServer != null && pcbServer != null)
                    {
                        // Runs the host command that builds the integrated library from the
                        // focused project. Its outcome is not checked here; success is judged only
                        // by whether the expected file exists afterwards.
                        DXP.Utils.RunCommand("IntegratedLibrary:CreateLibraryFromProject", string.Empty);
                        // The output path assumes the library is written next to the project with
                        // the extension swapped. ToLower changes the whole path, which matters
                        // only on case-sensitive file systems.
                        string intLibFile = projectLocation.ToLower().Replace(".prjpcb", ".intlib");

                        if (System.IO.File.Exists(intLibFile))
                        {
                            // Earlier results are cleared so that stale split files are not
                            // matched. Only files are deleted, so GUID subfolders from earlier
                            // copies remain.
                            CleanDirectory(ECADLibrary.ExtractedLibLocation);
                            CleanDirectory(ECADLibrary.SplitSchLibsLocation);
                            CleanDirectory(ECADLibrary.SplitPCBLibsLocation);


                            // Unpacks the source libraries of the integrated library into the
                            // Extracted folder. That folder was just emptied, so the searches
                            // below see only the sources from this run.
                            EDP.Utils.LoadIntegratedLibraryManager().ExtractSourcesToPath(intLibFile, ECADLibrary.ExtractedLibLocation);

                            // GetFiles with a pattern searches only the top folder, so sources
                            // unpacked into subfolders would not be found. Schematic and board
                            // sources are collected separately and are handled independently
                            // below.
                            string[] extractedSchLibs = System.IO.Directory.GetFiles(ECADLibrary.ExtractedLibLocation, "*.schlib");
                            string[] extractedPCBLibs = System.IO.Directory.GetFiles(ECADLibrary.ExtractedLibLocation, "*.pcblib");

                            if (extractedSchLibs.Length > 0)
                            { 
                                // Only the first extracted schematic library is used. Any others
                                // are ignored.
                                string extractedSchLibFile = extractedSchLibs[0];
                                // The library has to be opened as a document before the server can
                                // return it by path. If opening fails, no split happens, but the
                                // split folder is still scanned; because it was emptied earlier,
                                // it then holds nothing and this side reports no success.
                                if (DXP.GlobalVars.Client.OpenDocument("SCHLIB", extractedSchLibFile) != null)
                                {
                                    SCH.ISch_Document schLibraryFromPath = schServer.GetSchDocumentByPath(extractedSchLibFile);
                                                                        
                                    if (schLibraryFromPath != null)
                                    { 
                                        SCH.ISch_Lib schLibrary = schLibraryFromPath as SCH.ISch_Lib;
                                        if (schLibrary != null)
                                        {
                                            // Writes one schematic library per component into the
                                            // split folder, with the option flags passed as shown.
                                            // The matching below compares symbol names with the
                                            // names of these files, so a symbol is found only if
                                            // the split produced a file with its name.
                                            schLibrary.SplitIntoComponents(ECADLibrary.SplitSchLibsLocation, true, false, false, true);
                                        }
                                    }
                                }

                                string[] splitSchLibs = System.IO.Directory.GetFiles(ECADLibrary.SplitSchLibsLocation, "*.schlib");

                                if (splitSchLibs.Length > 0)
                                {
                                    // Every split file is copied into its own GUID folder, and the
                                    // mapping points at these copies.
                                    List<string> librariesToScanList = SplitToTempFolders(splitSchLibs.ToList());

                                    // Uses the default ordinal comparer. Because the keys and the
                                    // lookups below are both lowercased, matching ignores case
                                    // while the stored paths keep their original spelling.
                                    Dictionary<string, string> schLibNameToFileMapping = new Dictionary<string, string>();

                                    // Keys are lowercased file names, so matching ignores case.
                                    // When names clash, AddUnique decides which file wins.
                                    librariesToScanList.ToList().ForEach(x => schLibNameToFileMapping.AddUnique(System.IO.Path.GetFileNameWithoutExtension(x).ToLower(), x));

                                    // For example, the symbol "RES" is looked up under the key
                                    // "res" and picks up the copy of Res.SchLib if one exists. A
                                    // symbol with no matching file keeps its existing LibraryFile
                                    // and hash; nothing is cleared for it.
                                    foreach (SymbolObject symbolObject in designProjectModelObject.AllSymbolObjects)
                                    {
                                        if (schLibNameToFileMapping.ContainsKey(symbolObject.SymbolName.ToLower()))
                                        {
                                            symbolObject.LibraryFile = schLibNameToFileMapping[symbolObject.SymbolName.ToLower()];
                                            // The hash is read from the GUID-folder copy that was
                                            // just stored. Inside that file the symbol is found by
                                            // its SymbolName in the original case, not by the
                                            // lowercased key.
                                            symbolObject.LibraryFileHash = ECADLibrary.SchLibHash(schServer, symbolObject.LibraryFile, symbolObject.SymbolName);
                                        }
                                    }
                                    // Success is reported once split files exist, even if no
                                    // symbol matched.
                                    librariesExtracted = true;
                                }
                            }

                            if (extractedPCBLibs.Length > 0)
                            {
                                // As on the schematic side, only the first board library found is
                                // split. Any further extracted board libraries contribute nothing.
                                string extractedPCBLibFile = extractedPCBLibs[0];
                                if (DXP.GlobalVars.Client.OpenDocument("PCBLIB", extractedPCBLibFile) != null)
                                {
                                    IPCB_Library pcbLibrary = pcbServer.GetPCBLibraryByPath(extractedPCBLibFile);

                                    if (pcbLibrary != null)
                                    {
                                        // Splits the board library into one file per footprint in
                                        // the split folder. Those file names become the keys that
                                        // footprints are matched against below.
                                        pcbLibrary.SplitIntoComponents(ECADLibrary.SplitPCBLibsLocation, true, true);
                                    }
                                }

                                string[] splitPCBLibs = System.IO.Directory.GetFiles(ECADLibrary.SplitPCBLibsLocation, "*.pcblib");

                                if (splitPCBLibs.Length > 0)
                                {
                                    List<string> librariesToScanList = SplitToTempFolders(splitPCBLibs.ToList());

                                    Dictionary<string, string> pcbLibNameToFileMapping = new Dictionary<string, string>();

                                    // Uses the same lowercased-key rule as the schematic mapping,
                                    // so "SOIC8" and "soic8" resolve to the same entry.
                                    librariesToScanList.ToList().ForEach(x => pcbLibNameToFileMapping.AddUnique(System.IO.Path.GetFileNameWithoutExtension(x).ToLower(), x));

                                    foreach (FootprintObject footprintObject in designProjectModelObject.AllFootprintObjects)
                                    {
                                        if (pcbLibNameToFileMapping.ContainsKey(footprintObject.FootprintName.ToLower()))
                                        {
                                            footprintObject.LibraryFile = pcbLibNameToFileMapping[footprintObject.FootprintName.ToLower()];
                                            // No component name is passed here. PCBLibHash finds
                                            // the footprint from the copy's file name, which is
                                            // the split file's own name in its original case.
                                            footprintObject.LibraryFileHash = ECADLibrary.PCBLibHash(pcbServer, footprintObject.LibraryFile);
                                        }
                                    }
                                    librariesExtracted = true;
                                }
                            }
                        }
                    }
                }
            }
            catch (Exception e)
            {
                // The exception is reported as a soft exception and the method then returns
                // normally. Any flags already set, and any model objects already updated before
                // the throw, keep their new values.
                ExceptionHandler.ReportSoftException(new ExceptionData() { exceptionCode = ExceptionCode.EXCEPTION_EXTRACTING_LIBRARY_FROM_PROJECT, associatedException = e });
            }
            return librariesExtracted;
        }


        /// <summary>
        /// Rebuilds every placed schematic component as its own single-part library in the split
        /// folder, then links each file and its hash to the matching component record. Returns
        /// false only when the schematic server is unavailable or an exception occurs.
        /// </summary>
        internal static bool ExtractSymbols(DesignProjectModelObject designProjectModelObject)
        {
            // This flag becomes true only when the server is missing or an exception is caught.
            // Components that are skipped or documents that are not found do not set it.
            bool hasErrors = false;
            List<string> errorComponents = new List<string>();
            try
            {
                SCH.ISch_ServerInterface schServer = SCH.GlobalVars.SchServer;

                if (schServer == null)
                { 
                    if (DXP.GlobalVars.Client.StartServer(ECADLibrary.SCHEMATIC_DOC_TYPE))
                    { 
                        schServer = SCH.GlobalVars.SchServer;
                    }
                }

                // The folder is cleared before any export so that files from a previous run are
                // not mixed with this one.
                CleanDirectory(ECADLibrary.SplitSchLibsLocation);
                if (schServer != null)
                { 
                    // Unlike ExtractLibraryFromProject, this method does not call
                    // DM_FocusedDocument before reading the focused project.
                    project = EDP.IWorkspaceHelper.DM_FocusedProject(DXP.GlobalVars.DXPWorkSpace as EDP.IWorkspace);

                    if (project != null)
                    {
                        // The required schematic documents are opened so that the server can
                        // return them by path below. If opening fails, nothing is exported, but
                        // the method still returns true because hasErrors stays false.
                        if (DesignDocumentCache.OpenRequiredSchematicDocuments(project))
                        {
                            if (project.DM_NeedsCompile())
                            {
                                project.DM_Compile();
                            }
                            // Logical documents are visited by index. Any document whose kind is
                            // not SCH, such as a board, is passed over.
                            int projectDocumentsCount = project.DM_LogicalDocumentCount();
                            for (int projectDocumentIndex = 0; projectDocumentIndex < projectDocumentsCount; projectDocumentIndex++)
                            {
                                EDP.IDocument projectDocument = EDP.IProjectHelper.DM_LogicalDocuments(project, projectDocumentIndex);
                                // Only logical documents of schematic kind are scanned.
                                if (projectDocument.DM_DocumentKind() == SCHEMATIC_DOC_TYPE)
                                {
                                    string documentPath = projectDocument.DM_FullPath();

                                    // If the server cannot return a document for this path, that
                                    // document is skipped silently and hasErrors is not set.
                                    SCH.ISch_Document schematicDocument = schServer.GetSchDocumentByPath(documentPath);

                                    if (schematicDocument != null)
                                    {
                                        SCH.ISch_Iterator schematicIterator = schematicDocument.SchIterator_Create();

                                        if (schematicIterator != null)
                                        {
                                            // The filter limits the iterator to component objects,
                                            // so the casts below see only components. When the
                                            // sequence ends, the cast yields null and the loop
                                            // stops.
                                            SCH.TObjectSet objectFilterSet = new SCH.TObjectSet();
                                            objectFilterSet.Add(SCH.TObjectId.eSchComponent);
                                            schematicIterator.AddFilter_ObjectSet(objectFilterSet);
                                            SCH.ISch_Component schematicComponent = schematicIterator.FirstSchObject() as SCH.ISch_Component;
                                            while (schematicComponent != null)
                                            {
                                                // Only placed components whose unique id appears in
                                                // some component record are exported. Any others are
                                                // listed in errorComponents.
                                                if (designProjectModelObject.componentObjects.Any(x => x.allUniquePartReferences.Any(y => y == schematicComponent.GetState_UniqueId())))
                                                {
                                                    // When several records share this id, the first one
                                                    // in list order wins.
                                                    ComponentObject componentObject = designProjectModelObject.componentObjects.First(x => x.allUniquePartReferences.Any(y => y == schematicComponent.GetState_UniqueId()));

                                                    // A fresh in-memory library is created for each
                                                    // placed component, so each saved file holds exactly
                                                    // one symbol.
                                                    SCH.ISch_Lib schematicLibrary = schServer.CreateSchLibrary();

                                                    SCH.ISch_Component replicatedComponent = schematicComponent.Replicate() as SCH.ISch_Component;
                                                    
                                                    // The library reference is set to the component's
                                                    // UniqueReference. SchLibHash later looks the symbol
                                                    // up by that same string, so the two must match.
                                                    replicatedComponent.SetState_LibReference(componentObject.UniqueReference);

                                                    // The designator text is part of the hash data, so
                                                    // the instance number is reset to keep identical
                                                    // parts from hashing differently.
                                                    ResetComponentDesignator(replicatedComponent);

                                                    // The mirror is undone before the rotation so that
                                                    // the following rotation acts on an unmirrored
                                                    // symbol.
                                                    if (replicatedComponent.GetState_IsMirrored())
                                                    {
                                                        replicatedComponent.Mirror(schematicComponent.GetState_Location());
                                                    }

                                                    if (replicatedComponent.GetState_Orientation() != TRotationBy90.eRotate0)
                                                    {
                                                        // Rotating by (4 - orientation) quarter turns undoes
                                                        // the placement rotation. A part at 90 degrees
                                                        // (value 1) is turned by 3 more quarters to reach 0.
                                                        replicatedComponent.RotateBy90(replicatedComponent.GetState_Location(), (TRotationBy90)(4 - (int)replicatedComponent.GetState_Orientation()));
                                                    }

                                                    // Moving to the origin keeps placement coordinates
                                                    // out of the saved symbol. This matters because the
                                                    // hash includes object locations.
                                                    replicatedComponent.MoveToXY(0, 0);
                                                    schematicLibrary.AddSchComponent(replicatedComponent);
                                                    // The file name is the component record's
                                                    // UniqueReference plus ".SchLib", so reference ABC
                                                    // gives "<split>\ABC.SchLib". When several placed
                                                    // parts share one record, each part writes to this
                                                    // same path. Each pass then makes a new copy and
                                                    // reassigns the symbols, so the last part processed
                                                    // decides the file and hash they keep.
                                                    string destinationLibrary = System.IO.Path.Combine(ECADLibrary.SplitSchLibsLocation, componentObject.UniqueReference + ".SchLib");
                                                    schematicLibrary.SaveToFile(destinationLibrary);

                                                    // The in-memory library is released once it has been
                                                    // saved, because the file is all that is needed
                                                    // afterwards.
                                                    schServer.DestroySchLibrary(ref schematicLibrary);

                                                    // Every call makes a new GUID folder under the split
                                                    // folder. The symbols store the path of this copy,
                                                    // not the path in the temp folder.
                                                    string schLocation = ECADLibrary.CopyToReleaseFolder(destinationLibrary);

                                                    foreach (SymbolObject symbolObject in componentObject.symbolObjects)
                                                    {
                                                        symbolObject.LibraryFile = schLocation;
                                                        // The hash is taken from the temp-folder file, not
                                                        // from the released copy, because the copy is
                                                        // byte-identical. Every symbol of the component gets
                                                        // the same file and hash.
                                                        symbolObject.LibraryFileHash = ECADLibrary.SchLibHash(schServer, destinationLibrary, componentObject.UniqueReference);
                                                    }
                                                }
                                                else
                                                {
                                                    // The collected designators are never returned or
                                                    // reported, and they do not set hasErrors.
                                                    errorComponents.Add(schematicComponent.GetState_SchDesignator().GetState_Text());
                                                }
                                                // Advancing happens after both branches, so a
                                                // skipped component never stalls the loop.
                                                schematicComponent = schematicIterator.NextSchObject() as SCH.ISch_Component;
                                            }
                                            // The iterator is released after use.
                                            schematicDocument.SchIterator_Destroy(ref schematicIterator);
                                        }
                                    }
                                }
                            }
                        } 
                        // This runs even when opening the schematics failed, so any documents that
                        // were partly opened still get closed.
                        DesignDocumentCache.CloseRequiredSchematicDocuments(project);
                    }
                }
                else
                {
                    // Reaching this branch means the schematic server is still null after the
                    // start attempt, so the method returns false.
                    hasErrors = true;
                }
            }
            catch (Exception e)
            {
                hasErrors = true;
                ExceptionHandler.ReportSoftException(new ExceptionData() { exceptionCode = ExceptionCode.EXCEPTION_EXTRACTING_SYMBOLS, associatedException = e });
            }
            // True means no server failure and no exception. It does not mean that every placed
            // component was exported.
            return !hasErrors;
        }


        /// <summary>
        /// Rewrites the designator of the given component in place.
        /// </summary>
        static void ResetComponentDesignator(SCH.ISch_Component schematicComponent)
        {
            // Changes the designator of the replicated copy in place. The text is computed by the
            // string overload below.
            SCH.ISch_Designator designatorObject = schematicComponent.GetState_SchDesignator();
            string designatorValue = designatorObject.GetState_Text();

            designatorObject.SetState_Text(ResetComponentDesignator(designatorValue));
        }


        /// <summary>
        /// Strips the numeric suffix from a designator and appends "?", so "R12" becomes "R?" and
        /// "U3A" becomes "U?". With no digit after the first character the whole text is kept, so
        /// "LED" becomes "LED?".
        /// </summary>
        static string ResetComponentDesignator(string designatorValue)
        {
            // An empty designator skips the loop entirely and comes back as just "?".
            string finalValue = designatorValue; // by default same as designated value

            // A digit at index 0 is skipped, so a designator that starts with a digit is kept
            // whole before "?" is appended.
            for (int index = 0; index < designatorValue.Length; index++)
            {
                int testValue;
                // Each character is parsed on its own, so only a single digit succeeds here. For
                // example, "IC10" finds '1' at index 2 and gives "IC?", and "1R5" skips the
                // leading 1, cuts at '5' and gives "1R?".
                if (Int32.TryParse(designatorValue[index].ToString(), out testValue) && index > 0)
                {
                    finalValue = designatorValue.Substring(0, index);
                    break;
                }
            }
            finalValue += "?"; // always added ?

            return finalValue;
        }


        /// <summary>
        /// Exports each placed board component as its own footprint library and links each file and
        /// its hash to component records. Returns false if the server is missing, if any
        /// component's file was not produced, or if an exception occurs.
        /// </summary>
        internal static bool ExtractFootprints(DesignProjectModelObject designProjectModelObject)
        {
            // Unlike ExtractSymbols, this flag is also set when a component's output file is
            // missing. Any single missing footprint therefore makes the whole call return false,
            // while the remaining components are still processed.
            bool hasErrors = false;
            try
            {
                IPCB_ServerInterface pcbServer = PCB.GlobalVars.PCBServer;

                if (pcbServer == null)
                { 
                    if (DXP.GlobalVars.Client.StartServer(ECADLibrary.PCB_DOC_TYPE))
                    { 
                        pcbServer = PCB.GlobalVars.PCBServer;
                        
                    }
                }

                if (pcbServer != null)
                { 
                    project = EDP.IWorkspaceHelper.DM_FocusedProject(DXP.GlobalVars.DXPWorkSpace as EDP.IWorkspace);

                    if (project != null)
                    {
                        // The board documents are opened so that GetPCBBoardByPath can return
                        // them. If opening fails, the loop is skipped and the method returns true
                        // unless something else failed.
                        if (DesignDocumentCache.OpenRequiredPCBDocuments(project))
                        {
                            if (project.DM_NeedsCompile())
                            {
                                project.DM_Compile();
                            }
                            int projectDocumentsCount = project.DM_LogicalDocumentCount();
                            for (int projectDocumentIndex = 0; projectDocumentIndex < projectDocumentsCount; projectDocumentIndex++)
                            {
                                EDP.IDocument projectDocument = EDP.IProjectHelper.DM_LogicalDocuments(project, projectDocumentIndex);
                                // Only logical documents of the PCB kind are scanned. Schematic
                                // sheets are skipped here.
                                if (projectDocument.DM_DocumentKind() == PCB_DOC_TYPE)
                                {
                                    string documentPath = projectDocument.DM_FullPath();

                                    // A null board from the server skips this document without
                                    // setting hasErrors.
                                    PCB.IPCB_Board pcbBoard = pcbServer.GetPCBBoardByPath(documentPath) as PCB.IPCB_Board;

                                    if (pcbBoard != null)
                                    {
                                        PCB.IPCB_BoardIterator pcbBoardIterator = pcbBoard.BoardIterator_Create();

                                        if (pcbBoardIterator != null)
                                        {
                                            // Restricts iteration to component objects. Tracks,
                                            // vias and other board primitives are not visited
                                            // here.
                                            PCB.TObjectSet allPCBComponents = new PCB.TObjectSet();
                                            allPCBComponents.Add(PCB.TObjectId.eComponentObject);
                                            pcbBoardIterator.AddFilter_ObjectSet(allPCBComponents);
                                            // Without the all-layers filter, components on the
                                            // bottom side could be skipped.
                                            pcbBoardIterator.AddFilter_AllLayers();
                                            PCB.IPCB_Component pcbComponent = pcbBoardIterator.FirstPCBObject() as PCB.IPCB_Component;
                                            while (pcbComponent != null)
                                            {
                                                // The component is replicated together with its
                                                // children so the board copy is left untouched while
                                                // it is moved, re-layered and rotated.
                                                PCB.IPCB_Component replicatedComponent = pcbComponent.ReplicateWithChildren() as PCB.IPCB_Component;

                                                // Position, side and rotation are normalised so the
                                                // same footprint placed differently yields the same
                                                // geometry and hash.
                                                replicatedComponent.MoveToXY(0, 0);
                                                replicatedComponent.SetState_Layer(PCB.TV6_Layer.eTopLayer);
                                                // The rotation is set after the layer change, so the
                                                // flip does not leave a residual angle.
                                                replicatedComponent.SetState_Rotation(0);

                                                // A new library per component means each split
                                                // produces exactly one footprint file.
                                                PCB.IPCB_Library library = pcbServer.CreatePCBLibrary();

                                                // The new library component starts empty. It
                                                // receives a pattern name and copies of the
                                                // primitives below.
                                                PCB.IPCB_LibComponent footPrintComponent = library.CreateNewComponent();

                                                // The footprint pattern name is the component's
                                                // unique id. Splitting writes one file per pattern,
                                                // so the expected file is named "<UniqueId>.PcbLib",
                                                // and PCBLibHash finds the component by that file
                                                // name.
                                                footPrintComponent.SetState_Pattern(replicatedComponent.GetState_UniqueId());

                                                // Iterates the children of the replicated,
                                                // normalised component, so the copied primitives
                                                // carry the geometry after the move, flip and
                                                // rotation.
                                                PCB.IPCB_GroupIterator groupIterator = replicatedComponent.GroupIterator_Create();
                                                for (PCB.IPCB_Primitive primitiveObject = groupIterator.FirstPCBObject(); primitiveObject != null; primitiveObject = groupIterator.NextPCBObject())
                                                {
                                                    // The primitives are replicated again so the library
                                                    // owns its own copies, separate from the replicated
                                                    // component.
                                                    PCB.IPCB_Primitive newPrimitive = primitiveObject.Replicate() as PCB.IPCB_Primitive;
                                                    if (newPrimitive != null)
                                                    {
                                                        footPrintComponent.AddPCBObject(newPrimitive);
                                                    }
                                                }

                                                // The group iterator is released before the library
                                                // is split and destroyed.
                                                replicatedComponent.GroupIterator_Destroy(ref groupIterator);

                                                // Each split writes its output into the shared split
                                                // folder. A missing output file for this component
                                                // is counted as an error.
                                                library.SplitIntoComponents(ECADLibrary.SplitPCBLibsLocation, true, true);

                                                // For a component whose unique id is ABCD, the
                                                // expected file is "<split>\ABCD.PcbLib". The check
                                                // below depends on the split using the pattern name
                                                // as the file name.
                                                string destinationLibrary = System.IO.Path.Combine(ECADLibrary.SplitPCBLibsLocation, replicatedComponent.GetState_UniqueId() + ".PcbLib");

                                                if (System.IO.File.Exists(destinationLibrary))
                                                {
                                                    // The hash is taken from the temp file before it is
                                                    // copied. Model objects then receive the copy's path
                                                    // together with this hash.
                                                    string pcbLibHash = ECADLibrary.PCBLibHash(pcbServer, destinationLibrary);
                                                    string footprintLocation = ECADLibrary.CopyToReleaseFolder(destinationLibrary);

                                                    // The source unique id is a backslash-separated
                                                    // path, such as "\A\B". Each segment is tried in
                                                    // order, and the first one that matches a component
                                                    // record receives the footprint.
                                                    foreach (string sourceUniqueID in replicatedComponent.GetState_SourceUniqueId().ToStringEx().Split(new char[] {'\\'}, StringSplitOptions.RemoveEmptyEntries).ToList())
                                                    { 
                                                        string uniqueID = sourceUniqueID.Trim(new char [] {'\\'});
                                                        // Find returns the first record whose
                                                        // UniqueReference equals the segment exactly, which
                                                        // is a case-sensitive comparison, or null. A null
                                                        // result moves on to the next segment.
                                                        ComponentObject componentObject = designProjectModelObject.componentObjects.Find(x => x.UniqueReference == uniqueID);
                                                        if (componentObject != null)
                                                        { 
                                                            foreach (FootprintObject footPrintObject in componentObject.footprintObjects)
                                                            {
                                                                footPrintObject.LibraryFile = footprintLocation;
                                                                footPrintObject.LibraryFileHash = pcbLibHash;
                                                            }
                                                            // Only the first matching record is updated. Later
                                                            // path segments are ignored.
                                                            break;
                                                        }
                                                    }
                                                }
                                                else
                                                {
                                                    // The loop carries on with the next component after
                                                    // this. Footprints of the failed component keep
                                                    // their previous LibraryFile and hash.
                                                    hasErrors = true;
                                                }
                                                // The library is destroyed on both the success and
                                                // the error path.
                                                pcbServer.DestroyPCBLibrary(ref library);

                                                pcbComponent = pcbBoardIterator.NextPCBObject() as PCB.IPCB_Component;
                                            }
                                        }
                                        // This runs even when the iterator is null. It sits
                                        // outside the null check.
                                        pcbBoard.BoardIterator_Destroy(ref pcbBoardIterator);
                                    }
                                }
                            }
                        }
                        // The PCB documents are closed whether or not opening them succeeded.
                        DesignDocumentCache.CloseRequiredPCBDocuments(project);
                    }
                }
                else
                {
                    // The board server is still null after the start attempt, so the method
                    // returns false.
                    hasErrors = true;
                }
            }
            catch (Exception e)
            {
                hasErrors = true;
                ExceptionHandler.ReportSoftException(new ExceptionData() { exceptionCode = ExceptionCode.EXCEPTION_EXTRACTING_FOOTPRINTS, associatedException = e });
            }
            // True means that the server was available, that every component produced its file,
            // and that no exception occurred.
            return !hasErrors;
        }

        /// <summary>
        /// Returns the released-copy paths in the same order as the input files.
        /// </summary>
        static List<string> SplitToTempFolders(List<string> sourceFiles)
        {
            // Each input file gets its own GUID folder. For example, two inputs give two different
            // GUID folders, and the returned list lines up with the input by index.
            List<string> directoryNames = new List<string>();
            foreach (string sourceFile in sourceFiles)
            {
                directoryNames.Add(CopyToReleaseFolder(sourceFile));
            }
            return directoryNames;
        }

        /// <summary>
        /// Copies the file to "&lt;dir&gt;/&lt;new GUID&gt;/Released/&lt;name&gt;" and returns that
        /// path. A fresh GUID per call means repeated copies never collide, and the file name is
        /// kept so name-based lookups still work.
        /// </summary>
        private static string CopyToReleaseFolder(string sourceFile)
        {
            // For example, "<split>\R1.SchLib" becomes "<split>\<guid>\Released\R1.SchLib". The
            // copies sit inside the split folder, so they build up across runs. Later file
            // searches are not affected, because they look only at the top level of that folder.
            string destinationFileName = System.IO.Path.Combine(System.IO.Path.GetDirectoryName(sourceFile), Guid.NewGuid().ToString(), "Released", System.IO.Path.GetFileName(sourceFile));
            System.IO.Directory.CreateDirectory(System.IO.Path.GetDirectoryName(destinationFileName));
            // Overwriting is allowed, although the GUID folder has just been created and is empty.
            System.IO.File.Copy(sourceFile, destinationFileName, true);
            return destinationFileName;
        }

        /// <summary>
        /// Loads the file, finds the symbol by library reference, serialises its properties and
        /// returns the MD5 of that text. Returns an empty string if the file or symbol is missing
        /// or on any error. If comparisonDataFileName is given, the raw text is also written there.
        /// </summary>
        static string SchLibHash(SCH.ISch_ServerInterface schServer, string fileName, string libraryRef, string comparisonDataFileName = null)
        {
            // An empty result stands for every failure case: a missing file, a load that does not
            // yield a library, a missing symbol, or an exception thrown before hashing.
            string hashValue = string.Empty;
            try
            {
               if (System.IO.File.Exists(fileName))
               {
                   // The loaded document is cast to a library. A document that is not a schematic
                   // library gives null, and the result stays empty.
                   SCH.ISch_Lib schLibrary = schServer.LoadSchDocumentByPath(fileName) as SCH.ISch_Lib;

                   if (schLibrary != null)
                   {
                       // Primitives are transferred back from the editor first, so the component
                       // holds its child objects before they are read.
                       schLibrary.TransferComponentsPrimitivesBackFromEditor();
                       // The symbol is looked up by library reference, so the caller must pass the
                       // same string that was stored as the reference when the file was saved.
                       SCH.ISch_Component schematicComponent = schLibrary.GetState_SchComponentByLibRef(libraryRef);

                       if (schematicComponent != null)
                       {
                           string completeData = ECADLibrary.CreateSchComponentData(schematicComponent);
                           if (comparisonDataFileName != null)
                           {
                               // The comparison file is written before hashing, so its contents
                               // are exactly the string that is hashed. Two such files can be
                               // compared to see which field changed.
                               System.IO.File.WriteAllText(comparisonDataFileName, completeData);
                           }
                           hashValue = CoreGlobalLibrary.MD5HashFromString(completeData);
                       }
                       // The library is destroyed even when the symbol was not found.
                       schServer.DestroySchLibrary(ref schLibrary);
                   }
               }
            }
            catch (Exception e)
            {
                // The exception is reported and swallowed. If only DestroySchLibrary throws, the
                // hash has already been computed and is still returned.
                CoreGlobalLibrary.ReportException(e);
            }
            return hashValue;
        }

        /// <summary>
        /// Field order is part of the fingerprint. Reordering or adding appends changes every hash,
        /// so previously stored hashes would no longer match.
        /// </summary>
        static string CreateSchComponentData(SCH.ISch_Component schematicComponent)
        {
            // The text is built in a fixed order: component-level fields, then the designator,
            // then the comment, then each first-level child primitive in iterator order.
            StringBuilder completeData = new StringBuilder();

            // Values are concatenated with no separator, so the text is compared only as a whole
            // string.
            completeData.Append(schematicComponent.GetState_DisplayMode().ToReadableString());
            completeData.Append(schematicComponent.GetState_DisplayModeCount().ToReadableString());
            completeData.Append(schematicComponent.GetState_CurrentPartID().ToReadableString());
            completeData.Append(schematicComponent.GetState_PartCountNoPart0().ToReadableString());
            completeData.Append(schematicComponent.GetState_ShowHiddenPins().ToReadableString());
            completeData.Append(schematicComponent.GetState_DisplayFieldNames().ToReadableString());
            completeData.Append(schematicComponent.GetState_Orientation().ToReadableString());
            completeData.Append(schematicComponent.GetState_DesignatorLocked().ToReadableString());
            completeData.Append(schematicComponent.GetState_PartIdLocked().ToReadableString());
            completeData.Append(schematicComponent.GetState_PinsMoveable().ToReadableString());
            completeData.Append(schematicComponent.GetState_PinColor().ToReadableString());
            completeData.Append(schematicComponent.GetState_OverideColors().ToReadableString());
            completeData.Append(schematicComponent.GetState_IsMirrored().ToReadableString());
            completeData.Append(schematicComponent.GetState_ShowHiddenFields().ToReadableString());
            completeData.Append(schematicComponent.GetState_ComponentKind().ToReadableString());
            completeData.Append(schematicComponent.GetState_DesignItemId().ToReadableString());
            completeData.Append(schematicComponent.GetState_ComponentDescription().ToReadableString());
            completeData.Append(schematicComponent.GetState_AliasCount().ToReadableString());
            completeData.Append(schematicComponent.GetState_AliasAsText().ToReadableString());

            // The alias count is appended once by the line above, and the loop then appends each
            // alias individually.
            int count = schematicComponent.GetState_AliasCount();
            for (int index = 0; index < count; index++)
            {
                completeData.Append(schematicComponent.GetState_AliasAt(index).ToReadableString());
            }

            completeData.Append(schematicComponent.GetState_DatabaseTableName().ToReadableString());
            completeData.Append(schematicComponent.GetState_ConfiguratorName().ToReadableString());
            completeData.Append(schematicComponent.GetState_ConfigurationParameters().ToReadableString()); ;
            completeData.Append(schematicComponent.GetState_IsUserConfigurable().ToReadableString());

            // For files written by ExtractSymbols, the designator text appended here is the reset
            // form, such as "R?", rather than the placed text, such as "R12".
            GetSchParamsData(schematicComponent.GetState_SchDesignator(), completeData);
            GetSchParamsData(schematicComponent.GetState_SchComment(), completeData);

            // Gather all the child objects of the schematic component
            SCH.TObjectSet filterSet = new SCH.TObjectSet();
            // This filter lists sixteen object types, and GetSchPrimitiveData has a case for each
            // one. Adding a type here without adding a case would let it through the filter while
            // it contributes nothing.
            filterSet.Add(SCH.TObjectId.eSchRectangle);
            filterSet.Add(SCH.TObjectId.eSchLine);
            filterSet.Add(SCH.TObjectId.eSchArc);
            filterSet.Add(SCH.TObjectId.eSchEllipticalArc);
            filterSet.Add(SCH.TObjectId.eSchRoundRectangle);
            filterSet.Add(SCH.TObjectId.eSchImage);
            filterSet.Add(SCH.TObjectId.eSchPie);
            filterSet.Add(SCH.TObjectId.eSchEllipse);
            filterSet.Add(SCH.TObjectId.eSchPolygon);
            filterSet.Add(SCH.TObjectId.eSchPolyline);
            filterSet.Add(SCH.TObjectId.eSchBezier);
            filterSet.Add(SCH.TObjectId.eSchLabel);
            filterSet.Add(SCH.TObjectId.eSchTextFrame);
            filterSet.Add(SCH.TObjectId.eSchSymbol);
            filterSet.Add(SCH.TObjectId.eSchPin);
            filterSet.Add(SCH.TObjectId.eSchParameterSet);

            // The iterator is created on the component itself, so only the component's own
            // children are visited. It is destroyed after the loop.
            SCH.ISch_Iterator schIterator = schematicComponent.SchIterator_Create();
            // Only first-level children are read. The designator and comment are hashed separately
            // above.
            schIterator.SetState_IterationDepth(TIterationDepth.eIterateFirstLevel);
            schIterator.AddFilter_ObjectSet(filterSet);
            SCH.ISch_BasicContainer basicContainer = schIterator.FirstSchObject();
            while (basicContainer != null)
            {
                GetSchPrimitiveData(basicContainer, completeData);
                basicContainer = schIterator.NextSchObject();
            }
            schematicComponent.SchIterator_Destroy(ref schIterator);

            // The whole serialised text is returned as one string for the caller to hash or write
            // to a comparison file.
            return completeData.ToStringEx();
        }

        /// <summary>
        /// Dispatches by object id. Any type not listed here adds nothing to the hash.
        /// </summary>
        static void GetSchPrimitiveData(ISch_BasicContainer basicContainer, StringBuilder completeData)
        {
            // Each case calls one helper. Every helper casts the container and appends nothing
            // when the cast fails, so an object can change the hash only through the helper that
            // matches its id.
            switch (basicContainer.GetState_ObjectId())
            {
                case SCH.TObjectId.eSchArc:
                    GetSchArcData(basicContainer, completeData);
                    break;
                case SCH.TObjectId.eSchBezier:
                    GetSchBeziersData(basicContainer, completeData);
                    break;
                case SCH.TObjectId.eSchEllipse:
                    GetSchEllipsesData(basicContainer, completeData);
                    break;
                case SCH.TObjectId.eSchEllipticalArc:
                    GetSchEllipticalArcData(basicContainer, completeData);
                    break;
                case SCH.TObjectId.eSchImage:
                    GetSchImageData(basicContainer, completeData);
                    break;
                case SCH.TObjectId.eSchLabel:
                    GetSchLabelData(basicContainer, completeData);
                    break;
                case SCH.TObjectId.eSchLine:
                    GetSchLinesData(basicContainer, completeData);
                    break;
                case SCH.TObjectId.eSchParameterSet:
                    GetSchParameterSetData(basicContainer, completeData);
                    break;
                case SCH.TObjectId.eSchPie:
                    GetSchPiesData(basicContainer, completeData);
                    break;
                case SCH.TObjectId.eSchPin:
                    GetSchPinData(basicContainer, completeData);
                    break;
                case SCH.TObjectId.eSchPolygon:
                    GetSchPolygonData(basicContainer, completeData);
                    break;
                case SCH.TObjectId.eSchPolyline:
                    GetSchPolylinesData(basicContainer, completeData);
                    break;
                case SCH.TObjectId.eSchRectangle:
                    GetSchRectanglesData(basicContainer, completeData);
                    break;
                case SCH.TObjectId.eSchRoundRectangle:
                    GetSchRoundRectanglesData(basicContainer, completeData);
                    break;
                case SCH.TObjectId.eSchSymbol:
                    GetSchSymbolData(basicContainer, completeData);
                    break;
                case SCH.TObjectId.eSchTextFrame:
                    GetSchTextFramesData(basicContainer, completeData);
                    break;
                default:
                    break;
            }
        }

        /// <summary>
        /// The rectangle's fields follow the shared graphical fields. Round rectangles, images and
        /// text frames all call this first, so their text begins with the same sequence.
        /// </summary>
        private static void GetSchRectanglesData(ISch_BasicContainer basicContainer, StringBuilder completeData)
        {
            SCH.ISch_Rectangle schRectangle = basicContainer as SCH.ISch_Rectangle;
            if (schRectangle != null)
            {
                GetSchGraphicObjectsData(schRectangle, completeData);
                completeData.Append(schRectangle.GetState_Corner().GetX().ToReadableString());
                completeData.Append(schRectangle.GetState_Corner().GetY().ToReadableString());
                completeData.Append(schRectangle.GetState_LineWidth().ToReadableString());
                completeData.Append(schRectangle.GetState_IsSolid().ToReadableString());
                completeData.Append(schRectangle.GetState_Transparent().ToReadableString());
            }
        }

        /// <summary>
        /// A line adds only the shared location and its corner. Its other end comes from the shared
        /// location written by GetSchGraphicObjectsData.
        /// </summary>
        private static void GetSchLinesData(ISch_BasicContainer basicContainer, StringBuilder completeData)
        {
            SCH.ISch_Line schLine = basicContainer as SCH.ISch_Line;
            if (schLine != null)
            {
                GetSchGraphicObjectsData(schLine, completeData);
                completeData.Append(schLine.GetState_Corner().GetX().ToReadableString());
                completeData.Append(schLine.GetState_Corner().GetY().ToReadableString());
                completeData.Append(schLine.GetState_LineWidth().ToReadableString());
                completeData.Append(schLine.GetState_LineStyle().ToReadableString());
            }
        }

        /// <summary>
        /// Elliptical arcs and pies both call this first and then append their own fields, so all
        /// three kinds share the same leading sequence.
        /// </summary>
        private static void GetSchArcData(ISch_BasicContainer basicContainer, StringBuilder completeData)
        {
            SCH.ISch_Arc schLine = basicContainer as SCH.ISch_Arc;
            if (schLine != null)
            {
                GetSchGraphicObjectsData(schLine, completeData);
                completeData.Append(schLine.GetState_Radius().ToReadableString());
                completeData.Append(schLine.GetState_StartAngle().ToReadableString());
                completeData.Append(schLine.GetState_EndAngle().ToReadableString());
                completeData.Append(schLine.GetState_LineWidth().ToReadableString());
            }
        }

        /// <summary>
        /// Arc data is emitted first, then the secondary radius.
        /// </summary>
        private static void GetSchEllipticalArcData(ISch_BasicContainer basicContainer, StringBuilder completeData)
        {
            SCH.ISch_EllipticalArc schEllipticalArc = basicContainer as SCH.ISch_EllipticalArc;
            if (schEllipticalArc != null)
            {
                GetSchArcData(schEllipticalArc, completeData);
                completeData.Append(schEllipticalArc.GetState_SecondaryRadius().ToReadableString());
            }
        }

        /// <summary>
        /// The corner radii follow the full rectangle data, so a change in either radius alone
        /// changes the hash.
        /// </summary>
        private static void GetSchRoundRectanglesData(ISch_BasicContainer basicContainer, StringBuilder completeData)
        {
            SCH.ISch_RoundRectangle schRoundRectangle = basicContainer as SCH.ISch_RoundRectangle;
            if (schRoundRectangle != null)
            {
                GetSchRectanglesData(schRoundRectangle, completeData);
                completeData.Append(schRoundRectangle.GetState_CornerXRadius().ToReadableString());
                completeData.Append(schRoundRectangle.GetState_CornerYRadius().ToReadableString());
            }
        }

        /// <summary>
        /// The image file name is hashed as text, so the same picture referenced from a different
        /// path gives a different fingerprint.
        /// </summary>
        private static void GetSchImageData(ISch_BasicContainer basicContainer, StringBuilder completeData)
        {
            SCH.ISch_Image schImage = basicContainer as SCH.ISch_Image;
            if (schImage != null)
            {
                GetSchRectanglesData(schImage, completeData);
                completeData.Append(schImage.GetState_EmbedImage().ToReadableString());
                completeData.Append(schImage.GetState_FileName().ToReadableString());
                completeData.Append(schImage.GetState_KeepAspect().ToReadableString());
            }
        }

        /// <summary>
        /// A pie is arc data followed by its solid flag.
        /// </summary>
        private static void GetSchPiesData(ISch_BasicContainer basicContainer, StringBuilder completeData)
        {
            SCH.ISch_Pie schPie = basicContainer as SCH.ISch_Pie;
            if (schPie != null)
            {
                GetSchArcData(schPie, completeData);
                completeData.Append(schPie.GetState_IsSolid().ToReadableString());
            }
        }

        /// <summary>
        /// Ellipses do not reuse the arc helper. They write line width, fill, both radii and
        /// transparency in their own order after the shared fields.
        /// </summary>
        private static void GetSchEllipsesData(ISch_BasicContainer basicContainer, StringBuilder completeData)
        {
            SCH.ISch_Ellipse schEllipse = basicContainer as SCH.ISch_Ellipse;
            if (schEllipse != null)
            {
                GetSchGraphicObjectsData(schEllipse, completeData);
                completeData.Append(schEllipse.GetState_LineWidth().ToReadableString());
                completeData.Append(schEllipse.GetState_IsSolid().ToReadableString());
                completeData.Append(schEllipse.GetState_Radius().ToReadableString());
                completeData.Append(schEllipse.GetState_Transparent().ToReadableString());
                completeData.Append(schEllipse.GetState_SecondaryRadius().ToReadableString());
            }
        }

        /// <summary>
        /// The vertex count is written before the vertices. Two vertices, for example, add "2" and
        /// then each vertex's text, so a change in the number of vertices is visible even if the
        /// texts of the vertices would run together.
        /// </summary>
        private static void GetSchPolygonData(ISch_BasicContainer basicContainer, StringBuilder completeData)
        {
            SCH.ISch_Polygon schPolygon = basicContainer as SCH.ISch_Polygon;
            if (schPolygon != null)
            {
                GetSchGraphicObjectsData(schPolygon, completeData);
                completeData.Append(schPolygon.GetState_IsSolid().ToReadableString());
                completeData.Append(schPolygon.GetState_LineWidth().ToReadableString());
                int count = schPolygon.GetState_VerticesCount();
                completeData.Append(count.ToReadableString());
                for (int index = 0; index < count; index++)
                {
                    completeData.Append(schPolygon.GetState_Vertex(index).ToReadableString());
                }
                completeData.Append(schPolygon.GetState_Transparent().ToReadableString());
            }
        }

        /// <summary>
        /// The polygon fields come first, then the line style. Polylines and Béziers build on this.
        /// </summary>
        private static void GetSchBasicPolylinesData(ISch_BasicContainer basicContainer, StringBuilder completeData)
        {
            SCH.ISch_BasicPolyline schBasicPolyline = basicContainer as SCH.ISch_BasicPolyline;
            if (schBasicPolyline != null)
            {
                GetSchPolygonData(schBasicPolyline, completeData);
                completeData.Append(schBasicPolyline.GetState_LineStyle().ToReadableString());
            }
        }

        /// <summary>
        /// A polyline adds its start and end line shapes and their size after the basic polyline
        /// sequence.
        /// </summary>
        private static void GetSchPolylinesData(ISch_BasicContainer basicContainer, StringBuilder completeData)
        {
            SCH.ISch_Polyline schPolyline = basicContainer as SCH.ISch_Polyline;
            if (schPolyline != null)
            {
                GetSchBasicPolylinesData(schPolyline, completeData);
                completeData.Append(schPolyline.GetState_StartLineShape().ToReadableString());
                completeData.Append(schPolyline.GetState_EndLineShape().ToReadableString());
                completeData.Append(schPolyline.GetState_LineShapeSize().ToReadableString());
            }
        }

        /// <summary>
        /// A Bézier has no fields beyond the basic polyline sequence, so its text is the polygon
        /// fields followed by its line style.
        /// </summary>
        private static void GetSchBeziersData(ISch_BasicContainer basicContainer, StringBuilder completeData)
        {
            SCH.ISch_Bezier schBezier = basicContainer as SCH.ISch_Bezier;
            if (schBezier != null)
            {
                GetSchBasicPolylinesData(schBezier, completeData);
            }
        }

        /// <summary>
        /// The text frame's contents, font and layout flags follow its rectangle data. Editing the
        /// wording alone therefore changes the hash.
        /// </summary>
        private static void GetSchTextFramesData(ISch_BasicContainer basicContainer, StringBuilder completeData)
        {
            SCH.ISch_TextFrame schTextFrame = basicContainer as SCH.ISch_TextFrame;
            if (schTextFrame != null)
            {
                GetSchRectanglesData(schTextFrame, completeData);
                completeData.Append(schTextFrame.GetState_FontId().ToReadableString());
                completeData.Append(schTextFrame.GetState_TextColor().ToReadableString());
                completeData.Append(schTextFrame.GetState_Alignment().ToReadableString());
                completeData.Append(schTextFrame.GetState_WordWrap().ToReadableString());
                completeData.Append(schTextFrame.GetState_ShowBorder().ToReadableString());
                completeData.Append(schTextFrame.GetState_ClipToRect().ToReadableString());
                completeData.Append(schTextFrame.GetState_Text().ToReadableString());
            }
        }

        /// <summary>
        /// A symbol primitive adds its orientation, symbol kind, mirror flag, line width and scale
        /// factor after the shared fields.
        /// </summary>
        private static void GetSchSymbolData(ISch_BasicContainer basicContainer, StringBuilder completeData)
        {
            SCH.ISch_Symbol schGraphic = basicContainer as SCH.ISch_Symbol;
            if (schGraphic != null)
            {
                ECADLibrary.GetSchGraphicObjectsData(schGraphic, completeData);
                completeData.Append(schGraphic.GetState_Orientation().ToReadableString());
                completeData.Append(schGraphic.GetState_Symbol().ToReadableString());
                completeData.Append(schGraphic.GetState_IsMirrored().ToReadableString());
                completeData.Append(schGraphic.GetState_LineWidth().ToReadableString());
                completeData.Append(schGraphic.GetState_ScaleFactor().ToReadableString());
            }
        }


        /// <summary>
        /// Writes all the pin object data in the passed stringbuilder 
        /// </summary>
        /// <param name="basicContainer"></param>
        /// <param name="completeData"></param>
        private static void GetSchPinData(ISch_BasicContainer basicContainer, StringBuilder completeData)
        {
            // A pin adds its name, designator, electrical and display settings, its four edge
            // symbols and its swap ids. Renaming or renumbering any pin changes the hash.
            SCH.ISch_Pin schPin = basicContainer as SCH.ISch_Pin;

            if (schPin != null)
            {
                ECADLibrary.GetSchGraphicObjectsData(schPin, completeData);

                completeData.Append(schPin.GetState_Name().ToReadableString());
                completeData.Append(schPin.GetState_Designator().ToReadableString());
                completeData.Append(schPin.GetState_Orientation().ToReadableString());
                completeData.Append(schPin.GetState_Width().ToReadableString());
                completeData.Append(schPin.GetState_FormalType().ToReadableString());
                completeData.Append(schPin.GetState_DefaultValue().ToReadableString());
                completeData.Append(schPin.GetState_Description().ToReadableString());
                completeData.Append(schPin.GetState_ShowName().ToReadableString());
                completeData.Append(schPin.GetState_ShowDesignator().ToReadableString());
                completeData.Append(schPin.GetState_Electrical().ToReadableString());
                completeData.Append(schPin.GetState_PinLength().ToReadableString());
                completeData.Append(schPin.GetState_IsHidden().ToReadableString());
                completeData.Append(schPin.GetState_HiddenNetName().ToReadableString());
                completeData.Append(schPin.GetState_Symbol_Inner().ToReadableString());
                completeData.Append(schPin.GetState_Symbol_Outer().ToReadableString());
                completeData.Append(schPin.GetState_Symbol_InnerEdge().ToReadableString());
                completeData.Append(schPin.GetState_Symbol_OuterEdge().ToReadableString());
                completeData.Append(schPin.GetState_SwapIdPart().ToReadableString());
                completeData.Append(schPin.GetState_SwapIdPin().ToReadableString());
                completeData.Append(schPin.GetState_SwapIdPartPin().ToReadableString());
                completeData.Append(schPin.GetState_SwapIdPair().ToReadableString());
            }
        }

        /// <summary>
        /// A parameter set adds its orientation, name and style after the shared fields.
        /// </summary>
        private static void GetSchParameterSetData(ISch_BasicContainer basicContainer, StringBuilder completeData)
        {
            SCH.ISch_ParameterSet schParameterSet = basicContainer as SCH.ISch_ParameterSet;

            if (schParameterSet != null)
            {
                ECADLibrary.GetSchGraphicObjectsData(schParameterSet, completeData);
                completeData.Append(schParameterSet.GetState_Orientation().ToReadableString());
                completeData.Append(schParameterSet.GetState_Name().ToReadableString());
                completeData.Append(schParameterSet.GetState_Style().ToReadableString());
            }
        }

        /// <summary>
        /// This is used for the designator and for the comment. The text is the label fields, then
        /// the complex-text fields, then the parameter fields listed here.
        /// </summary>
        private static void GetSchParamsData(ISch_Parameter schematicParameter, StringBuilder completeData)
        {
            GetSchComplexData(schematicParameter, completeData);
            completeData.Append(schematicParameter.GetState_Name().ToReadableString());
            completeData.Append(schematicParameter.GetState_ShowName().ToReadableString());
            completeData.Append(schematicParameter.GetState_ParamType().ToReadableString());
            completeData.Append(schematicParameter.GetState_ReadOnlyState().ToReadableString());
            completeData.Append(schematicParameter.GetState_Description().ToReadableString());
            completeData.Append(schematicParameter.GetState_AllowLibrarySynchronize().ToReadableString());
            completeData.Append(schematicParameter.GetState_AllowDatabaseSynchronize().ToReadableString());
            completeData.Append(schematicParameter.GetState_VariantOption().ToReadableString());
            completeData.Append(schematicParameter.GetState_NameIsReadOnly().ToReadableString());
            completeData.Append(schematicParameter.GetState_ValueIsReadOnly().ToReadableString());
            completeData.Append(schematicParameter.GetState_IsRule().ToReadableString());
            completeData.Append(schematicParameter.GetState_IsSystemParameter().ToReadableString());
            completeData.Append(schematicParameter.GetState_IsConfigurable().ToReadableString());
        }

        /// <summary>
        /// Complex text extends the label data with its placement and visibility flags.
        /// </summary>
        private static void GetSchComplexData(ISch_ComplexText complexText, StringBuilder completeData)
        {
            // The parameter is passed straight into the label helper. If it is not a label, that
            // helper appends nothing, but the anchor and visibility fields below are still
            // written.
            GetSchLabelData(complexText, completeData);
            completeData.Append(complexText.GetState_Autoposition().ToReadableString());
            completeData.Append(complexText.GetState_IsHidden().ToReadableString());
            completeData.Append(complexText.GetState_TextHorzAnchor().ToReadableString());
            completeData.Append(complexText.GetState_TextVertAnchor().ToReadableString());
        }

        /// <summary>
        /// If the cast fails, nothing is appended, including the shared graphical fields.
        /// </summary>
        private static void GetSchLabelData(ISch_BasicContainer basicContainer, StringBuilder completeData)
        {
            SCH.ISch_Label schLabel = basicContainer as SCH.ISch_Label;
            if (schLabel != null)
            {
                ECADLibrary.GetSchGraphicObjectsData(schLabel, completeData);
                completeData.Append(schLabel.GetState_FontId().ToReadableString());
                completeData.Append(schLabel.GetState_Orientation().ToReadableString());
                completeData.Append(schLabel.GetState_Justification().ToReadableString());
                completeData.Append(schLabel.GetState_Text().ToReadableString());
                completeData.Append(schLabel.GetState_OverrideDisplayString().ToReadableString());
                completeData.Append(schLabel.GetState_DisplayString().ToReadableString());
                completeData.Append(schLabel.GetState_Formula().ToReadableString());
                completeData.Append(schLabel.GetState_IsMirrored().ToReadableString());
            }
        }

        /// <summary>
        /// These are the shared fields that start every graphical primitive's data. Selection and
        /// highlight state are included, so a selection made at hashing time would change the
        /// result.
        /// </summary>
        private static void GetSchGraphicObjectsData(ISch_GraphicalObject schematicGraphicalObject, StringBuilder completeData)
        {
            // Location is written first for every graphical primitive. ExtractSymbols moves the
            // component to the origin, which keeps these coordinates relative to the part rather
            // than to the sheet.
            completeData.Append(schematicGraphicalObject.GetState_Location().GetX().ToReadableString());
            completeData.Append(schematicGraphicalObject.GetState_Location().GetY().ToReadableString());
            completeData.Append(schematicGraphicalObject.GetState_Color().ToReadableString());
            completeData.Append(schematicGraphicalObject.GetState_AreaColor().ToReadableString());
            completeData.Append(schematicGraphicalObject.GetState_Selection().ToReadableString());
            completeData.Append(schematicGraphicalObject.GetState_Disabled().ToReadableString());
            completeData.Append(schematicGraphicalObject.GetState_Dimmed().ToReadableString());
            completeData.Append(schematicGraphicalObject.GetState_OwnerPartId().ToReadableString());
            completeData.Append(schematicGraphicalObject.GetState_OwnerPartDisplayMode().ToReadableString());
            completeData.Append(schematicGraphicalObject.GetState_LiveHighlightValue().ToReadableString());
        }

        /// <summary>
        /// Loads a single-footprint library whose component name must equal the file name, then
        /// returns the MD5 of its serialised data. Returns an empty string if the file or footprint
        /// is missing or on any error.
        /// </summary>
        static string PCBLibHash(PCB.IPCB_ServerInterface pcbServer, string fileName, string comparisonDataFileName = null)
        {
            // An empty result stands for a missing file, a load that fails, a footprint that is
            // not found, or an exception thrown before hashing.
            string hashValue = string.Empty;
            try
            {
                if (System.IO.File.Exists(fileName))
                {
                    PCB.IPCB_Library pcbLibrary = pcbServer.LoadPCBLibraryByPath(fileName);
                    if (pcbLibrary != null)
                    {
                        // The current component is pulled back from the board view so that its
                        // primitives are readable.
                        if (pcbLibrary.GetState_CurrentComponent() != null)
                        {
                            pcbLibrary.GetState_CurrentComponent().TransferAllPrimitivesBackFromBoard();
                        }

                        // The footprint is looked up by the file name without its extension, so
                        // "<split>\ABCD.PcbLib" is searched for a component named ABCD.
                        PCB.IPCB_LibComponent footPrintComponent = pcbLibrary.GetComponentByName(System.IO.Path.GetFileNameWithoutExtension(fileName));
                        
                        if (footPrintComponent != null)
                        { 
                            string completeData = ECADLibrary.CreatePCBComponentHash(footPrintComponent);
                            if (comparisonDataFileName != null)
                            {
                                System.IO.File.WriteAllText(comparisonDataFileName, completeData);
                            }
                            hashValue = CoreGlobalLibrary.MD5HashFromString(completeData);
                        }
                        // The loaded library is destroyed whether or not the footprint was found.
                        pcbServer.DestroyPCBLibrary(ref pcbLibrary);
                    }
                }
            }
            catch (Exception e)
            {
                // The exception is reported and swallowed. If only the library release throws, the
                // computed hash is still returned.
                CoreGlobalLibrary.ReportException(e);
            }
            return hashValue;
        }

        /// <summary>
        /// Height and description come first, then the group data with every filtered child
        /// primitive.
        /// </summary>
        static string CreatePCBComponentHash(PCB.IPCB_LibComponent pcbComponent)
        {
            StringBuilder completeData = new StringBuilder();

            completeData.Append(pcbComponent.GetState_Height().ToReadableString());
            completeData.Append(pcbComponent.GetState_Description().ToReadableString());

            GetPCBGroupData(pcbComponent, completeData);

            return completeData.ToStringEx();
        }

        /// <summary>
        /// Writes group-level fields and then the filtered child primitives. Polygons reuse this
        /// method for their own children.
        /// </summary>
        static void GetPCBGroupData(PCB.IPCB_Group pcbGroup, StringBuilder completeData)
        {
            // Group location and lock state start the group's text. For footprints built by
            // ExtractFootprints, the location reflects the move to the origin.
            completeData.Append(pcbGroup.GetState_XLocation().ToReadableString());
            completeData.Append(pcbGroup.GetState_YLocation().ToReadableString());
            completeData.Append(pcbGroup.GetState_PrimitiveLock().ToReadableString());

            // Every layer enum value is emitted, in enum order, so the length of the text depends
            // on the SDK's layer list.
            foreach (PCB.TV6_Layer eLayer in Enum.GetValues(typeof(PCB.TV6_Layer)).Cast<PCB.TV6_Layer>())
            {
                completeData.Append(pcbGroup.GetState_LayerUsed(eLayer).ToReadableString());
            }

            // The object id and layer follow the per-layer usage flags. For a polygon, this marks
            // where its group section starts.
            completeData.Append(pcbGroup.GetState_ObjectID().ToReadableString());
            completeData.Append(pcbGroup.GetState_Layer().ToReadableString());

            PCB.IPCB_GroupIterator groupIterator = pcbGroup.GroupIterator_Create();
            // Nine primitive types pass this filter. Nets, connections and components are not
            // among them, so the switch branches for those ids are not reached through this
            // iterator.
            PCB.TObjectSet objectFilterSet = new PCB.TObjectSet(new PCB.TObjectId[] { PCB.TObjectId.eArcObject, PCB.TObjectId.ePadObject, PCB.TObjectId.eViaObject, PCB.TObjectId.eTrackObject, PCB.TObjectId.eTextObject, PCB.TObjectId.eFillObject, PCB.TObjectId.ePolyObject, PCB.TObjectId.eRegionObject, PCB.TObjectId.eComponentBodyObject });
            groupIterator.AddFilter_ObjectSet(objectFilterSet);

            PCB.IPCB_Primitive pcbPrimitive = groupIterator.FirstPCBObject();

            while (pcbPrimitive != null)
            {
                GetPCBPrimitiveData(pcbPrimitive, completeData);
                pcbPrimitive = groupIterator.NextPCBObject();
            }

            pcbGroup.GroupIterator_Destroy(ref groupIterator);
        }

        static void GetPCBPrimitiveData(PCB.IPCB_Primitive basicPrimitive, StringBuilder completeData)
        {
            // The switch uses the same object ids as the group filter. A primitive is serialised
            // only through the helper for its own id.
            switch (basicPrimitive.GetState_ObjectID())
            {
                case PCB.TObjectId.eArcObject:
                    GetPCBArcObjectData(basicPrimitive, completeData);
                    break;
                case PCB.TObjectId.ePadObject:
                    GetPCBPadObjectData(basicPrimitive, completeData);
                    break;
                case PCB.TObjectId.eViaObject:
                    GetPCBViaObjectData(basicPrimitive, completeData);
                    break;
                case PCB.TObjectId.eTrackObject:
                    GetPCBTrackObjectData(basicPrimitive, completeData);
                    break;
                case PCB.TObjectId.eTextObject:
                    GetPCBTextObjectData(basicPrimitive, completeData);
                    break;
                case PCB.TObjectId.eFillObject:
                    GetPCBFillObjectData(basicPrimitive, completeData);
                    break;
                case PCB.TObjectId.ePolyObject:
                    GetPCBPolyObjectData(basicPrimitive, completeData);
                    break;
                case PCB.TObjectId.eRegionObject:
                    GetPCBRegionObjectData(basicPrimitive, completeData);
                    break;
                case PCB.TObjectId.eComponentBodyObject:
                {
                    GetPCBComponentBodyObjectData(basicPrimitive, completeData);
                    break;
                }
                case PCB.TObjectId.eNetObject:
                    break;
                case PCB.TObjectId.eComponentObject:
                    break;
                case PCB.TObjectId.eConnectionObject:
                    break;
                default:
                    break;
            }
        }

        /// <summary>
        /// Both the centre, radius and angles and the start and end points are written, so a change
        /// to any of them changes the hash.
        /// </summary>
        private static void GetPCBArcObjectData(PCB.IPCB_Primitive basicPrimitive, StringBuilder completeData)
        {
            PCB.IPCB_Arc pcbArc = basicPrimitive as PCB.IPCB_Arc;
            if (pcbArc != null)
            {
                completeData.Append(pcbArc.GetState_CenterX().ToReadableString());
                completeData.Append(pcbArc.GetState_CenterY().ToReadableString());
                completeData.Append(pcbArc.GetState_Radius().ToReadableString());
                completeData.Append(pcbArc.GetState_LineWidth().ToReadableString());
                completeData.Append(pcbArc.GetState_StartAngle().ToReadableString());
                completeData.Append(pcbArc.GetState_EndAngle().ToReadableString());
                completeData.Append(pcbArc.GetState_StartX().ToReadableString());
                completeData.Append(pcbArc.GetState_StartY().ToReadableString());
                completeData.Append(pcbArc.GetState_EndX().ToReadableString());
                completeData.Append(pcbArc.GetState_EndY().ToReadableString());
            }
        }

        /// <summary>
        /// Pad name and location come first, then per-layer geometry for every layer value, then
        /// top, middle and bottom sizes and shapes, rotation, hole and drill settings.
        /// </summary>
        private static void GetPCBPadObjectData(PCB.IPCB_Primitive basicPrimitive, StringBuilder completeData)
        {
            PCB.IPCB_Pad pcbPad = basicPrimitive as PCB.IPCB_Pad;

            if (pcbPad != null)
            {
                completeData.Append(pcbPad.GetState_Name().ToReadableString());
                completeData.Append(pcbPad.GetState_XLocation().ToReadableString());
                completeData.Append(pcbPad.GetState_YLocation().ToReadableString());
                completeData.Append(pcbPad.GetState_PinDescriptorString().ToReadableString());

                completeData.Append(pcbPad.GetState_Mode().ToReadableString());

                // Per-layer pad geometry is written for every layer value. Unused layers still add
                // their values.
                foreach (PCB.TV6_Layer eLayer in Enum.GetValues(typeof(PCB.TV6_Layer)).Cast<PCB.TV6_Layer>())
                {
                    PCB.V7_Layer shapeLayer = new PCB.V7_Layer(eLayer);
                    completeData.Append(pcbPad.GetState_XSizeOnLayer(shapeLayer).ToReadableString());
                    completeData.Append(pcbPad.GetState_YSizeOnLayer(shapeLayer).ToReadableString());
                    completeData.Append(pcbPad.GetState_ShapeOnLayer(shapeLayer).ToReadableString());
                    completeData.Append(pcbPad.GetState_WidthOnLayer(eLayer).ToReadableString());
                    completeData.Append(pcbPad.GetState_XPadOffsetOnLayer(eLayer).ToReadableString());
                    completeData.Append(pcbPad.GetState_YPadOffsetOnLayer(eLayer).ToReadableString());
                }

                completeData.Append(pcbPad.GetState_TopXSize().ToReadableString());
                completeData.Append(pcbPad.GetState_TopYSize().ToReadableString());
                completeData.Append(pcbPad.GetState_TopShape().ToReadableString());
                completeData.Append(pcbPad.GetState_MidXSize().ToReadableString());
                completeData.Append(pcbPad.GetState_MidYSize().ToReadableString());
                completeData.Append(pcbPad.GetState_MidShape().ToReadableString());
                completeData.Append(pcbPad.GetState_BotXSize().ToReadableString());
                completeData.Append(pcbPad.GetState_BotYSize().ToReadableString());
                completeData.Append(pcbPad.GetState_BotShape().ToReadableString());
                completeData.Append(pcbPad.GetState_Rotation().ToReadableString());
                completeData.Append(pcbPad.GetState_HoleSize().ToReadableString());
                completeData.Append(pcbPad.GetState_HoleType().ToReadableString());
                completeData.Append(pcbPad.GetState_HoleWidth().ToReadableString());
                completeData.Append(pcbPad.GetState_HoleRotation().ToReadableString());
                completeData.Append(pcbPad.GetState_Plated().ToReadableString());
                completeData.Append(pcbPad.GetState_DrillType().ToReadableString());
                completeData.Append(pcbPad.GetState_JumperID().ToReadableString());
            }
        }

        /// <summary>
        /// A via adds its mode, location, layer span, hole size, size, and then its size, stack
        /// size and shape for every layer value.
        /// </summary>
        private static void GetPCBViaObjectData(PCB.IPCB_Primitive basicPrimitive, StringBuilder completeData)
        {
            PCB.IPCB_Via pcbVia = basicPrimitive as PCB.IPCB_Via;

            if (pcbVia != null)
            {
                completeData.Append(pcbVia.GetState_Mode().ToReadableString());

                completeData.Append(pcbVia.GetState_XLocation().ToReadableString());
                completeData.Append(pcbVia.GetState_YLocation().ToReadableString());
                completeData.Append(pcbVia.GetState_LowLayer().ToReadableString());
                completeData.Append(pcbVia.GetState_HighLayer().ToReadableString());
                // The start and stop layers are written as their V6 layer ids, which keeps them in
                // the same form as the layer enum used elsewhere.
                completeData.Append(pcbVia.GetState_StartLayer().V6_LayerID().ToReadableString());
                completeData.Append(pcbVia.GetState_StopLayer().V6_LayerID().ToReadableString());
                completeData.Append(pcbVia.GetState_HoleSize().ToReadableString());
                completeData.Append(pcbVia.GetState_Size().ToReadableString());

                foreach (PCB.TV6_Layer eLayer in Enum.GetValues(typeof(PCB.TV6_Layer)).Cast<PCB.TV6_Layer>())
                {
                    PCB.V7_Layer shapeLayer = new PCB.V7_Layer(eLayer);
                    completeData.Append(pcbVia.GetState_SizeOnLayer(shapeLayer).ToReadableString());
                    completeData.Append(pcbVia.GetState_StackSizeOnLayer(shapeLayer).ToReadableString());
                    completeData.Append(pcbVia.GetState_ShapeOnLayer(shapeLayer).ToReadableString());
                }
            }
        }

        /// <summary>
        /// A track adds its layer, both endpoints and its width. Swapping the endpoints gives
        /// different text even when the geometry is the same.
        /// </summary>
        private static void GetPCBTrackObjectData(PCB.IPCB_Primitive basicPrimitive, StringBuilder completeData)
        {
            PCB.IPCB_Track pcbTrack = basicPrimitive as PCB.IPCB_Track;

            if (pcbTrack != null)
            {
                completeData.Append(pcbTrack.GetState_Layer().ToReadableString());
                completeData.Append(pcbTrack.GetState_X1().ToReadableString());
                completeData.Append(pcbTrack.GetState_Y1().ToReadableString());
                completeData.Append(pcbTrack.GetState_X2().ToReadableString());
                completeData.Append(pcbTrack.GetState_Y2().ToReadableString());
                completeData.Append(pcbTrack.GetState_Width().ToReadableString());
            }
        }

        /// <summary>
        /// Text and fill objects share this block. It writes the location, both corners and the
        /// rotation of the rectangle.
        /// </summary>
        private static void GetPCBRectangluarPrimitivesData(PCB.IPCB_Primitive basicPrimitive, StringBuilder completeData)
        {
            PCB.IPCB_RectangularPrimitive pcbTextObject = basicPrimitive as PCB.IPCB_RectangularPrimitive;

            if (pcbTextObject != null)
            {
                completeData.Append(pcbTextObject.GetState_XLocation().ToReadableString());
                completeData.Append(pcbTextObject.GetState_YLocation().ToReadableString());
                completeData.Append(pcbTextObject.GetState_X1Location().ToReadableString());
                completeData.Append(pcbTextObject.GetState_Y1Location().ToReadableString());
                completeData.Append(pcbTextObject.GetState_X2Location().ToReadableString());
                completeData.Append(pcbTextObject.GetState_Y2Location().ToReadableString());
                completeData.Append(pcbTextObject.GetState_Rotation().ToReadableString());
            }
        }

        /// <summary>
        /// The font, style and text content follow the rectangle data. For example, editing only
        /// the text string, or toggling bold, changes the hash.
        /// </summary>
        private static void GetPCBTextObjectData(PCB.IPCB_Primitive basicPrimitive, StringBuilder completeData)
        {
            PCB.IPCB_Text pcbTextObject = basicPrimitive as PCB.IPCB_Text;

            if (pcbTextObject != null)
            {
                GetPCBRectangluarPrimitivesData(basicPrimitive, completeData);
                completeData.Append(pcbTextObject.GetState_Size().ToReadableString());
                completeData.Append(pcbTextObject.GetState_FontID().ToReadableString());
                completeData.Append(pcbTextObject.GetState_Text().ToReadableString());
                completeData.Append(pcbTextObject.GetState_Width().ToReadableString());
                completeData.Append(pcbTextObject.GetState_Mirror().ToReadableString());
                completeData.Append(pcbTextObject.GetState_UseTTFonts().ToReadableString());
                completeData.Append(pcbTextObject.GetState_Bold().ToReadableString());
                completeData.Append(pcbTextObject.GetState_Italic().ToReadableString());
                completeData.Append(pcbTextObject.GetState_FontName().ToReadableString());
                completeData.Append(pcbTextObject.GetState_Inverted().ToReadableString());
                completeData.Append(pcbTextObject.GetState_TextKind().ToReadableString());
            }
        }

        /// <summary>
        /// A fill adds only the shared rectangle data.
        /// </summary>
        private static void GetPCBFillObjectData(PCB.IPCB_Primitive basicPrimitive, StringBuilder completeData)
        {
            PCB.IPCB_Fill pcbTextObject = basicPrimitive as PCB.IPCB_Fill;

            if (pcbTextObject != null)
            {
                GetPCBRectangluarPrimitivesData(basicPrimitive, completeData);
            }
        }

        /// <summary>
        /// The polygon first writes its own group data, which recurses into its children. The pour
        /// settings, outline segments and cleanup options follow.
        /// </summary>
        private static void GetPCBPolyObjectData(PCB.IPCB_Primitive basicPrimitive, StringBuilder completeData)
        {
            PCB.IPCB_Polygon pcbPolyObject = basicPrimitive as PCB.IPCB_Polygon;

            if (pcbPolyObject != null)
            {
                GetPCBGroupData(pcbPolyObject, completeData);

                completeData.Append(pcbPolyObject.GetState_AreaSize().ToReadableString());
                completeData.Append(pcbPolyObject.GetState_PolygonType().ToReadableString());
                completeData.Append(pcbPolyObject.GetState_RemoveDead().ToReadableString());
                completeData.Append(pcbPolyObject.GetState_UseOctagons().ToReadableString());
                completeData.Append(pcbPolyObject.GetState_AvoidObsticles().ToReadableString());
                completeData.Append(pcbPolyObject.GetState_Grid().ToReadableString());
                completeData.Append(pcbPolyObject.GetState_TrackSize().ToReadableString());
                completeData.Append(pcbPolyObject.GetState_MinTrack().ToReadableString());
                // The point count is written before the segments and also bounds the segment loop.
                int pointCount = pcbPolyObject.GetState_PointCount();
                completeData.Append(pointCount.ToReadableString());

                for (int index = 0; index < pointCount; index++)
                {
                    PCB.PolySegment polySegment = pcbPolyObject.GetState_Segments(index);

                    completeData.Append(polySegment.GetKind().ToReadableString());

                    // Only line and arc segments contribute coordinates. Other kinds contribute
                    // only their kind.
                    switch (polySegment.Kind)
                    {
                        case TPolySegmentType.ePolySegmentLine:
                        {
                            completeData.Append(polySegment.GetVx().ToReadableString());
                            completeData.Append(polySegment.GetVy().ToReadableString());
                            break;
                        }
                        case TPolySegmentType.ePolySegmentArc:
                        {
                            completeData.Append(polySegment.GetCx().ToReadableString());
                            completeData.Append(polySegment.GetCy().ToReadableString());
                            completeData.Append(polySegment.GetRadius().ToReadableString());
                            completeData.Append(polySegment.GetAngle1().ToReadableString());
                            completeData.Append(polySegment.GetAngle2().ToReadableString());
                            break;
                        }
                    }
                }

                completeData.Append(pcbPolyObject.GetState_PolyHatchStyle().ToReadableString());
                completeData.Append(pcbPolyObject.GetState_BorderWidth().ToReadableString());
                completeData.Append(pcbPolyObject.GetState_ExpandOutline().ToReadableString());
                completeData.Append(pcbPolyObject.GetState_RemoveIslandsByArea().ToReadableString());
                completeData.Append(pcbPolyObject.GetState_IslandAreaThreshold().ToReadableString());
                completeData.Append(pcbPolyObject.GetState_RemoveNarrowNecks().ToReadableString());
                completeData.Append(pcbPolyObject.GetState_NeckWidthThreshold().ToReadableString());
                completeData.Append(pcbPolyObject.GetState_ClipAcuteCorners().ToReadableString());
                completeData.Append(pcbPolyObject.GetState_MitreCorners().ToReadableString());
                completeData.Append(pcbPolyObject.GetState_DrawRemovedNecks().ToReadableString());
                completeData.Append(pcbPolyObject.GetState_DrawRemovedIslands().ToReadableString());
                completeData.Append(pcbPolyObject.GetState_DrawDeadCopper().ToReadableString());
                completeData.Append(pcbPolyObject.GetState_ArcApproximation().ToReadableString());
                completeData.Append(pcbPolyObject.GetState_Name().ToReadableString());
                completeData.Append(pcbPolyObject.GetState_IgnoreViolations().ToReadableString());
                completeData.Append(pcbPolyObject.GetState_PourIndex().ToReadableString());

            }
        }

        /// <summary>
        /// The main contour and each hole are appended as whole objects through ToReadableString,
        /// so how much geometry they add depends on that extension's output. The hole count comes
        /// first.
        /// </summary>
        private static void GetPCBRegionObjectData(PCB.IPCB_Primitive basicPrimitive, StringBuilder completeData)
        {
            PCB.IPCB_Region pcbRegionObject = basicPrimitive as PCB.IPCB_Region;

            if (pcbRegionObject != null)
            {
                completeData.Append(pcbRegionObject.GetMainContour().ToReadableString());
                int holesCount = pcbRegionObject.GetHoleCount();
                completeData.Append(holesCount.ToReadableString());

                for (int index = 0; index < holesCount; index++)
                {
                    completeData.Append(pcbRegionObject.GetHole(index).ToReadableString());
                }

                completeData.Append(pcbRegionObject.GetState_Area().ToReadableString());
            }
        }

        /// <summary>
        /// Region data comes first, then the body's 3D height and appearance.
        /// </summary>
        private static void GetPCBComponentBodyObjectData(PCB.IPCB_Primitive basicPrimitive, StringBuilder completeData)
        {
            // A component body also counts as a region, so its text starts with the contour, holes
            // and area.
            PCB.IPCB_ComponentBody pcbComponentBodyObject = basicPrimitive as PCB.IPCB_ComponentBody;

            if (pcbComponentBodyObject != null)
            {
                GetPCBRegionObjectData(pcbComponentBodyObject, completeData);
                completeData.Append(pcbComponentBodyObject.GetStandoffHeight().ToReadableString());
                completeData.Append(pcbComponentBodyObject.GetOverallHeight().ToReadableString());
                completeData.Append(pcbComponentBodyObject.GetBodyProjection().ToReadableString());
                completeData.Append(pcbComponentBodyObject.GetBodyColor3D().ToReadableString());
                completeData.Append(pcbComponentBodyObject.GetBodyOpacity3D().ToReadableString());
            }
        }
    }
}
