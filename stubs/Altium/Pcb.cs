// Stand-in for Altium Designer's SDK: the PCB server (namespace PCB). A board is a Document element
// of kind PCB in the design file; its Components hold primitives (Pad, Track, Arc, Text, Fill, Via,
// Poly, Region, ComponentBody) with coordinates relative to the component, so moving, flipping or
// rotating a component changes only its own attributes. A footprint library is a file whose root
// is PcbLib, holding Footprint elements named by their Pattern.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Xml.Linq;
using Altium.StandIn;

namespace PCB
{
    /// <summary>
    /// Each wrapper reads and writes attributes of its XML element, and its object kind comes from
    /// the element name, so a Pad element reports ePadObject. An iterator copies the matching
    /// elements into a list when FirstPCBObject is called. Objects added after that call are not
    /// visited until FirstPCBObject is called again. A board iterator sees only the direct children
    /// of the board element, and a group iterator only those of the group element.
    /// </summary>
    public enum TObjectId
    {
        eNoObject, eBoardObject, eComponentObject, eArcObject, ePadObject, eViaObject, eTrackObject, eTextObject, eFillObject,
        eConnectionObject, eNetObject, ePolyObject, eRegionObject, eComponentBodyObject
    }

    public enum TV6_Layer
    {
        eNoLayer, eTopLayer, eMidLayer1, eBottomLayer, eTopOverlay, eBottomOverlay, eTopPaste, eBottomPaste, eTopSolder, eBottomSolder,
        eMechanical1, eKeepOutLayer, eMultiLayer
    }

    public enum TPolySegmentType { ePolySegmentLine, ePolySegmentArc }

    public class V7_Layer
    {
        readonly TV6_Layer layer;

        public V7_Layer(TV6_Layer layer)
        {
            this.layer = layer;
        }

        public TV6_Layer V6_LayerID() => layer;
    }

    public class TObjectSet
    {
        internal readonly HashSet<TObjectId> Ids = new HashSet<TObjectId>();

        public TObjectSet()
        {
        }

        public TObjectSet(TObjectId[] ids)
        {
            Ids.UnionWith(ids);
        }

        public void Add(TObjectId id)
        {
            Ids.Add(id);
        }
    }

    /// <summary>
    /// One polygon segment, written "L vx vy" or "A cx cy radius angle1 angle2".
    /// </summary>
    public class PolySegment
    {
        readonly double[] values;

        internal PolySegment(string text)
        {
            string[] parts = text.Trim().Split(' ');
            Kind = parts[0] == "A" ? TPolySegmentType.ePolySegmentArc : TPolySegmentType.ePolySegmentLine;
            values = parts.Skip(1).Select(x => double.Parse(x, CultureInfo.InvariantCulture)).Concat(new double[5]).ToArray();
        }

        public TPolySegmentType Kind { get; }
        public TPolySegmentType GetKind() => Kind;
        public int GetVx() => (int)values[0];
        public int GetVy() => (int)values[1];
        public int GetCx() => (int)values[0];
        public int GetCy() => (int)values[1];
        public int GetRadius() => (int)values[2];
        public double GetAngle1() => values[3];
        public double GetAngle2() => values[4];
    }

    public static class GlobalVars
    {
        static readonly IPCB_ServerInterface server = new IPCB_ServerInterface();

        /// <summary>
        /// The PCB server; the host runs it from the start.
        /// </summary>
        public static IPCB_ServerInterface PCBServer => HostClient.Current != null ? server : null;
    }

    public class IPCB_Primitive : DesignObject
    {
        public virtual TObjectId GetState_ObjectID()
        {
            TObjectId id;
            return Enum.TryParse("e" + Element.Name.LocalName + "Object", out id) ? id : TObjectId.eNoObject;
        }

        public IPCB_Primitive Replicate() => (IPCB_Primitive)CopyObject();
    }

    public abstract class IPCB_AbstractIterator
    {
        TObjectSet filter;
        List<IPCB_Primitive> items;
        int index;

        protected abstract IEnumerable<XElement> Source { get; }

