/*
 * Describes one saved view as an AtomicObject with six attributes (GUID, name, owning control, and
 * the default, autosize and standard flags) plus child objects. The constructor runs
 * InitialiseDefaultValues and then gives the view a new GUID. CloneViewConfigurationObject builds
 * a copy through ViewConfigurator, with a name that is unique among views of the same control, and
 * copies each child into a new ViewAttributeConfigurationObject. The icon comes from the default
 * flag and SummaryInformation returns the GUID.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Serialization;

using static Alnevio.Platform.Core.AlnevioUIElements;
using Alnevio.Platform.Resources;
using System.Drawing;

namespace Alnevio.Platform.Core
    {
    public class ViewConfigurationObject: AtomicObject
        {
        /// <summary>
        /// Each value indexes attributeData and sits at the same position as its entry in the
        /// rendition and validator lists below.
        /// </summary>
        public enum index
            {
            view_guid,
            view_name,
            view_control,
            default_view,
            autosize_columns,
            standard_view
            }

        //-----------------------------------------------------------------------------
        //-----------------------------------------------------------------------------
        // input data sources
        public static readonly List<DataSourceRendition> dataSourceRendition = new List<DataSourceRendition>
            { new DataSourceRendition("vco_ViewGuid",     "View GUID",       String.Empty, true,   0, -1, E_UIType.AlnevioUITextBox),
              new DataSourceRendition("vco_ViewName",     "View Name",       String.Empty, false, 100,  1, E_UIType.AlnevioUITextBox,  null, "Attributes"),
              new DataSourceRendition("vco_ViewControl",  "View Control",    String.Empty, true,  100, -1, null ),
              new DataSourceRendition("vco_DefaultView",   "Default View",   String.Empty, true,  100, -1, null),
              new DataSourceRendition("vco_AutosizeColumns", "Autosize Columns", String.Empty, false,100, 2, E_UIType.AlnevioUICheckBox),
              new DataSourceRendition("vco_StandardView",   "Standard View",   String.Empty, true,  100, -1, null)
            };

        public static readonly List<DataSourceValidator> dataSourceValidator = new List<DataSourceValidator>
            { new DataSourceValidator("vco_ViewGuid",     typeof(Guid),   null, null,      null, true,  true,  false, false,   false),
              new DataSourceValidator("vco_ViewName",     typeof(String), 1,    40,        "New View", false, true,  false, false,   false),
              new DataSourceValidator("vco_ViewControl",  typeof(String), null, null,      null, true,  true,  false, false,   false),
              new DataSourceValidator("vco_DefaultView",  typeof(Boolean), null, null,     false, false,  true,  false, false,   false),
              new DataSourceValidator("vco_AutosizeColumns", typeof(Boolean), null, null,  true, false,  true,  false, false,   false),
              new DataSourceValidator("vco_StandardView",   typeof(Boolean), null, null,    false, false,  true,  false, false,   false)
            };

        //-----------------------------------------------------------------------------
        //-----------------------------------------------------------------------------
        #region construction and initialisation
        //-----------------------------------------------------------------------------
        //-----------------------------------------------------------------------------
        public ViewConfigurationObject() : base(dataSourceValidator,
                                                dataSourceRendition)
            {
            // The GUID is assigned after InitialiseDefaultValues, so each new instance ends up
            // with its own fresh identifier whatever that call stores.
            InitialiseDefaultValues();
            ViewGuid = Guid.NewGuid();
            }
        #endregion
        //-----------------------------------------------------------------------------
        //-----------------------------------------------------------------------------

        //-----------------------------------------------------------------------------
        //-----------------------------------------------------------------------------
        #region overrides and stubs
        //-----------------------------------------------------------------------------
        //-----------------------------------------------------------------------------
        [XmlIgnore]
        public override Image AssociatedImage16
            {
            get
                {
                // IsDefaultView.Value throws InvalidOperationException when the flag holds no
                // value, so default_view must be set before the icon is read.
                if (IsDefaultView.Value)
                    { // highlight default lisings
                    return ImageLibrary.checkmarkBlue16;
                    }
                else
                    { //make less zesty
                    return ImageLibrary.checkmarkGreen16;
                    }
                }

            set
                {
                // Stored by the base class, but the getter above never reads it back.
                base.AssociatedImage16 = value;
                }
            }
        #endregion
        //-----------------------------------------------------------------------------
        //-----------------------------------------------------------------------------

        //-----------------------------------------------------------------------------
        //-----------------------------------------------------------------------------
        #region public functions
        //-----------------------------------------------------------------------------
        //-----------------------------------------------------------------------------
        public void InitStandardViewConfigurationObject(Type ownerType)
            {
            // default view is the standard view of course
            ViewName    = "Standard";
            // Sets only the name and the control; the default and standard flags keep their
            // values.
            ViewControl = ownerType.ToStringEx();
            }

        public ViewConfigurationObject CloneViewConfigurationObject()
            {
            // create a new configuration object and auto create some unique identifiers
            ViewConfigurationObject clonedViewConfigurationObject = ViewConfigurator.CreateNewView();

            // Reconstruct generic field identifiers that must always be the same
            int iterator = 1;
            // Numbering starts at 1 and rises until the name is free among views of the same
            // ViewControl: cloning Main when Main (1) and Main (2) exist yields Main (3).
            clonedViewConfigurationObject.ViewName = this.ViewName + " (" + iterator.ToString() + ")";

            // Only views of this control are compared, so the same name may still exist under
            // another control.
            List<ViewConfigurationObject> allConfigurationObjects = ViewConfigurator.GetViewConfigurations(this.ViewControl);

            while (allConfigurationObjects.Any(x => (x.ViewName == clonedViewConfigurationObject.ViewName)))
                {
                clonedViewConfigurationObject.ViewName = this.ViewName + " (" + ++iterator + ")";
                }

            // The clone takes the control and the autosize flag from this view, but keeps its own
            // GUID and whatever default and standard flags it was created with.
            clonedViewConfigurationObject.ViewControl   = this.ViewControl;
            clonedViewConfigurationObject.AutosizeColumns = this.AutosizeColumns;

            // clone all the listed attributes
            foreach (AtomicObject aco in this.childObjects)
                {
                // Each child becomes a ViewAttributeConfigurationObject whatever its own type,
                // filled from the source child's current values.
                ViewAttributeConfigurationObject vaco = new ViewAttributeConfigurationObject();

                aco.CopyTo(vaco, useOriginalNotCurrent: false);

                clonedViewConfigurationObject.childObjects.Add(vaco);
                }

            return clonedViewConfigurationObject;
            }

        /// <summary>
        /// Internal, so only code in this assembly reads or replaces the identifier.
        /// </summary>
        internal Guid? ViewGuid
            {
            get
                {
                return attributeData[(int)index.view_guid].current.ConvertOrNull<Guid>(true);
                }

            set
                {
                attributeData[(int)index.view_guid].current = value;
                }
            }

        public string ViewName
            {
            get
                {
                return attributeData[(int)index.view_name].current.ToStringEx();
                }

            set
                {
                attributeData[(int)index.view_name].current = value;
                }
            }

        public string ViewControl
            {
            get
                {
                return attributeData[(int)index.view_control].current.ToStringEx();
                }

            set
                {
                attributeData[(int)index.view_control].current = value;
                }
            }

        public bool? IsDefaultView
            {
            get
                {
                return attributeData[(int)index.default_view].current.ConvertOrNull<bool>();
                }

            set
                {
                attributeData[(int)index.default_view].current = value;
                }
            }

        public bool? AutosizeColumns
            {
            get
                {
                return attributeData[(int)index.autosize_columns].current.ConvertOrNull<bool>();
                }

            set
                {
                attributeData[(int)index.autosize_columns].current = value;
                }
            }

        public bool? IsStandardView
            {
            get
                {
                return attributeData[(int)index.standard_view].current.ConvertOrNull<bool>();
                }

            set
                {
                attributeData[(int)index.standard_view].current = value;
                }
            }

        public override string SummaryInformation()
            {
            // Throws InvalidOperationException if ViewGuid is null; the constructor assigns one.
            // QuarkObject.GetDisplayValue shows this text when a value holds this object.
            return ViewGuid.Value.ToString();
            }
        #endregion
        //-----------------------------------------------------------------------------
        //-----------------------------------------------------------------------------
        }
    }
