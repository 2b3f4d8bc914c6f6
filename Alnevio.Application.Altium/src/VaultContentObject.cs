/*
 * Identifiers and file locations for one vault component. The component revision GUID is fixed by
 * the constructor through a private setter, while the symbol and footprint GUIDs and file
 * locations start null and are set later.
 */
namespace Alnevio.Application.Altium
{
    public class VaultContentObject
    {
        internal string ComponentItemRevisionGUID 
        { 
            get;
            private set;
        }

        internal string SymbolItemRevisionGUID 
        { 
            get;
            set;
        }

        internal string SymbolItemFileLocation 
        { 
            get;
            set;
        }

        internal string FootprintItemRevisionGUID
        { 
            get;
            set;
        }

        internal string FootprintItemFileLocation 
        { 
            get;
            set;
        }
        
        internal VaultContentObject(string componentItemGUID)
        {
            ComponentItemRevisionGUID = componentItemGUID;
        }
    }
}
