// Stand-in for Altium Designer's SDK: the workspace (design data model, namespace EDP). The
// workspace is read from a small XML design file:
//   <Workspace><Project Path="x.prjpcb"><Document Kind="SCH|PCB|..." Path="y.schdoc">...</Document></Project></Workspace>
// Project paths are relative to the design file, document paths to their project. Every change
// the plug-in makes to the workspace (parameters, vault links, placed components, new documents)
// is written back to the design file at once.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Xml.Linq;
using Altium.StandIn;

namespace EDP
{
    public enum TComponentKind
    {
        eComponentKind_Normal, eComponentKind_Mechanical, eComponentKind_Graphical, eComponentKind_NetTie_BOM, eComponentKind_NetTie_NoBOM,
        eComponentKind_Standard_NoBOM, eComponentKind_Jumper
    }

    public class IWorkspace
    {
        readonly HashSet<XElement> compiled = new HashSet<XElement>();
        XElement focusedProject, focusedDocument;

        internal IWorkspace(string designFile)
        {
            FileName = Path.GetFullPath(designFile);
            Design = XDocument.Load(FileName);
            focusedProject = Design.Root.Element("Project");
            focusedDocument = focusedProject?.Element("Document");
            Design.Changed += (sender, e) =>
            {
                compiled.Clear();
                Save();
            };
            read = File.GetLastWriteTimeUtc(FileName);
        }

        DateTime read;

        /// <summary>
        /// Reads the design file again when it changed on disk since it was last read or written (as the
        /// host reloads documents edited outside it): each document's content is replaced in place, so the
        /// open documents and the focus stay.
        /// </summary>
        XDocument ReloadWhenChanged()
        {
            if (File.GetLastWriteTimeUtc(FileName) != read)
            {
                read = File.GetLastWriteTimeUtc(FileName);
                Func<XElement, string> key = x => x.Parent.Attribute("Path") + "|" + x.Attribute("Path");
                foreach (XElement document in XDocument.Load(FileName).Root.Descendants("Document"))
                    Design.Root.Descendants("Document").FirstOrDefault(x => key(x) == key(document))?.ReplaceNodes(document.Nodes());
            }
            return Design;
        }

        /// <summary>
        /// The design file.
        /// </summary>
        public string FileName { get; }

        public XDocument Design { get; }

        public IEnumerable<IProject> Projects => ReloadWhenChanged().Root.Elements("Project").Select(x => new IProject(this, x));

        public IProject DM_FocusedProject()
        {
            ReloadWhenChanged();
            return focusedProject == null ? null : new IProject(this, focusedProject);
        }

        public IDocument DM_FocusedDocument() => focusedDocument == null ? null : new IDocument(new IProject(this, focusedDocument.Parent), focusedDocument);

        /// <summary>
        /// Writes the design file.
        /// </summary>
        public void Save()
        {
            HostClient.WriteXml(Design, FileName);
            read = File.GetLastWriteTimeUtc(FileName);
        }

        /// <summary>
        /// Focuses the workspace document with the path (and its project).
        /// </summary>
        public void Focus(string fileName)
        {
            IDocument document = Find(fileName);
            if (document != null)
            {
                focusedDocument = document.Element;
                focusedProject = document.Element.Parent;
            }
        }

        internal IDocument Find(string fileName)
        {
            return Projects.SelectMany(x => x.Documents).FirstOrDefault(x => HostClient.SamePath(x.DM_FullPath(), fileName));
        }

        internal bool IsCompiled(XElement project) => compiled.Contains(project);
        internal void Compiled(XElement project) => compiled.Add(project);
    }

    public class IProject
    {
        internal IProject(IWorkspace workspace, XElement element)
        {
            Workspace = workspace;
            Element = element;
        }

        internal IWorkspace Workspace { get; }
        internal XElement Element { get; }
        internal IEnumerable<IDocument> Documents => Element.Elements("Document").Select(x => new IDocument(this, x));

        public int DM_LogicalDocumentCount() => Element.Elements("Document").Count();
        public IDocument DM_LogicalDocuments(int index) => new IDocument(this, Element.Elements("Document").ElementAt(index));
        public string DM_ObjectKindString() => (string)Element.Attribute("Kind") ?? "PCB Project";
        public string DM_ProjectFullPath() => Path.GetFullPath(Path.Combine(Path.GetDirectoryName(Workspace.FileName), (string)Element.Attribute("Path")));
        public string DM_ProjectFileName() => Path.GetFileName(DM_ProjectFullPath());
        public bool DM_NeedsCompile() => !Workspace.IsCompiled(Element);
        public void DM_Compile() => Workspace.Compiled(Element);

        /// <summary>
        /// Adds a document to the project (the design file is written at once).
        /// </summary>
        internal IDocument AddDocument(string kind, string fileName)
        {
            XElement document = new XElement("Document", new XAttribute("Kind", kind), new XAttribute("Path", fileName));
            Element.Add(document);
            return new IDocument(this, document);
        }
    }

    /// <summary>
    /// A logical document of a project, or the project's flattened schematic (Element null): all
    /// its sheets as one.
    /// </summary>
    public class IDocument
    {
        internal IDocument(IProject project, XElement element)
        {
            Project = project;
            Element = element;
        }