        public void AddFilter_ObjectSet(TObjectSet set) => filter = set;

        public IPCB_Primitive FirstPCBObject()
        {
            items = Source.Select(DesignObject.Wrap).OfType<IPCB_Primitive>().Where(x => filter == null || filter.Ids.Contains(x.GetState_ObjectID())).ToList();
            index = 0;
            return NextPCBObject();
        }

        public IPCB_Primitive NextPCBObject() => items != null && index < items.Count ? items[index++] : null;
    }

    public class IPCB_BoardIterator : IPCB_AbstractIterator
    {
        readonly IPCB_Board board;

        internal IPCB_BoardIterator(IPCB_Board board)
        {
            this.board = board;
        }

        protected override IEnumerable<XElement> Source => board.Element.Elements();

        /// <summary>
        /// Objects on every layer are visited; the stand-in applies no layer filter.
        /// </summary>
        public void AddFilter_AllLayers()
        {
        }
    }

    public class IPCB_GroupIterator : IPCB_AbstractIterator
    {
        readonly IPCB_Group group;

        internal IPCB_GroupIterator(IPCB_Group group)
        {
            this.group = group;
        }

        protected override IEnumerable<XElement> Source => group.Element.Elements();
    }

    public class IPCB_Group : IPCB_Primitive
    {
        public int GetState_XLocation() => I("XLocation");
        public int GetState_YLocation() => I("YLocation");
        public bool GetState_PrimitiveLock() => B("PrimitiveLock");
        public TV6_Layer GetState_Layer() => E<TV6_Layer>("Layer");

        public bool GetState_LayerUsed(TV6_Layer layer)
        {
            return Element.Elements().Any(x => (string)x.Attribute("Layer") == layer.ToString());
        }

        public IPCB_GroupIterator GroupIterator_Create() => new IPCB_GroupIterator(this);
        public void GroupIterator_Destroy(ref IPCB_GroupIterator iterator) => iterator = null;
    }

    public class IPCB_Component : IPCB_Group
    {
        public string GetState_Pattern() => S("Pattern");
        public string GetState_SourceUniqueId() => S("SourceUniqueId");
        public string GetState_UniqueId() => S("UniqueId");
        public void SetState_ItemGUID(string value) => Set("ItemGUID", value);
        public void SetState_ItemRevisionGUID(string value) => Set("ItemRevisionGUID", value);
        public void SetState_VaultGUID(string value) => Set("VaultGUID", value);
        public void SetState_Layer(TV6_Layer value) => Set("Layer", value);
        public void SetState_Rotation(double value) => Set("Rotation", value);
        public void MoveToXY(int x, int y)
        {
            Set("XLocation", x);
            Set("YLocation", y);
        }

        public IPCB_Primitive ReplicateWithChildren() => (IPCB_Primitive)CopyObject();
    }

    public class IPCB_LibComponent : IPCB_Group
    {
        public override TObjectId GetState_ObjectID() => TObjectId.eComponentObject;
        public string GetState_Description() => S("Description");
        public int GetState_Height() => I("Height");
        public void SetState_Pattern(string value) => Set("Pattern", value);

        public void AddPCBObject(IPCB_Primitive primitive)
        {
            Element.Add(primitive.Element.Parent == null ? primitive.Element : new XElement(primitive.Element));
        }

        public void TransferAllPrimitivesBackFromBoard()
        {
        }
    }

    public class IPCB_Arc : IPCB_Primitive
    {
        public int GetState_CenterX() => I("CenterX");
        public int GetState_CenterY() => I("CenterY");
        public double GetState_EndAngle() => D("EndAngle");
        public int GetState_EndX() => I("EndX");
        public int GetState_EndY() => I("EndY");
        public int GetState_LineWidth() => I("LineWidth");
        public int GetState_Radius() => I("Radius");
        public double GetState_StartAngle() => D("StartAngle");
        public int GetState_StartX() => I("StartX");
        public int GetState_StartY() => I("StartY");
    }

