/*
 * A generic WinForms user control that shows and edits the properties of one or more objects of
 * type T, each handled as an AtomicObject, through controls built from a list of
 * DataSourceRendition entries. The constructor stores the layout options and builds the controls
 * once. PopulateControlsThreadSafe copies the given objects unless told to use the originals,
 * moves to the UI thread when needed, and hands them to PopulateControls, which folds them into
 * one combined object whose values fill the controls. UpdateObjectsFromControls later writes the
 * combined values and the control values back into every held object, and ResetObjectsFromOriginal
 * rolls them back.
 */
using System;
using System.Windows.Forms;
using System.Drawing;
using System.ComponentModel;
using System.Collections.Generic;
using System.Linq;
using Alnevio.Platform.Core;
using Nevron.UI.WinForm.Docking;
using Alnevio.Platform.Resources;
using Alnevio.Platform.Cloud;

namespace Alnevio.Platform.WinUI
{
    public class AtomicObjectProperties<T>: AlnevioUserControl 
    {
        internal List<DataSourceRendition> dataSourceRendition;
        private List<DataSourceValidator> dataSourceValidator;
        private List<int> multiObjectControlDisable;
        private bool showNotes;
        private Dictionary<ExtendedUIControls, EventHandler> extendedControlsAddButtonEventHandlers;
        private EventHandler mouseHoverEventHandler;
        private EventHandler valueChangedEventHandler;
        private bool anchorLastControlBottom;
        private bool doubleGridHeight;

        private List<T> _sourceObjects; //<<< THIS MUST BE REACHED VIA THE ACCESSOR BELOW.
        private IContainer components;
        /// <summary>
        /// Read-only view of the held objects; the list is only replaced through SetSourceObjects.
        /// </summary>
        internal List<T> sourceObjects
        {
            get { return _sourceObjects; }
        }
        /// <summary>
        /// Casts each U through object to T, so U must be T or a type a T variable can hold; any
        /// other element throws InvalidCastException. The held list is replaced as a whole, never
        /// merged.
        /// </summary>
        private void SetSourceObjects<U>(List<U> objectList)
        {
            List<T> tempObjectList = new List<T>();
            foreach (U exemplar in objectList)
                tempObjectList.Add((T)(object)exemplar);
            _sourceObjects = tempObjectList;
        }
        /// <summary>
        /// Builds a new list holding the same references, so iterating the result is unaffected if
        /// _sourceObjects is swapped meanwhile. Any exception, including a null _sourceObjects,
        /// makes it return null instead of throwing.
        /// </summary>
        private List<T> GetSourceObjects()
        {
            List<T> tempObjectList = new List<T>();
            try
            {
                foreach (T exemplar in _sourceObjects)
                {
                    object oi = exemplar;
                    tempObjectList.Add((T)oi);
                }
            }
            catch
            {
                return null;
            }
            return tempObjectList;
        }

        /// <summary>
        /// Host for every generated control; the constructor docks it to fill and turns on
        /// scrolling so long field lists stay reachable.
        /// </summary>
        public AlnevioPanel controlRenderPanel = new AlnevioPanel();
        private ExtendedUIControls extendedUIControls = ExtendedUIControls.none;

        /// <summary>
        /// Adds Properties User Control for T
        /// </summary>
        public AtomicObjectProperties(List<DataSourceRendition> initDataSourceRendition, List<DataSourceValidator> initDataSourceValidator, List<int> initMultiObjectControlDisable = null, bool initShowNotes = false, ExtendedUIControls initExtendedUIControls = ExtendedUIControls.none, Dictionary<ExtendedUIControls, EventHandler> initExtendedControlsAddButtonEventHandlers = null,
            EventHandler initMouseHoverEventHandler = null, EventHandler initValueChangedEventHandler = null, int? controlOffsetOverride = null, int? maxControlWidthOverride = null, bool initAnchorLastControlBottom = false, bool initDoubleGridHeight = false)
        {
            // Runs first so the components container exists before any other setup.
            InitializeComponent();

            showNotes=initShowNotes;
            extendedUIControls = initExtendedUIControls;
            extendedControlsAddButtonEventHandlers = initExtendedControlsAddButtonEventHandlers;
            mouseHoverEventHandler = initMouseHoverEventHandler;
            valueChangedEventHandler = initValueChangedEventHandler;
            anchorLastControlBottom = initAnchorLastControlBottom;
            doubleGridHeight = initDoubleGridHeight;

            dataSourceRendition = initDataSourceRendition;
            dataSourceValidator = initDataSourceValidator;
            multiObjectControlDisable = initMultiObjectControlDisable;


            controlRenderPanel.AutoScroll = true;
            controlRenderPanel.Dock = DockStyle.Fill;
            controlRenderPanel.Padding = new Padding(0);
            controlRenderPanel.Size = new Size(350, 360);

            // One flag per rendition entry, so initDataSourceRendition must not be null or the
            // constructor throws here.
            fieldsUpdated = new Boolean[dataSourceRendition.Count];
            // The default offset is kept unless an override is given, while maxControlWidth takes
            // the override even when it is null.
            if (controlOffsetOverride != null)
                controlOffset = (int)controlOffsetOverride;
            maxControlWidth = maxControlWidthOverride;

            AssembleControls();//Controls must now be assembled after creation of child panel. Here and RepopulateControls

            // The add-file button, when present, starts disabled.
            if (addFileButton != null)
                addFileButton.Enabled = false;
        }
        /// <summary>
        /// Runs from the constructor, from PopulateControls when reassembleControls is true, and
        /// from AssembleControlsThreadSafe, always with the options the constructor stored.
        /// </summary>
        private void AssembleControls()
        {
            ResetControls(controlRenderPanel.Controls); //Controls are reused for all selected objects so we do not want to recreate

            CreateControls(dataSourceRendition, dataSourceValidator, controlRenderPanel, showNotes, extendedUIControls, extendedControlsAddButtonEventHandlers, mouseHoverEventHandler, valueChangedEventHandler, anchorLastControlBottom, doubleGridHeight);
        }

