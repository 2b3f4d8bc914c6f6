// Stand-in for Altium Designer's SDK: the schematic server (namespace SCH). Schematic objects are
// elements of the design file (or of a schematic library file): a Component holds Designator,
// Parameter, Implementation and graphic children (Pin, Rectangle, Line, ...). Child locations are
// kept relative to their component, so moving, rotating or mirroring a component changes only the
// component's own attributes.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Xml.Linq;
using Altium.StandIn;

namespace SCH
{
    /// <summary>
    /// Each wrapper reads and writes attributes of its XML element, and its object kind is the
    /// element name with an eSch prefix, so a SchLib root reports eSchLib. An iterator collects its
    /// matches into a list when FirstSchObject is called. Under eIterateFirstLevel it takes the
    /// direct children of the container, and otherwise every descendant. A new iterator takes every
    /// descendant, because its depth starts at eIterateAllLevels.
    /// </summary>
    public enum TObjectId
    {
        eNone, eSchDocument, eSchLib, eSchComponent, eSchParameter, eSchDesignator, eSchImplementation, eSchPin, eSchRectangle,
        eSchRoundRectangle, eSchLine, eSchArc, eSchEllipticalArc, eSchPie, eSchEllipse, eSchPolygon, eSchPolyline, eSchBezier,
        eSchLabel, eSchTextFrame, eSchImage, eSchSymbol, eSchParameterSet,
        eParameter = eSchParameter
    }

    public enum TIterationDepth { eIterateAllLevels, eIterateFirstLevel }

    public enum TParameterType { eParameterText, eParameterNumber }

    public enum TRotationBy90 { eRotate0, eRotate90, eRotate180, eRotate270 }

    /// <summary>
    /// A point, written "x,y" in the design file.
    /// </summary>
    public class TLocation
    {
        readonly int x, y;

        public TLocation(int x, int y)
        {
            this.x = x;
            this.y = y;
        }

        public int GetX() => x;
        public int GetY() => y;
    }

    public class TObjectSet
    {
        internal readonly HashSet<TObjectId> Ids = new HashSet<TObjectId>();

        public void Add(TObjectId id)
        {
            Ids.Add(id);
        }
    }

    public static class GlobalVars
    {
        static readonly ISch_ServerInterface server = new ISch_ServerInterface();

        /// <summary>
        /// The schematic server; the host runs it from the start.
        /// </summary>
        public static ISch_ServerInterface SchServer => HostClient.Current != null ? server : null;
    }

    public class ISch_Iterator
    {
        readonly ISch_BasicContainer container;
        TIterationDepth depth;
        TObjectSet filter;
        List<ISch_BasicContainer> items;
        int index;

        internal ISch_Iterator(ISch_BasicContainer container)
        {
            this.container = container;
        }

        public void SetState_IterationDepth(TIterationDepth value) => depth = value;
        public void AddFilter_ObjectSet(TObjectSet set) => filter = set;

        public ISch_BasicContainer FirstSchObject()
        {
            IEnumerable<XElement> elements = depth == TIterationDepth.eIterateFirstLevel ? container.Element.Elements() : container.Element.Descendants();
            items = elements.Select(DesignObject.Wrap).OfType<ISch_BasicContainer>().Where(x => filter == null || filter.Ids.Contains(x.GetState_ObjectId())).ToList();
            index = 0;
            return NextSchObject();
        }

        public ISch_BasicContainer NextSchObject() => items != null && index < items.Count ? items[index++] : null;
    }

    public class ISch_BasicContainer : DesignObject
    {
        public TObjectId GetState_ObjectId()
        {
            TObjectId id;
            return Enum.TryParse("eSch" + Element.Name.LocalName.Replace("SchLib", "Lib"), out id) ? id : TObjectId.eNone;
        }

        public ISch_Iterator SchIterator_Create() => new ISch_Iterator(this);
        public void SchIterator_Destroy(ref ISch_Iterator iterator) => iterator = null;
    }