    /// <summary>
    /// A pad: on its own layer, or on every layer when its Layer is eMultiLayer; top, bottom and
    /// middle layers take the Top*, Bot* and Mid* sizes and shapes.
    /// </summary>
    public class IPCB_Pad : IPCB_Primitive
    {
        public int GetState_BotShape() => I("BotShape");
        public int GetState_BotXSize() => I("BotXSize");
        public int GetState_BotYSize() => I("BotYSize");
        public int GetState_DrillType() => I("DrillType");
        public double GetState_HoleRotation() => D("HoleRotation");
        public int GetState_HoleSize() => I("HoleSize");
        public int GetState_HoleType() => I("HoleType");
        public int GetState_HoleWidth() => I("HoleWidth");
        public int GetState_JumperID() => I("JumperID");
        public int GetState_MidShape() => I("MidShape");
        public int GetState_MidXSize() => I("MidXSize");
        public int GetState_MidYSize() => I("MidYSize");
        public int GetState_Mode() => I("Mode");
        public string GetState_Name() => S("Name");
        public string GetState_PinDescriptorString() => S("PinDescriptorString");
        public bool GetState_Plated() => B("Plated");
        public double GetState_Rotation() => D("Rotation");
        public int GetState_TopShape() => I("TopShape");
        public int GetState_TopXSize() => I("TopXSize");
        public int GetState_TopYSize() => I("TopYSize");
        public int GetState_XLocation() => I("XLocation");
        public int GetState_YLocation() => I("YLocation");
        public int GetState_ShapeOnLayer(V7_Layer layer) => OnLayer(layer.V6_LayerID(), "Shape");
        public int GetState_XSizeOnLayer(V7_Layer layer) => OnLayer(layer.V6_LayerID(), "XSize");
        public int GetState_YSizeOnLayer(V7_Layer layer) => OnLayer(layer.V6_LayerID(), "YSize");
        public int GetState_WidthOnLayer(TV6_Layer layer) => OnLayer(layer, "XSize");
        public int GetState_XPadOffsetOnLayer(TV6_Layer layer) => OnLayer(layer, "XOffset");
        public int GetState_YPadOffsetOnLayer(TV6_Layer layer) => OnLayer(layer, "YOffset");

        int OnLayer(TV6_Layer layer, string what)
        {
            TV6_Layer own = E<TV6_Layer>("Layer");
            if (own != TV6_Layer.eMultiLayer && own != layer)
            {
                return 0;
            }
            return I((layer == TV6_Layer.eTopLayer ? "Top" : layer == TV6_Layer.eBottomLayer ? "Bot" : "Mid") + what);
        }
    }

    public class IPCB_Via : IPCB_Primitive
    {
        public TV6_Layer GetState_HighLayer() => E<TV6_Layer>("HighLayer");
        public int GetState_HoleSize() => I("HoleSize");
        public TV6_Layer GetState_LowLayer() => E<TV6_Layer>("LowLayer");
        public int GetState_Mode() => I("Mode");
        public int GetState_Size() => I("Size");
        public V7_Layer GetState_StartLayer() => new V7_Layer(GetState_HighLayer());
        public V7_Layer GetState_StopLayer() => new V7_Layer(GetState_LowLayer());
        public int GetState_XLocation() => I("XLocation");
        public int GetState_YLocation() => I("YLocation");
        /// <summary>
        /// The layer argument is ignored here, so every layer gets the same Shape and Size
        /// attributes. Altium gives per-layer values, which differ for a via whose stack is not the
        /// same on every layer.
        /// </summary>
        public int GetState_ShapeOnLayer(V7_Layer layer) => I("Shape");
        public int GetState_SizeOnLayer(V7_Layer layer) => GetState_Size();
        public int GetState_StackSizeOnLayer(V7_Layer layer) => GetState_Size();
    }

    public class IPCB_Track : IPCB_Primitive
    {
        public TV6_Layer GetState_Layer() => E<TV6_Layer>("Layer");
        public int GetState_Width() => I("Width");
        public int GetState_X1() => I("X1");
        public int GetState_X2() => I("X2");
        public int GetState_Y1() => I("Y1");
        public int GetState_Y2() => I("Y2");
    }

