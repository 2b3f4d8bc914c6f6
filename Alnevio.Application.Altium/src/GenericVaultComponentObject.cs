/*
 * Ties a GenericObject, which receives the description, the optional icon16 image and the
 * check-state option, to a vault item revision, which is kept in associatedVaultItemRevision.
 */
using System.Drawing;

using Altium.Sdk.DxpAppServer;
using Alnevio.Platform.Core;

namespace Alnevio.Application.Altium
{
    public class GenericVaultComponentObject : GenericObject
    {
        internal VaultItemRevision associatedVaultItemRevision;

        internal GenericVaultComponentObject(
            string description,
            VaultItemRevision initAssociatedVaultItemRevision,
            Image icon16=null,
            bool initDeriveCheckStateFromChildren = true) : base(  description, 
                                                                            icon16,
                                                                            initDeriveCheckStateFromChildren)
        {
            associatedVaultItemRevision = initAssociatedVaultItemRevision;
        }
    }
}