        /// <summary>
        /// Builds no controls and leaves the rendition lists and layout options unset.
        /// </summary>
        public AtomicObjectProperties(IContainer container)
        {
            ///Container constructor only for form builder.
            ///All the others should be chained to the form constructor
            container.Add(this);

            InitializeComponent();
        }



        /// <summary>
        /// Re-renders the currently held objects, and does nothing when none are held or their list
        /// element type is not T. Unless useOriginalObjectsNotCopies is set, the held objects are
        /// copied again on the way through.
        /// </summary>
        public void RepopulateControls(bool disableChangeVisualAids = false, bool reassembleControls = false, bool showAsyncLoadInstruction=false, bool useOriginalObjectsNotCopies=false)
        {
            //We don't check to see if this thread can access this controls [this.InvokeRequired]
            //because the thread safe low level call handles the invocation.
            if ((sourceObjects != null) && (WinUIExtensions.GetListType(_sourceObjects) == typeof(T)))
            {
                this.PopulateControlsThreadSafe(_sourceObjects, disableChangeVisualAids, reassembleControls, showAsyncLoadInstruction, useOriginalObjectsNotCopies);
            }
        }
        /// <summary>
        /// Must run on the UI thread; PopulateControlsThreadSafe is the entry point from other
        /// threads.
        /// </summary>
        internal bool PopulateControls<U>(List<U> initSourceObjects, bool initDisableChangeVisualAids, bool reassembleControls = false, bool showAsyncLoadInstruction = false)
        {
            bool success = false;
            if (reassembleControls)
                this.AssembleControls(); 
            disableChangeVisualAids = initDisableChangeVisualAids;
            this.associatedSingleAtomicObject = null;

            // Drawing is suspended here and resumed at the end even when there are no objects, so
            // the two calls always stay paired.
            this.SuspendDrawingThreadSafe(this.InvokeRequired, true);

            ResetControlVisuals(showAsyncLoadInstruction);


            ///Examine multiple associated objects and determine what are the common properties between objects
            if ((initSourceObjects!=null) && (initSourceObjects.Count > 0))
            {
                this.SetSourceObjects(initSourceObjects);
            }
            // A null or empty initSourceObjects keeps the previously held list, so the existing
            // objects are shown again.
            if ((sourceObjects != null) && (sourceObjects.Count > 0))//indirectly governed by initSourceObjects passed from another thread
            {
                object previousSourceObjectCommonProperty = null;
                sourceObjectCommonProperties=null;
                List<T> unsafeSourceObjects = GetSourceObjects();
                if (unsafeSourceObjects != null)
                {
                    foreach (T showItem in unsafeSourceObjects)
                    {
                        // The combined object is created from the first item, so U needs a
                        // parameterless constructor and must be an AtomicObject or the cast
                        // throws.
                        if (sourceObjectCommonProperties == null)
                        {
                            sourceObjectCommonProperties = Activator.CreateInstance(typeof(U));
                            ((AtomicObject)(object)showItem).CopyTo(((AtomicObject)sourceObjectCommonProperties), false, false, false, true, false, false, true, null);
                        }
                        // For items A, B and C: A is copied into a new instance with nothing
                        // combined, then B and then C are each merged with CompareAndCombine,
                        // because previousSourceObjectCommonProperty is set after every pass.
                        if (previousSourceObjectCommonProperty != null)
                            sourceObjectCommonProperties = ((AtomicObject)sourceObjectCommonProperties).CompareAndCombine(((AtomicObject)(object)showItem), (AtomicObject)sourceObjectCommonProperties);
                        previousSourceObjectCommonProperty = showItem;
                    }
                    // The control is enabled and filled only when objects were actually folded;
                    // otherwise it keeps the reset visuals.
                    this.Enabled = true;
                    UpdateControls((AtomicObject)sourceObjectCommonProperties, dataSourceRendition, dataSourceValidator);
                    ResetAllFieldsNotUpdated();
                    
                    bool disableControl = false;
                    // The indexes listed in multiObjectControlDisable are passed with a false flag
                    // to ConfigureControlState over the text box array.
                    if (multiObjectControlDisable != null)
                    {
                        WinUIExtensions.ConfigureControlState(textBoxArray.Cast<Control>().ToList(), multiObjectControlDisable, disableControl);
                    }

                    success = true;
                }
            }

                this.ResumeDrawingThreadSafe(this.InvokeRequired, true, true);
                return success;
        }
        /// <summary>
        /// Returns true only when PopulateControls ran synchronously and succeeded.
        /// </summary>
        public bool PopulateControlsThreadSafe<U>(List<U> sourceRevisionControlledObjects, bool disableChangeVisualAids = false, bool reassembleControls = false, bool showAsyncLoadInstruction = false, bool useOriginalObjectsNotCopies = false)
        {
            bool success = false;

            List<U> copiedSourceRevisionControlledObjects = new List<U>();

            if (useOriginalObjectsNotCopies)
            {
                copiedSourceRevisionControlledObjects = sourceRevisionControlledObjects;
            }
            else
            {
                // Each copy is a fresh instance of U, so U needs a parameterless constructor and
                // must derive from AtomicObject.
                foreach (U orignalSourceRevisionControlledObject in sourceRevisionControlledObjects)
                {
                    U copiedSourceRevisionControlledObject = (U)Activator.CreateInstance(typeof(U));
                    ((AtomicObject)(object)orignalSourceRevisionControlledObject).CopyTo(((AtomicObject)(object)copiedSourceRevisionControlledObject), false, true, false, true, false, false, true, null);
                    copiedSourceRevisionControlledObjects.Add(copiedSourceRevisionControlledObject);
                }
            }
            //With a cached copy of the objects made up front, the invocation works on the objects
            //as they were at the time this call was made.
            if (this.InvokeRequired)
            {
                // BeginInvoke queues the work and returns at once, so on this path the method
                // returns the initial false before the controls are filled.
                this.BeginInvoke(AlnevioMethodInvoker.CreateMethodInvoker(() =>
                {
                    success = this.PopulateControls(copiedSourceRevisionControlledObjects, disableChangeVisualAids, reassembleControls, showAsyncLoadInstruction);
                }));
            }
            else
                success = this.PopulateControls(copiedSourceRevisionControlledObjects, disableChangeVisualAids, reassembleControls, showAsyncLoadInstruction);
            return success;
        }
        /// <summary>
        /// Rebuilds the controls on the UI thread, queuing the work when called from another
        /// thread.
        /// </summary>
        public void AssembleControlsThreadSafe()
        {
            if (this.InvokeRequired)
            {
                this.BeginInvoke(AlnevioMethodInvoker.CreateMethodInvoker(() =>
                {
                    AssembleControls();
                }));
            }
            else
                AssembleControls();
        }

