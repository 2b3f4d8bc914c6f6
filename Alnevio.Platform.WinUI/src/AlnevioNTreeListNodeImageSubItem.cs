/*
 * A tree-list image sub-item that ties an image-refresh action to an AtomicObject's external
 * update events. It detaches that action again when disposed.
 */
using System;

using Nevron.UI.WinForm.Controls;
using Nevron.Chart;
using Nevron.UI;

using Alnevio.Platform.Core;

namespace Alnevio.Platform.WinUI
{
    class AlnevioNTreeListNodeImageSubItem : NTreeListNodeImageSubItem
    {
        private AtomicObject atomicObject = null;
        private Action imageUpdate = null;

        internal void RegisterImageUpdate(AtomicObject initAtomicObject, Action initImageUpdate)
        {
            atomicObject = initAtomicObject;
            imageUpdate = initImageUpdate;
            // Only the most recent registration is remembered, and it is the one Dispose removes.
            atomicObject.RegisterExternalUpdateEvent(imageUpdate);
        }

        protected override void Dispose(bool disposing)
        {
            // Unregistering here means the AtomicObject no longer holds this action after the
            // sub-item is disposed.
            if (atomicObject != null && imageUpdate != null)
            {
                atomicObject.UnregisterExternalUpdateEvent(imageUpdate);
            }

            base.Dispose(disposing);
        }
    }
}
