/*
 * Shows two AtomicObject instances side by side in a tree list, one row per attribute, with the
 * rows built by AttributeComparisonObject.CompareAtomicObjects. The constructor places the tree
 * either inside the grouper or directly on the control. Callers then set atomicObjectA and
 * atomicObjectB and call PopulateControl, which rebuilds the rows. When radio buttons are enabled,
 * each row lets the user pick a side, and changes are relayed through RadioCheckedStateChanged to
 * radioCheckedStateChangedEvent. CreateMergedObject hands the current rows to
 * AttributeComparisonObject. A right-click on a node opens a copy menu, whose command is run
 * against the saved mouse-up location.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using Nevron.GraphicsCore;
using Nevron.UI;
using Nevron.UI.WinForm.Controls;
using Nevron.UI.WinForm.Docking;
using Alnevio.Platform.Core;

namespace Alnevio.Platform.WinUI
{
  public partial class AtomicObjectCompare : AlnevioUserControl
    {
      internal AtomicObject atomicObjectA;
      internal AtomicObject atomicObjectB;

      internal readonly AlnevioTreeList compareTreeList = new AlnevioTreeList(false, true, ItemSelectionMode.SingleItem, true, true, false, null, null, false, false, true);
      private readonly AlnevioNContextMenu compareContextMenu = new AlnevioNContextMenu();

      /// <summary>
      /// Rows from the latest PopulateControl, and null before the first one. They are kept so
      /// their radio handlers can be detached before the next rebuild, and so CreateMergedObject
      /// can read them.
      /// </summary>
      List<AttributeComparisonObject> comparedObjects;
      /// <summary>
      /// When set, entries 0 and 1 replace the friendly names of columns 1 and 2 in
      /// PopulateControl, so it must hold at least two entries.
      /// </summary>
      List<string> columnHeaders;

      internal bool enableRadioButtons;
      internal bool showPartNumbersInHeaders;
      internal EventHandler radioCheckedStateChangedEvent; 

      /// <summary>
      /// Used when checking the radio buttons are setting the correct value during control initialisation.
      /// </summary>
      internal AtomicObject atomicObjectInitialiseCheckedValues = null;

      /// <summary>
      /// Client position of the last right-click on a node. It is reused when the menu command
      /// fires, because by then the mouse has moved onto the menu.
      /// </summary>
      Point lastMouseUpLocation;

     public AtomicObjectCompare(string grouperText = "", 
          bool showGrouper = true, bool initEnableRadioButtons = false, 
          bool initShowPartNumbersInHeaders = false, List<string> initColumnHeaders = null)
     {
       InitializeComponent();
       // In the designer the rest is skipped, so no tree is placed and no events are attached.
       if (WinUIGlobalLibrary.InDesignMode()) { return; }
       enableRadioButtons = initEnableRadioButtons;
       showPartNumbersInHeaders = initShowPartNumbersInHeaders;
       columnHeaders = initColumnHeaders;

       // create and add tree
	     compareTreeList.Dock = System.Windows.Forms.DockStyle.Fill;
       // This overrides the single-item mode passed to the tree list's constructor.
       compareTreeList.SelectionMode = ItemSelectionMode.MultipleItems;

       if (showGrouper)
       {
          objectCompareGrouper.HeaderItem.Text = grouperText;
          objectCompareGrouper.Controls.Add(compareTreeList);
       }
       else
       {
          // Without a grouper, the grouper is removed and the tree fills the control directly.
          if (this.Controls.Contains(objectCompareGrouper))
          {
           this.Controls.Remove(objectCompareGrouper);
          }
          this.Controls.Add(compareTreeList);
       }

       compareContextMenu.CommandClick += new CommandEventHandler(compareContextMenu_CommandClick);

       compareTreeList.MouseUp += new MouseEventHandler(compareTreeList_MouseUp);
       compareTreeList.MouseClick += new MouseEventHandler(compareTreeList_MouseClick);
       this.Dock = DockStyle.Fill;
     }

     public void PopulateControl( bool createColumns = true, List<DataSourceRendition> dataSourceRenditions = null)
     {
          WinUIGlobalLibrary.AlnevioBusy();

          // Detaches from the previous rows before they are replaced, so stale rows no longer
          // reach RadioCheckedStateChanged.
          if (comparedObjects != null && enableRadioButtons)
          {
              comparedObjects.ForEach(x=>x.radioCheckedStateChangedEvent -= RadioCheckedStateChanged);
          }

         List<DataSourceRendition> ds;
         if (enableRadioButtons)
         {
             ds = CoreExtensions.CreateNewDataSourceRendition(AttributeComparisonObject.radioTextCellDataSourceRendition);
         }
         else
         {
             ds = CoreExtensions.CreateNewDataSourceRendition(AttributeComparisonObject.textBoxDataSourceRendition);
         }

         if (columnHeaders != null)
         {
             ds[1].friendlyAttributeName = columnHeaders[0];
             ds[2].friendlyAttributeName = columnHeaders[1];
         }

     	   // After ClearControl the tree has no columns, so the next call must pass true here.
     	   if (createColumns)
         {
           compareTreeList.CreateListColumns(typeof(AttributeComparisonObject), ds, true, this.GetType());
           compareTreeList.ConfigureColumnHeaders(typeof(AttributeComparisonObject));
         }

         // If this returns null, no rows are added and no radio handlers are attached.
         comparedObjects = AttributeComparisonObject.CompareAtomicObjects(enableRadioButtons, atomicObjectA, atomicObjectB, dataSourceRenditions);

         if (comparedObjects != null)
         {
             compareTreeList.AddAtomicObjects<AttributeComparisonObject>(comparedObjects, ds);
             
             if (enableRadioButtons)
             {
                 // Each row's side is chosen by comparing the text of side A with this object's
                 // value for the attribute of the same friendly name. For example, A shown as "5"
                 // and a current value of 5 give "5", so A is checked; anything else checks B.
                 // First throws if no attribute has the row's name.
                 if (atomicObjectInitialiseCheckedValues != null)
                 {
                     foreach (AttributeComparisonObject item in comparedObjects)
                     {
                         //find the attribute and get the value
                         var quarkObject = atomicObjectInitialiseCheckedValues.attributeData.First(x => x.attributeFriendlyName == item.AttributeName);
                         string toCompare = quarkObject.current.ToStringEx();

                         if (quarkObject.controlType == AlnevioUIElements.E_UIType.AlnevioUIDateTimePicker)
                         {
                             // Date values are compared using their formatted text rather than
                             // ToStringEx.
                             toCompare = quarkObject.current.FormatDateTime();
                         }

                         //note a tostring should get the correct value since this is what we use when displaying it in the column
                         if (item.AttributeValueA.ToStringEx() == toCompare)
                         {
                             item.SetFirstObjectChecked();
                         }
                         else
                         {
                             item.SetSecondObjectChecked();
                         }
                     }
                 }
                 else
                 {
                     //By default set the second object selected
                     comparedObjects.ForEach(x => x.SetSecondObjectChecked());
                 }

                 // Handlers are attached only after the initial checks are set, so those checks do
                 // not reach RadioCheckedStateChanged.
                 comparedObjects.ForEach(x => x.radioCheckedStateChangedEvent += RadioCheckedStateChanged);
             }
         }

         WinUIGlobalLibrary.AlnevioIdle();
     }

     /// <summary>
     /// Removes the columns as well as the nodes, so a later PopulateControl must create the
     /// columns again.
     /// </summary>
     public void ClearControl()
     {
       compareTreeList.ClearAllNodes();
       compareTreeList.Columns.Clear();
       compareTreeList.OnMouseEvent = null;
     }

     /// <summary>
     /// Sends the calling control as the sender, with null event args. Nothing happens if there is
     /// no subscriber.
     /// </summary>
     public void RadioCheckedStateChanged(AlnevioRadioButtonEntity callingControl = null)
     {
       if (radioCheckedStateChangedEvent != null)
       {
          radioCheckedStateChangedEvent(callingControl, null);
       }
     }

     /// <summary>
     /// Before the first PopulateControl, comparedObjects is still null when it is passed here.
     /// </summary>
     internal T CreateMergedObject<T>()
     {
       return AttributeComparisonObject.CreateMergedObject<T>(comparedObjects);
     }

    private void compareContextMenu_CommandClick(object sender, CommandEventArgs e)
    {
      // forward mouse-up
      compareTreeList.ProcessCopyCommandMenuClick(e.Command, lastMouseUpLocation);
    }

    private void compareTreeList_MouseClick(object sender, MouseEventArgs e)
    {
      
    }

    /// <summary>
    /// Clearing the commands first stops menu items from piling up over repeated right-clicks. The
    /// saved e.Location is in client coordinates for the copy command, while the menu opens at the
    /// screen cursor position.
    /// </summary>
    private void compareTreeList_MouseUp(object sender, MouseEventArgs e)
    {
      base.OnMouseUp(e);

      if (e.Button == MouseButtons.Right
        && compareTreeList.notifyTreeListNode != null
        && compareTreeList.Nodes.NodeHitTest(e.Location))
      {
        lastMouseUpLocation = e.Location;
        compareContextMenu.Commands.Clear();

        compareTreeList.CreateTextCopyMenuItems(compareContextMenu);

        compareContextMenu.Show(Control.MousePosition);
      }
    }

  }
}
