// Stand-in for Altium Designer: the host commands that change the design or write libraries
// (Sch:PlaceIntegratedComponentFromVault, IntegratedLibrary:CreateLibraryFromProject).
using System;
using System.IO;
using System.Linq;
using System.Xml.Linq;
using Altium.Sdk.DxpAppServer;

namespace Altium.StandIn
{
    /// <summary>
    /// Applies two host commands straight to the XML design. PlaceFromVault appends a Component
    /// element to the focused sheet, built from a vault revision and the symbol and footprint
    /// revisions linked under it. Its location depends only on how many components the sheet
    /// already holds: with two there, it becomes "3000,1000". CreateIntegratedLibrary writes the
    /// sheet and board components of the project into one XML file, keeping the first component for
    /// each library reference and for each pattern.
    /// </summary>
    internal static class HostCommands
    {
        const string SymbolContentType = "CB22DA24-E317-11DF-B822-12313F0024A2";
        const string FootprintContentType = "CB09A478-E317-11DF-B822-12313F0024A2";

        static readonly Random random = new Random();

        /// <summary>
        /// Places a vault component revision on the focused schematic sheet: library reference,
        /// description and parameters from the revision, vault links to it, its symbol and its
        /// footprint (as the current PCBLIB implementation); the designator is not annotated ("U?").
        /// </summary>
        internal static void PlaceFromVault(EDP.IWorkspace workspace, string vaultGuid, string revisionGuid)
        {
            VaultStore store = VaultStore.ByGuid(vaultGuid) ?? throw new InvalidOperationException("The vault " + vaultGuid + " is not available.");
            VaultItemRevision revision = store.GetRevision(revisionGuid) ?? throw new InvalidOperationException("The vault has no revision " + revisionGuid + ".");
            EDP.IDocument sheet = workspace.DM_FocusedDocument();
            if (sheet == null || sheet.DM_DocumentKind() != "SCH")
            {
                throw new InvalidOperationException("No schematic document is focused.");
            }
            string designator = revision.RevisionParameters.Where(x => x.HRID == "Designator").Select(x => new string(x.ParameterValue.TakeWhile(char.IsLetter).ToArray())).FirstOrDefault();
            XElement component = new XElement("Component",
                new XAttribute("UniqueId", NewUniqueId(workspace)),
                new XAttribute("LibReference", revision.ItemHRID),
                new XAttribute("ComponentDescription", revision.Description != string.Empty ? revision.Description : revision.ItemDescription),
                new XAttribute("Location", (sheet.Element.Elements("Component").Count() + 1) * 1000 + ",1000"),
                new XAttribute("VaultGUID", store.Guid),
                new XAttribute("ItemGUID", revision.ItemGUID),
                new XAttribute("RevisionGUID", revision.GUID),
                new XElement("Designator", new XAttribute("Text", (string.IsNullOrEmpty(designator) ? "U" : designator) + "?")),
                revision.RevisionParameters.Select(x => new XElement("Parameter", new XAttribute("Name", x.HRID), new XAttribute("Text", x.ParameterValue ?? string.Empty))));
            foreach (VaultItemRevision child in store.GetLinks("PARENTITEMREVISIONGUID = '" + revision.GUID + "'").Select(x => store.GetRevision(x.ChildItemRevisionGUID)).Where(x => x != null))
            {
                if (child.ContentTypeGUID == SymbolContentType)
                {
                    component.Add(new XAttribute("SymbolVaultGUID", store.Guid), new XAttribute("SymbolItemGUID", child.ItemGUID), new XAttribute("SymbolRevisionGUID", child.GUID));
                }
                else if (child.ContentTypeGUID == FootprintContentType)
                {
                    component.Add(new XElement("Implementation", new XAttribute("ModelType", "PCBLIB"), new XAttribute("ModelName", child.ItemHRID), new XAttribute("IsCurrent", "True"),
                        new XAttribute("ModelVaultGUID", store.Guid), new XAttribute("ModelItemGUID", child.ItemGUID), new XAttribute("ModelRevisionGUID", child.GUID)));
                }
            }
            sheet.Element.Add(component);
        }

        static string NewUniqueId(EDP.IWorkspace workspace)
        {
            string id;
            do
            {
                id = new string(Enumerable.Range(0, 8).Select(x => (char)('A' + random.Next(26))).ToArray());
            }
            while (workspace.Design.Descendants("Component").Any(x => (string)x.Attribute("UniqueId") == id));
            return id;
        }

        /// <summary>
        /// Compiles the project's symbols (one per library reference) and footprints (one per
        /// pattern) into "ProjectName.intlib" beside the project.
        /// </summary>
        internal static void CreateIntegratedLibrary(EDP.IProject project)
        {
            if (project == null)
            {
                throw new InvalidOperationException("No project is open.");
            }
            XElement[] documents = project.Element.Elements("Document").ToArray();
            XElement symbols = new XElement("SchLib", documents.Where(x => (string)x.Attribute("Kind") == "SCH").Elements("Component")
                .GroupBy(x => (string)x.Attribute("LibReference")).Select(x => new XElement(x.First())));
            XElement footprints = new XElement("PcbLib", documents.Where(x => (string)x.Attribute("Kind") == "PCB").Elements("Component")
                .GroupBy(x => (string)x.Attribute("Pattern")).Select(x => new XElement("Footprint", new XAttribute("Pattern", x.Key), x.First().Elements())));
            string fileName = Path.Combine(Path.GetDirectoryName(project.DM_ProjectFullPath()), Path.GetFileNameWithoutExtension(project.DM_ProjectFullPath()) + ".intlib");
            HostClient.WriteXml(new XDocument(new XElement("IntLib", symbols, footprints)), fileName);
        }
    }
}