    public class ISch_GraphicalObject : ISch_BasicContainer
    {
        public TLocation GetState_Location() => Location("Location");
        public int GetState_Color() => I("Color");
        public int GetState_AreaColor() => I("AreaColor");
        public bool GetState_Selection() => B("Selection");
        public bool GetState_Disabled() => B("Disabled");
        public bool GetState_Dimmed() => B("Dimmed");
        public int GetState_OwnerPartId() => I("OwnerPartId");
        public int GetState_OwnerPartDisplayMode() => I("OwnerPartDisplayMode");
        public int GetState_LiveHighlightValue() => I("LiveHighlightValue");
        public void MoveToXY(int x, int y) => Set("Location", x + "," + y);

        protected TLocation Location(string name)
        {
            int[] pair = Pair(S(name));
            return new TLocation(pair[0], pair[1]);
        }
    }

    public class ISch_Component : ISch_GraphicalObject
    {
        string[] Aliases => S("Aliases").Split(new[] { ',' }, StringSplitOptions.RemoveEmptyEntries);

        public string GetState_AliasAsText() => S("Aliases");
        public string GetState_AliasAt(int index) => Aliases[index];
        public int GetState_AliasCount() => Aliases.Length;
        public string GetState_ComponentDescription() => S("ComponentDescription");
        public EDP.TComponentKind GetState_ComponentKind() => E<EDP.TComponentKind>("ComponentKind");
        public string GetState_ConfigurationParameters() => S("ConfigurationParameters");
        public string GetState_ConfiguratorName() => S("ConfiguratorName");
        public int GetState_CurrentPartID() => I("CurrentPartID");
        public string GetState_DatabaseTableName() => S("DatabaseTableName");
        public string GetState_DesignItemId() => S("DesignItemId");
        public bool GetState_DesignatorLocked() => B("DesignatorLocked");
        public bool GetState_DisplayFieldNames() => B("DisplayFieldNames");
        public int GetState_DisplayMode() => I("DisplayMode");
        public int GetState_DisplayModeCount() => I("DisplayModeCount");
        public bool GetState_IsMirrored() => B("IsMirrored");
        public bool GetState_IsUserConfigurable() => B("IsUserConfigurable");
        public string GetState_ItemGUID() => S("ItemGUID");
        public TRotationBy90 GetState_Orientation() => E<TRotationBy90>("Orientation");
        public bool GetState_OverideColors() => B("OverideColors");
        public int GetState_PartCountNoPart0() => I("PartCountNoPart0");
        public bool GetState_PartIdLocked() => B("PartIdLocked");
        public int GetState_PinColor() => I("PinColor");
        public bool GetState_PinsMoveable() => B("PinsMoveable");
        public string GetState_RevisionGUID() => S("RevisionGUID");
        public bool GetState_ShowHiddenFields() => B("ShowHiddenFields");
        public bool GetState_ShowHiddenPins() => B("ShowHiddenPins");
        public string GetState_SymbolItemGUID() => S("SymbolItemGUID");
        public string GetState_SymbolReference() => S("LibReference");
        public string GetState_SymbolRevisionGUID() => S("SymbolRevisionGUID");
        public string GetState_SymbolVaultGUID() => S("SymbolVaultGUID");
        public string GetState_UniqueId() => S("UniqueId");
        public string GetState_VaultGUID() => S("VaultGUID");

        /// <summary>
        /// The designator; without one, a detached empty designator.
        /// </summary>
        public ISch_Designator GetState_SchDesignator()
        {
            return (ISch_Designator)Wrap(Element.Element("Designator") ?? new XElement("Designator", new XAttribute("Text", string.Empty)));
        }

        /// <summary>
        /// The parameter named Comment; without one, a detached empty Comment parameter.
        /// </summary>
        public ISch_Parameter GetState_SchComment()
        {
            return Children("Parameter").Cast<ISch_Parameter>().FirstOrDefault(x => x.GetState_Name() == "Comment")
                ?? (ISch_Parameter)Wrap(new XElement("Parameter", new XAttribute("Name", "Comment"), new XAttribute("Text", string.Empty)));
        }