    public class IPCB_RectangularPrimitive : IPCB_Primitive
    {
        public double GetState_Rotation() => D("Rotation");
        public int GetState_X1Location() => I("X1Location");
        public int GetState_X2Location() => I("X2Location");
        public int GetState_XLocation() => I("XLocation");
        public int GetState_Y1Location() => I("Y1Location");
        public int GetState_Y2Location() => I("Y2Location");
        public int GetState_YLocation() => I("YLocation");
    }

    public class IPCB_Text : IPCB_RectangularPrimitive
    {
        public bool GetState_Bold() => B("Bold");
        public int GetState_FontID() => I("FontID");
        public string GetState_FontName() => S("FontName");
        public bool GetState_Inverted() => B("Inverted");
        public bool GetState_Italic() => B("Italic");
        public bool GetState_Mirror() => B("Mirror");
        public int GetState_Size() => I("Size");
        public string GetState_Text() => S("Text");
        public int GetState_TextKind() => I("TextKind");
        public bool GetState_UseTTFonts() => B("UseTTFonts");
        public int GetState_Width() => I("Width");
    }

    public class IPCB_Fill : IPCB_RectangularPrimitive
    {
    }

    public class IPCB_Polygon : IPCB_Group
    {
        string[] Segments => S("Segments").Split(new[] { ';' }, StringSplitOptions.RemoveEmptyEntries);

        public double GetState_ArcApproximation() => D("ArcApproximation");
        public double GetState_AreaSize() => D("AreaSize");
        public bool GetState_AvoidObsticles() => B("AvoidObsticles");
        public int GetState_BorderWidth() => I("BorderWidth");
        public bool GetState_ClipAcuteCorners() => B("ClipAcuteCorners");
        public bool GetState_DrawDeadCopper() => B("DrawDeadCopper");
        public bool GetState_DrawRemovedIslands() => B("DrawRemovedIslands");
        public bool GetState_DrawRemovedNecks() => B("DrawRemovedNecks");
        public bool GetState_ExpandOutline() => B("ExpandOutline");
        public int GetState_Grid() => I("Grid");
        public bool GetState_IgnoreViolations() => B("IgnoreViolations");
        public double GetState_IslandAreaThreshold() => D("IslandAreaThreshold");
        public int GetState_MinTrack() => I("MinTrack");
        public bool GetState_MitreCorners() => B("MitreCorners");
        public string GetState_Name() => S("Name");
        public int GetState_NeckWidthThreshold() => I("NeckWidthThreshold");
        public int GetState_PointCount() => Segments.Length;
        public int GetState_PolyHatchStyle() => I("PolyHatchStyle");
        public int GetState_PolygonType() => I("PolygonType");
        public int GetState_PourIndex() => I("PourIndex");
        public bool GetState_RemoveDead() => B("RemoveDead");
        public bool GetState_RemoveIslandsByArea() => B("RemoveIslandsByArea");
        public bool GetState_RemoveNarrowNecks() => B("RemoveNarrowNecks");
        public PolySegment GetState_Segments(int index) => new PolySegment(Segments[index]);
        public int GetState_TrackSize() => I("TrackSize");
        public bool GetState_UseOctagons() => B("UseOctagons");
    }

    /// <summary>
    /// A region: its outline "x,y;x,y;..." and holes "x,y;...|x,y;...".
    /// </summary>
    public class IPCB_Region : IPCB_Primitive
    {
        string[] Holes => S("Holes").Split(new[] { '|' }, StringSplitOptions.RemoveEmptyEntries);

        public double GetState_Area() => D("Area");
        public string GetMainContour() => S("Contour");
        public int GetHoleCount() => Holes.Length;
        public string GetHole(int index) => Holes[index];
    }

    public class IPCB_ComponentBody : IPCB_Region
    {
        public int GetBodyColor3D() => I("BodyColor3D");
        public double GetBodyOpacity3D() => D("BodyOpacity3D");
        public int GetBodyProjection() => I("BodyProjection");
        public int GetOverallHeight() => I("OverallHeight");
        public int GetStandoffHeight() => I("StandoffHeight");
    }

