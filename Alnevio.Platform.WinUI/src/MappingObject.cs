/*
 * Describes a single from/to string pair as an AtomicObject. Its two attributes are defined by
 * parallel static rendition and validator lists. The enum gives each attribute's position in
 * attributeData, and the properties read and write that storage by position.
 */
using System.Collections.Generic;
using System.Xml.Serialization;

using Alnevio.Platform.Core;
using CoreExtensions = Alnevio.Platform.Core.CoreExtensions;
using Alnevio.Platform.Resources;
using Nevron.UI.WinForm.Chart;
using Nevron.UI;
using Nevron.UI.WinForm.Controls;

namespace Alnevio.Platform.WinUI
{
    public class MappingObject : AtomicObject
    {
        // The order here is critical. We want to be able to access the elements by name or index
        public enum index
        {
            mapped_from,      // string
            mapped_to,       // string
        }

        /// <summary>
        /// Shared by every instance and passed to the base constructor, which builds the attribute
        /// storage from it.
        /// </summary>
        public static readonly List<DataSourceRendition> initDataSourceRendition = new List<DataSourceRendition> {
            new DataSourceRendition("mapo_MappedFrom", "Mapped From",string.Empty, false,200,0),
            new DataSourceRendition("mapo_MappedTo", "Mapped To",string.Empty, false,200,0),
        };

        public static readonly List<DataSourceValidator> initDataSourceValidator = new List<DataSourceValidator> {
            new DataSourceValidator("mapo_MappedFrom",typeof(string),1,255,string.Empty,false,true,false,false),
            new DataSourceValidator("mapo_MappedTo",typeof(string),1,255,string.Empty,false,true,false,false),
        };        

        /// <summary>
        /// The base constructor runs first and creates attributeData, so the property setters can
        /// then store both values.
        /// </summary>
        public MappingObject(string mappedFrom, string mappedTo)
            : base(initDataSourceValidator, initDataSourceRendition)
        {
            associatedImage16 = ImageLibrary.replaced16;
            MappedFrom = mappedFrom;
            MappedTo = mappedTo;
        }

        internal string MappedFrom
        {
            get
            {
                // The stored value is returned in its string form through ToStringEx, rather than
                // being cast.
                return (attributeData[(int)index.mapped_from].current).ToStringEx();
            }
            set
            {
                attributeData[(int)index.mapped_from].current = value;
            }
        }

        internal string MappedTo
        {
            get
            {
                return (attributeData[(int)index.mapped_to].current).ToStringEx();
            }
            set
            {
                attributeData[(int)index.mapped_to].current = value;
            }
        }
    }
}
