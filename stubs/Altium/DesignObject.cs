// Stand-in for Altium Designer and its SDK: the design object model behind the SCH, PCB and EDP
// interfaces. The SDK exposes these objects as COM interfaces; here each SDK type is a class over one
// XML element of the design file (or of a library file), reading and writing its attributes.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Xml.Linq;

namespace Altium.StandIn
{
    /// <summary>
    /// A design object: one XML element. Getters read the attribute of the same name (a missing one
    /// reads as the type's default), setters write it. Children are wrapped on demand, one wrapper
    /// per element, so the same element always gives the same object.
    /// </summary>
    public abstract class DesignObject
    {
        /// <summary>
        /// The element behind the object.
        /// </summary>
        public XElement Element { get; internal set; }

        protected string S(string name)
        {
            return (string)Element.Attribute(name) ?? string.Empty;
        }

        protected int I(string name)
        {
            int value;
            return int.TryParse(S(name), NumberStyles.Integer, CultureInfo.InvariantCulture, out value) ? value : 0;
        }

        protected double D(string name)
        {
            double value;
            return double.TryParse(S(name), NumberStyles.Float, CultureInfo.InvariantCulture, out value) ? value : 0;
        }

        protected bool B(string name)
        {
            return string.Equals(S(name), "True", StringComparison.OrdinalIgnoreCase);
        }

        protected T E<T>(string name) where T : struct
        {
            T value;
            return Enum.TryParse(S(name), out value) ? value : default(T);
        }

        protected void Set(string name, object value)
        {
            Element.SetAttributeValue(name, value == null ? null : Convert.ToString(value, CultureInfo.InvariantCulture));
        }

        /// <summary>
        /// Child objects, in document order, optionally of one element name.
        /// </summary>
        protected IEnumerable<DesignObject> Children(string name = null)
        {
            return (name == null ? Element.Elements() : Element.Elements(name)).Select(Wrap).Where(x => x != null);
        }

        /// <summary>
        /// A detached deep copy of this object (Replicate in the SDK).
        /// </summary>
        protected DesignObject CopyObject()
        {
            XElement copy = new XElement(Element);
            DesignObject created = (DesignObject)Activator.CreateInstance(GetType(), true);
            created.Element = copy;
            copy.AddAnnotation(created);
            return created;
        }

        static readonly Dictionary<string, Type> types = new Dictionary<string, Type>();

        /// <summary>
        /// Registers the class for an element name (SCH names are "Sch.X", PCB names "Pcb.X", so a
        /// file's root tells which set its elements belong to).
        /// </summary>
        internal static void Register(string qualifiedName, Type type)
        {
            lock (types)
            {
                types[qualifiedName] = type;
            }
        }

        /// <summary>
        /// The wrapper of an element: the one already made, or a new one of the class registered
        /// for its name; null for elements that are no design object.
        /// </summary>
        public static DesignObject Wrap(XElement element)
        {
            if (element == null)
            {
                return null;
            }
            DesignObject existing = element.Annotation<DesignObject>();
            if (existing != null)
            {
                return existing;
            }
            SchPcbTypes.EnsureRegistered();
            string set = "Sch.";
            foreach (XElement e in element.AncestorsAndSelf())
            {
                DesignObject owner = e.Annotation<DesignObject>();
                string name = e.Name.LocalName;
                if (owner != null || name == "PcbLib" || name == "SchLib" || name == "Document")
                {
                    set = (owner != null ? owner.GetType().Namespace == "PCB" : name == "PcbLib" || (string)e.Attribute("Kind") == "PCB") ? "Pcb." : "Sch.";
                    break;
                }
            }
            Type type;
            lock (types)
            {
                if (!types.TryGetValue(set + element.Name.LocalName, out type))
                {
                    return null;
                }
            }
            DesignObject created = (DesignObject)Activator.CreateInstance(type, true);
            created.Element = element;
            element.AddAnnotation(created);
            return created;
        }

        /// <summary>
        /// Parses "x,y" (a location or corner).
        /// </summary>
        internal static int[] Pair(string text)
        {
            string[] parts = (text ?? string.Empty).Split(',');
            int x, y;
            int.TryParse(parts[0], NumberStyles.Integer, CultureInfo.InvariantCulture, out x);
            int.TryParse(parts.Length > 1 ? parts[1] : "0", NumberStyles.Integer, CultureInfo.InvariantCulture, out y);
            return new int[] { x, y };
        }
    }

    /// <summary>
    /// Registers the SCH and PCB classes by element name, once.
    /// </summary>
    internal static class SchPcbTypes
    {
        static bool done;

        internal static void EnsureRegistered()
        {
            if (done)
            {
                return;
            }
            done = true;
            foreach (Type type in typeof(SchPcbTypes).Assembly.GetTypes().Where(x => typeof(DesignObject).IsAssignableFrom(x) && !x.IsAbstract))
            {
                if (type.Namespace == "SCH" && type.Name.StartsWith("ISch_"))
                {
                    DesignObject.Register("Sch." + type.Name.Substring(5), type);
                }
                else if (type.Namespace == "PCB" && type.Name.StartsWith("IPCB_"))
                {
                    DesignObject.Register("Pcb." + type.Name.Substring(5), type);
                }
            }
            DesignObject.Register("Sch.SchLib", typeof(SCH.ISch_Lib));
            DesignObject.Register("Pcb.Document", typeof(PCB.IPCB_Board));
            DesignObject.Register("Pcb.PcbLib", typeof(PCB.IPCB_Library));
            DesignObject.Register("Pcb.Poly", typeof(PCB.IPCB_Polygon));
            DesignObject.Register("Pcb.Footprint", typeof(PCB.IPCB_LibComponent));
        }
    }
}
