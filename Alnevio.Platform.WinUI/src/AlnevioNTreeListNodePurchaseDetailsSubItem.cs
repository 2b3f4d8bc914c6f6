/*
 * Hosts an AlnevioPurchaseDetailsEntity in a tree-list cell, built from a list of
 * SupplyChainInfoObject entries. The constructor subscribes to each entry's
 * purchaseDetailsEntityUpdateSubscribers event and Dispose removes those subscriptions. Each
 * notification hands the changed entry and the current cell bounds to the entity. Mouse events go
 * first to the base focus handling and then to the entity, followed by a repaint of the cell.
 * PostPaint highlights the cell when the entity's selected entry is active and then draws the
 * entity over it.
 */
using System.Collections.Generic;
using Nevron.UI;
using Nevron.UI.WinForm.Controls;
using Nevron.GraphicsCore;
using System.Windows.Forms;
using System.Drawing;

using Alnevio.Platform.Core;
using Alnevio.Platform.Cloud;

namespace Alnevio.Platform.WinUI
{
    internal class AlnevioNTreeListNodePurchaseDetailsSubItem : AlnevioNTreeListNodeCustomSubItem
    {
        internal AlnevioPurchaseDetailsEntity purchaseDetailsEntity;
        List<SupplyChainInfoObject> supplyChainInfoObjects;

        internal AlnevioNTreeListNodePurchaseDetailsSubItem(AlnevioTreeList initParent, AlnevioNTreeListNode initTreeListNode, List<SupplyChainInfoObject> initSupplyChainInfoObjects)
            : base(initParent, initTreeListNode)
        {
            supplyChainInfoObjects = initSupplyChainInfoObjects;

            // A null list leaves purchaseDetailsEntity null, and every other member then skips its
            // entity work.
            if (supplyChainInfoObjects != null)
            {
                if (supplyChainInfoObjects.Count > 0)
                    foreach (SupplyChainInfoObject supplyChainInfoObject in supplyChainInfoObjects)
                        supplyChainInfoObject.purchaseDetailsEntityUpdateSubscribers += PurchaseDetailsEntityUpdate;

                purchaseDetailsEntity = new AlnevioPurchaseDetailsEntity(this, supplyChainInfoObjects);

                purchaseDetailsEntity.ConfigureControls();

                // The first layout is pushed only if the bounds can already be read; otherwise the
                // entity waits for a later update.
                if (ValidViewBounds())
                    purchaseDetailsEntity.OwnerUpdate(base.ViewBounds.ToRectangle());
            }
        }

        public override void PostPaint(NTreeListPaintContext context)
        {
            base.PostPaint(context);

            // Nothing is drawn until the entity has a selected entry.
            if (purchaseDetailsEntity != null && ValidViewBounds() && purchaseDetailsEntity.SelectedPurchaseInfoObject != null)
            {
                if (purchaseDetailsEntity.SelectedPurchaseInfoObject.Active.Value == true)
                {
                    // Active entries get one fill colour, replaced by a second colour when
                    // isLowestPrice is true. The fill is drawn before the entity, so it sits
                    // behind it.
                    SolidBrush solidBrush = new SolidBrush(Color.FromArgb(246,197,0));
                    if (purchaseDetailsEntity.SelectedPurchaseInfoObject.isLowestPrice == true)
                    {
                        solidBrush = new SolidBrush(Color.FromArgb(129, 200, 1));
                    }
                    context.Graphics.FillRectangle(solidBrush, base.ViewBounds.ToRectangle());
                }
                purchaseDetailsEntity.RenderDynamicControl(context.Graphics, base.ViewBounds.ToRectangle());
            }
        }

        private void PurchaseDetailsEntityUpdate(SupplyChainInfoObject purchaseInfoObject)
        {
            if (purchaseDetailsEntity != null && ValidViewBounds())
            {
                purchaseDetailsEntity.OwnerUpdate(base.ViewBounds.ToRectangle(), purchaseInfoObject);
            }
        }

        private void PurchaseDetailsEntityUpdatePending()
        {
            if (purchaseDetailsEntity != null && ValidViewBounds())
            {
                purchaseDetailsEntity.OwnerUpdatePending();
            }
        }

        public override void OnMouseEvent(MouseEventArgs e, bool buttonDownNotUp)
        {
            base.OnMouseEvent(e, buttonDownNotUp);

            // Mouse input reaches the entity only while the node is visible, so rows hidden in the
            // tree ignore clicks.
            if (purchaseDetailsEntity != null && ValidViewBounds() && treeListNode.IsVisible)
            {
                purchaseDetailsEntity.UpdateDynamicControl(e, base.ViewBounds.ToRectangle(), buttonDownNotUp);
                parent.Invalidate(base.ViewBounds.ToRectangle());
            }
        }

        protected override void Dispose(bool disposing)
        {
            // Unsubscribes from the same list the constructor subscribed to; a null list means
            // nothing was subscribed.
            if (supplyChainInfoObjects != null)
                foreach (SupplyChainInfoObject supplyChainInfoObject in supplyChainInfoObjects)
                    supplyChainInfoObject.purchaseDetailsEntityUpdateSubscribers -= PurchaseDetailsEntityUpdate;

            base.Dispose(disposing);
        }
    }
}