        public void SetState_ComponentDescription(string value) => Set("ComponentDescription", value);
        public void SetState_ItemGUID(string value) => Set("ItemGUID", value);
        public void SetState_LibReference(string value) => Set("LibReference", value);
        public void SetState_RevisionGUID(string value) => Set("RevisionGUID", value);
        public void SetState_SymbolItemGUID(string value) => Set("SymbolItemGUID", value);
        public void SetState_SymbolRevisionGUID(string value) => Set("SymbolRevisionGUID", value);
        public void SetState_SymbolVaultGUID(string value) => Set("SymbolVaultGUID", value);
        public void SetState_VaultGUID(string value) => Set("VaultGUID", value);

        public ISch_GraphicalObject Replicate() => (ISch_GraphicalObject)CopyObject();
        /// <summary>
        /// Only IsMirrored is toggled here: the axis is ignored and Location stays as it is. Altium
        /// mirrors the component about the given axis, which can also move it.
        /// </summary>
        public void Mirror(TLocation axis) => Set("IsMirrored", !GetState_IsMirrored());
        /// <summary>
        /// The centre is ignored here and only Orientation changes, as the sum of the two quarter
        /// turns modulo 4; for example, eRotate270 plus eRotate180 gives (3 + 2) % 4 = 1, which is
        /// eRotate90. Altium rotates the component about the centre, which can also move its
        /// location.
        /// </summary>
        public void RotateBy90(TLocation centre, TRotationBy90 angle) => Set("Orientation", (TRotationBy90)(((int)GetState_Orientation() + (int)angle) % 4));

        public void RemoveSchObject(ISch_BasicContainer child)
        {
            if (child != null && child.Element.Parent == Element)
            {
                child.Element.Remove();
            }
        }
    }

    public class ISch_Label : ISch_GraphicalObject
    {
        /// <summary>
        /// In this stub the display string is the raw Text attribute. In Altium it is the text as
        /// shown on the sheet, with special strings and parameter references resolved.
        /// </summary>
        public string GetState_DisplayString() => GetState_Text();
        public int GetState_FontId() => I("FontId");
        public string GetState_Formula() => S("Formula");
        public bool GetState_IsMirrored() => B("IsMirrored");
        public int GetState_Justification() => I("Justification");
        public TRotationBy90 GetState_Orientation() => E<TRotationBy90>("Orientation");
        public string GetState_OverrideDisplayString() => S("OverrideDisplayString");
        public string GetState_Text() => S("Text");
        public void SetState_Text(string value) => Set("Text", value);
    }

    public class ISch_ComplexText : ISch_Label
    {
        public bool GetState_Autoposition() => B("Autoposition");
        public bool GetState_IsHidden() => B("IsHidden");
        public int GetState_TextHorzAnchor() => I("TextHorzAnchor");
        public int GetState_TextVertAnchor() => I("TextVertAnchor");
    }

    public class ISch_Parameter : ISch_ComplexText
    {
        public bool GetState_AllowDatabaseSynchronize() => B("AllowDatabaseSynchronize");
        public bool GetState_AllowLibrarySynchronize() => B("AllowLibrarySynchronize");
        public string GetState_Description() => S("Description");
        public bool GetState_IsConfigurable() => B("IsConfigurable");
        public bool GetState_IsRule() => B("IsRule");
        public bool GetState_IsSystemParameter() => B("IsSystemParameter");
        public string GetState_Name() => S("Name");
        public bool GetState_NameIsReadOnly() => B("NameIsReadOnly");
        public TParameterType GetState_ParamType() => E<TParameterType>("ParamType");
        public int GetState_ReadOnlyState() => I("ReadOnlyState");
        public bool GetState_ShowName() => B("ShowName");
        public bool GetState_ValueIsReadOnly() => B("ValueIsReadOnly");
        public int GetState_VariantOption() => I("VariantOption");
        public void SetState_Name(string value) => Set("Name", value);
        internal void SetState_ParamType(TParameterType value) => Set("ParamType", value);
    }