        /// <summary>
        /// For each held object, the combined values are copied in first, then Update reads the
        /// control values into it. With validate set, the loop stops at the first object that
        /// fails, returns false, and leaves the objects after it unchanged. A null held list
        /// throws.
        /// </summary>
        public bool UpdateObjectsFromControls(bool validate = false, bool copyOriginalFromCommonObject = true)
        {
            bool invalid = false;
            foreach (T displayItem in sourceObjects)
            {
                if (sourceObjectCommonProperties != null)
                    ((AtomicObject)sourceObjectCommonProperties).CopyTo(((AtomicObject)(object)displayItem), true, false, false, copyOriginalFromCommonObject, false, false, true, null);
                ((AtomicObject)(object)displayItem).Update(this);
                if (validate)
                {
                    if (!((AtomicObject)(object)displayItem).Validate(true))
                    {
                        invalid = true;
                        break;
                    }
                }
            }
            return !invalid;
        }

        /// <summary>
        /// Calls ResetFromOriginal on every held object; a null held list throws.
        /// </summary>
        public void ResetObjectsFromOriginal()
        {
            foreach (T displayItem in sourceObjects)
            {
                ((AtomicObject)(object)displayItem).ResetFromOriginal();
            }
        }

        public override void ResizeUserControl(bool resetControlPositions = false)
        {
            base.ResizeUserControl(resetControlPositions);
            // Invalidates this control and all its children so they repaint after the base class
            // resizes them.
            this.Invalidate(true);
        }

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // Only the designer container is disposed here; the base class handles the rest.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
        }
        #endregion

        /// <summary>
        /// The DataSet is passed by reference, so a method matching this delegate can replace the
        /// caller's instance.
        /// </summary>
        internal delegate void UpdateServerDatabaseDelegate(ref System.Data.DataSet localComponentDataSet);
    }
}