        internal IProject Project { get; }
        internal XElement Element { get; }

        public string DM_DocumentKind() => Element == null ? "SCH" : (string)Element.Attribute("Kind");

        public string DM_FullPath()
        {
            return Element == null ? Project.DM_ProjectFullPath() : Path.GetFullPath(Path.Combine(Path.GetDirectoryName(Project.DM_ProjectFullPath()), (string)Element.Attribute("Path")));
        }

        public int DM_ComponentCount() => Components().Count;

        /// <summary>
        /// The logical components: schematic components sharing a designator are the parts of one
        /// component (designators ending in '?' are not annotated and stay apart).
        /// </summary>
        internal List<IComponent> Components()
        {
            IEnumerable<XElement> sheets = Element == null ? Project.Element.Elements("Document").Where(x => (string)x.Attribute("Kind") == "SCH") : new[] { Element };
            List<SCH.ISch_Component> parts = sheets.SelectMany(x => x.Elements("Component")).Select(DesignObject.Wrap).Cast<SCH.ISch_Component>().ToList();
            return parts.GroupBy(x => Designator(x) == string.Empty || Designator(x).EndsWith("?") ? x.GetState_UniqueId() : Designator(x))
                .Select(x => new IComponent(x.ToList())).ToList();
        }

        static string Designator(SCH.ISch_Component part) => part.GetState_SchDesignator().GetState_Text();
    }

    public class IPart
    {
        internal IPart(SCH.ISch_Component part)
        {
            Part = part;
        }

        internal SCH.ISch_Component Part { get; }

        public object DM_SchHandle() => Part;
    }

    public class IComponent : IPart
    {
        readonly List<SCH.ISch_Component> parts;

        internal IComponent(List<SCH.ISch_Component> parts) : base(parts[0])
        {
            this.parts = parts;
        }

        public string DM_UniqueId() => Part.GetState_UniqueId();
        public string DM_AssignedDesignator() => Part.GetState_SchDesignator().GetState_Text();
        public string DM_Description() => Part.GetState_ComponentDescription();
        public int DM_SubPartCount() => parts.Count;
        internal IPart SubPart(int index) => new IPart(parts[index]);
    }

    public class IUnifiedDataModel
    {
        public void BeginRead()
        {
        }

        public void EndRead()
        {
        }

        /// <summary>
        /// Resolves a handle (DM_SchHandle) to its schematic object.
        /// </summary>
        public bool SupportsInterface(object handle, out object result)
        {
            result = handle as SCH.ISch_BasicContainer;
            return result != null;
        }
    }

    public static class IWorkspaceHelper
    {
        public static IProject DM_FocusedProject(IWorkspace workspace) => workspace?.DM_FocusedProject();
        public static IDocument DM_FocusedDocument(IWorkspace workspace) => workspace?.DM_FocusedDocument();
        public static IDocument DM_GetDocumentFromPath(IWorkspace workspace, string fileName) => workspace.Find(fileName);
        public static IProject DM_GetProjectFromPath(IWorkspace workspace, string fileName) => workspace.Projects.FirstOrDefault(x => HostClient.SamePath(x.DM_ProjectFullPath(), fileName));
    }

    public static class IProjectHelper
    {
        public static IDocument DM_LogicalDocuments(IProject project, int index) => project.DM_LogicalDocuments(index);

        /// <summary>
        /// The flattened schematic of a compiled project; null before DM_Compile.
        /// </summary>
        public static IDocument DM_DocumentFlattened(IProject project) => project.DM_NeedsCompile() ? null : new IDocument(project, null);

        public static IUnifiedDataModel DM_DataModel(IProject project) => new IUnifiedDataModel();
    }

    public static class IDocumentHelper
    {
        public static IComponent DM_Components(IDocument document, int index) => document.Components()[index];
        public static IProject DM_Project(IDocument document) => document.Project;
    }

    public static class IComponentHelper
    {
        public static IPart DM_SubParts(IComponent component, int index) => component.SubPart(index);
    }

    public static class IPartHelper
    {
        public static TComponentKind DM_ComponentKind(IPart part) => part.Part.GetState_ComponentKind();
    }

    public class IIntegratedLibraryManager
    {
        /// <summary>
        /// Writes the source libraries of an integrated library (Name.schlib and Name.pcblib) into
        /// the folder.
        /// </summary>
        public void ExtractSourcesToPath(string integratedLibrary, string folder)
        {
            XElement root = XDocument.Load(integratedLibrary).Root;
            string name = Path.GetFileNameWithoutExtension(integratedLibrary);
            Directory.CreateDirectory(folder);
            HostClient.WriteXml(new XDocument(new XElement(root.Element("SchLib"))), Path.Combine(folder, name + ".schlib"));
            HostClient.WriteXml(new XDocument(new XElement(root.Element("PcbLib"))), Path.Combine(folder, name + ".pcblib"));
        }
    }

    public static class Utils
    {
        public static DXP.IEDMS_VaultManager GetVaultManager() => new DXP.IEDMS_VaultManager();
        public static IIntegratedLibraryManager LoadIntegratedLibraryManager() => new IIntegratedLibraryManager();
    }
}