    public class ISch_Designator : ISch_Parameter
    {
    }

    public class ISch_Implementation : ISch_BasicContainer
    {
        public bool GetState_IsCurrent() => B("IsCurrent");
        public string GetState_ModelItemGUID() => S("ModelItemGUID");
        public string GetState_ModelName() => S("ModelName");
        public string GetState_ModelRevisionGUID() => S("ModelRevisionGUID");
        public string GetState_ModelType() => S("ModelType");
        public string GetState_ModelVaultGUID() => S("ModelVaultGUID");
    }

    public class ISch_Rectangle : ISch_GraphicalObject
    {
        public TLocation GetState_Corner() => Location("Corner");
        public bool GetState_IsSolid() => B("IsSolid");
        public int GetState_LineWidth() => I("LineWidth");
        public bool GetState_Transparent() => B("Transparent");
    }

    public class ISch_RoundRectangle : ISch_Rectangle
    {
        public int GetState_CornerXRadius() => I("CornerXRadius");
        public int GetState_CornerYRadius() => I("CornerYRadius");
    }

    public class ISch_Image : ISch_Rectangle
    {
        public bool GetState_EmbedImage() => B("EmbedImage");
        public string GetState_FileName() => S("FileName");
        public bool GetState_KeepAspect() => B("KeepAspect");
    }

    public class ISch_TextFrame : ISch_Rectangle
    {
        public int GetState_Alignment() => I("Alignment");
        public bool GetState_ClipToRect() => B("ClipToRect");
        public int GetState_FontId() => I("FontId");
        public bool GetState_ShowBorder() => B("ShowBorder");
        public string GetState_Text() => S("Text");
        public int GetState_TextColor() => I("TextColor");
        public bool GetState_WordWrap() => B("WordWrap");
    }

    public class ISch_Line : ISch_GraphicalObject
    {
        public TLocation GetState_Corner() => Location("Corner");
        public int GetState_LineStyle() => I("LineStyle");
        public int GetState_LineWidth() => I("LineWidth");
    }

    public class ISch_Arc : ISch_GraphicalObject
    {
        public double GetState_EndAngle() => D("EndAngle");
        public int GetState_LineWidth() => I("LineWidth");
        public int GetState_Radius() => I("Radius");
        public double GetState_StartAngle() => D("StartAngle");
    }

    public class ISch_EllipticalArc : ISch_Arc
    {
        public int GetState_SecondaryRadius() => I("SecondaryRadius");
    }

    public class ISch_Pie : ISch_Arc
    {
        public bool GetState_IsSolid() => B("IsSolid");
    }

    public class ISch_Ellipse : ISch_GraphicalObject
    {
        public bool GetState_IsSolid() => B("IsSolid");
        public int GetState_LineWidth() => I("LineWidth");
        public int GetState_Radius() => I("Radius");
        public int GetState_SecondaryRadius() => I("SecondaryRadius");
        public bool GetState_Transparent() => B("Transparent");
    }

    public class ISch_Polygon : ISch_GraphicalObject
    {
        string[] Vertices => S("Vertices").Split(new[] { ';' }, StringSplitOptions.RemoveEmptyEntries);

        public bool GetState_IsSolid() => B("IsSolid");
        public int GetState_LineWidth() => I("LineWidth");
        public bool GetState_Transparent() => B("Transparent");
        public int GetState_VerticesCount() => Vertices.Length;

        public TLocation GetState_Vertex(int index)
        {
            int[] pair = Pair(Vertices[index]);
            return new TLocation(pair[0], pair[1]);
        }
    }

    public class ISch_BasicPolyline : ISch_Polygon
    {
        public int GetState_LineStyle() => I("LineStyle");
    }

    public class ISch_Polyline : ISch_BasicPolyline
    {
        public int GetState_EndLineShape() => I("EndLineShape");
        public int GetState_LineShapeSize() => I("LineShapeSize");
        public int GetState_StartLineShape() => I("StartLineShape");
    }