    /// <summary>
    /// A board: a Document element of kind PCB in the design file.
    /// </summary>
    public class IPCB_Board : IPCB_Primitive
    {
        public override TObjectId GetState_ObjectID() => TObjectId.eBoardObject;
        public IPCB_BoardIterator BoardIterator_Create() => new IPCB_BoardIterator(this);
        public void BoardIterator_Destroy(ref IPCB_BoardIterator iterator) => iterator = null;
    }

    public class IPCB_Library : IPCB_Primitive
    {
        IPCB_LibComponent current;

        IEnumerable<IPCB_LibComponent> Footprints => Children("Footprint").Cast<IPCB_LibComponent>();

        public IPCB_LibComponent GetState_CurrentComponent() => current ?? Footprints.FirstOrDefault();

        public IPCB_LibComponent CreateNewComponent()
        {
            XElement footprint = new XElement("Footprint", new XAttribute("Pattern", string.Empty));
            Element.Add(footprint);
            current = (IPCB_LibComponent)Wrap(footprint);
            return current;
        }

        public IPCB_LibComponent GetComponentByName(string pattern)
        {
            return Footprints.FirstOrDefault(x => string.Equals((string)x.Element.Attribute("Pattern"), pattern, StringComparison.OrdinalIgnoreCase));
        }

        /// <summary>
        /// Writes each footprint to its own library file "Pattern.pcblib" in the folder.
        /// </summary>
        public void SplitIntoComponents(string folder, bool overwrite, bool includeModels)
        {
            Directory.CreateDirectory(folder);
            foreach (IPCB_LibComponent footprint in Footprints)
            {
                string fileName = Path.Combine(folder, (string)footprint.Element.Attribute("Pattern") + ".pcblib");
                if (overwrite || !File.Exists(fileName))
                {
                    HostClient.WriteXml(new XDocument(new XElement("PcbLib", new XElement(footprint.Element))), fileName);
                }
            }
        }

        internal static IPCB_Library Load(string fileName)
        {
            try
            {
                XElement root = XDocument.Load(fileName).Root;
                return root.Name.LocalName == "PcbLib" ? (IPCB_Library)Wrap(root) : null;
            }
            catch (Exception)
            {
                return null;
            }
        }
    }

    /// <summary>
    /// The PCB server: boards and footprint libraries open in the host, and new libraries.
    /// </summary>
    public class IPCB_ServerInterface
    {
        public IPCB_Board GetPCBBoardByPath(string fileName) => HostClient.Current.OpenModel(fileName) as IPCB_Board;
        public IPCB_Library GetPCBLibraryByPath(string fileName) => HostClient.Current.OpenModel(fileName) as IPCB_Library;
        public IPCB_Library LoadPCBLibraryByPath(string fileName) => GetPCBLibraryByPath(fileName) ?? IPCB_Library.Load(fileName);
        public IPCB_Library CreatePCBLibrary() => (IPCB_Library)DesignObject.Wrap(new XElement("PcbLib"));
        public void DestroyPCBLibrary(ref IPCB_Library library) => library = null;
    }

    public static class IPCB_ServerInterfaceHelper
    {
        public static IPCB_Board GetPCBBoardByPath(IPCB_ServerInterface server, string fileName) => server.GetPCBBoardByPath(fileName);
    }

    public static class IPCB_BoardHelper
    {
        public static IPCB_BoardIterator BoardIterator_Create(IPCB_Board board) => board.BoardIterator_Create();
        public static void BoardIterator_Destroy(IPCB_Board board, ref IPCB_BoardIterator iterator) => board.BoardIterator_Destroy(ref iterator);
    }

    public static class IPCB_AbstractIteratorHelper
    {
        public static void AddFilter_ObjectSet(IPCB_AbstractIterator iterator, TObjectSet set) => iterator.AddFilter_ObjectSet(set);
        public static IPCB_Primitive FirstPCBObject(IPCB_AbstractIterator iterator) => iterator.FirstPCBObject();
        public static IPCB_Primitive NextPCBObject(IPCB_AbstractIterator iterator) => iterator.NextPCBObject();
    }
}