    public class ISch_Bezier : ISch_BasicPolyline
    {
    }

    public class ISch_Symbol : ISch_GraphicalObject
    {
        public bool GetState_IsMirrored() => B("IsMirrored");
        public int GetState_LineWidth() => I("LineWidth");
        public TRotationBy90 GetState_Orientation() => E<TRotationBy90>("Orientation");
        public int GetState_ScaleFactor() => I("ScaleFactor");
        public int GetState_Symbol() => I("Symbol");
    }

    public class ISch_ParameterSet : ISch_GraphicalObject
    {
        public string GetState_Name() => S("Name");
        public TRotationBy90 GetState_Orientation() => E<TRotationBy90>("Orientation");
        public int GetState_Style() => I("Style");
    }

    public class ISch_Pin : ISch_GraphicalObject
    {
        public string GetState_DefaultValue() => S("DefaultValue");
        public string GetState_Description() => S("Description");
        public string GetState_Designator() => S("Designator");
        public int GetState_Electrical() => I("Electrical");
        public string GetState_FormalType() => S("FormalType");
        public string GetState_HiddenNetName() => S("HiddenNetName");
        public bool GetState_IsHidden() => B("IsHidden");
        public string GetState_Name() => S("Name");
        public TRotationBy90 GetState_Orientation() => E<TRotationBy90>("Orientation");
        public int GetState_PinLength() => I("PinLength");
        public bool GetState_ShowDesignator() => B("ShowDesignator");
        public bool GetState_ShowName() => B("ShowName");
        public string GetState_SwapIdPair() => S("SwapIdPair");
        public string GetState_SwapIdPart() => S("SwapIdPart");
        public string GetState_SwapIdPartPin() => S("SwapIdPartPin");
        public string GetState_SwapIdPin() => S("SwapIdPin");
        public int GetState_Symbol_Inner() => I("Symbol_Inner");
        public int GetState_Symbol_InnerEdge() => I("Symbol_InnerEdge");
        public int GetState_Symbol_Outer() => I("Symbol_Outer");
        public int GetState_Symbol_OuterEdge() => I("Symbol_OuterEdge");
        public int GetState_Width() => I("Width");
    }

    /// <summary>
    /// A schematic sheet: a Document element of kind SCH in the design file.
    /// </summary>
    public class ISch_Document : ISch_BasicContainer
    {
    }

    /// <summary>
    /// A schematic library: a file whose root is SchLib and whose children are Components named
    /// by their LibReference.
    /// </summary>
    public class ISch_Lib : ISch_Document
    {
        public ISch_Component GetState_SchComponentByLibRef(string libReference)
        {
            return Children("Component").Cast<ISch_Component>().FirstOrDefault(x => string.Equals(x.GetState_SymbolReference(), libReference, StringComparison.OrdinalIgnoreCase));
        }

        public void AddSchComponent(ISch_Component component)
        {
            Element.Add(component.Element.Parent == null ? component.Element : new XElement(component.Element));
        }

        public void SaveToFile(string fileName)
        {
            Directory.CreateDirectory(Path.GetDirectoryName(Path.GetFullPath(fileName)));
            HostClient.WriteXml(new XDocument(new XElement(Element)), fileName);
        }

        /// <summary>
        /// Writes each component to its own library file "LibReference.schlib" in the folder.
        /// </summary>
        public void SplitIntoComponents(string folder, bool overwrite, bool includeModels, bool addToProject, bool unused)
        {
            Directory.CreateDirectory(folder);
            foreach (ISch_Component component in Children("Component").Cast<ISch_Component>())
            {
                string fileName = Path.Combine(folder, component.GetState_SymbolReference() + ".schlib");
                if (overwrite || !File.Exists(fileName))
                {
                    HostClient.WriteXml(new XDocument(new XElement("SchLib", new XElement(component.Element))), fileName);
                }
            }
        }

        public void TransferComponentsPrimitivesBackFromEditor()
        {
        }

        internal static ISch_Lib Load(string fileName)
        {
            try
            {
                XElement root = XDocument.Load(fileName).Root;
                return root.Name.LocalName == "SchLib" ? (ISch_Lib)DesignObject.Wrap(root) : null;
            }
            catch (Exception)
            {
                return null;
            }
        }
    }

    /// <summary>
    /// The schematic server: documents open in the host, and libraries.
    /// </summary>
    public class ISch_ServerInterface
    {
        /// <summary>
        /// A schematic sheet or library the host has open, or null.
        /// </summary>
        public ISch_Document GetSchDocumentByPath(string fileName)
        {
            return HostClient.Current.OpenModel(fileName) as ISch_Document;
        }

        /// <summary>
        /// Loads a schematic library file (or gives an open sheet) without opening it in the host.
        /// </summary>
        public ISch_Document LoadSchDocumentByPath(string fileName)
        {
            // A sheet that the host does not have open gives null here, because ISch_Lib.Load
            // accepts only files whose root is SchLib. Altium loads schematic sheets as well as
            // libraries by path.
            return GetSchDocumentByPath(fileName) ?? ISch_Lib.Load(fileName);
        }

        public ISch_Lib CreateSchLibrary() => (ISch_Lib)DesignObject.Wrap(new XElement("SchLib"));
        public void DestroySchLibrary(ref ISch_Lib library) => library = null;

        internal ISch_Document CurrentDocument()
        {
            EDP.IDocument focused = HostClient.Current.Workspace.DM_FocusedDocument();
            return focused != null && focused.DM_DocumentKind() == "SCH" ? GetSchDocumentByPath(focused.DM_FullPath()) : null;
        }
    }

    public static class ISch_BasicContainerHelper
    {
        public static TObjectId GetState_ObjectId(ISch_BasicContainer container) => container.GetState_ObjectId();
        public static ISch_Iterator SchIterator_Create(ISch_BasicContainer container) => container.SchIterator_Create();
        public static void SchIterator_Destroy(ISch_BasicContainer container, ref ISch_Iterator iterator) => container.SchIterator_Destroy(ref iterator);
    }

    public static class ISch_IteratorHelper
    {
        public static void SetState_IterationDepth(ISch_Iterator iterator, TIterationDepth depth) => iterator.SetState_IterationDepth(depth);
        public static void AddFilter_ObjectSet(ISch_Iterator iterator, TObjectSet set) => iterator.AddFilter_ObjectSet(set);
        public static ISch_BasicContainer FirstSchObject(ISch_Iterator iterator) => iterator.FirstSchObject();
        public static ISch_BasicContainer NextSchObject(ISch_Iterator iterator) => iterator.NextSchObject();
    }

    public static class ISch_ComponentHelper
    {
        /// <summary>
        /// Adds an empty parameter to the component and returns it.
        /// </summary>
        public static ISch_Parameter AddSchParameter(ISch_Component component)
        {
            XElement parameter = new XElement("Parameter", new XAttribute("Name", string.Empty), new XAttribute("Text", string.Empty));
            XElement last = component.Element.Elements("Parameter").LastOrDefault() ?? component.Element.Element("Designator");
            if (last != null)
            {
                last.AddAfterSelf(parameter);
            }
            else
            {
                component.Element.AddFirst(parameter);
            }
            return (ISch_Parameter)DesignObject.Wrap(parameter);
        }
    }

    public static class ISch_ParameterHelper
    {
        public static void SetState_ParamType(ISch_Parameter parameter, TParameterType type) => parameter.SetState_ParamType(type);
    }

    public static class ISch_ServerInterfaceHelper
    {
        public static ISch_Document GetSchDocumentByPath(ISch_ServerInterface server, string fileName) => server.GetSchDocumentByPath(fileName);

        /// <summary>
        /// The focused schematic sheet, if the host has one open.
        /// </summary>
        public static ISch_Document GetCurrentSchDocument(ISch_ServerInterface server) => server.CurrentDocument();
    }
}
