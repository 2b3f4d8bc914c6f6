/*
 * Declares two enums for Altium mode and evaluation-kit filtering.
 */
namespace Alnevio.ApiServer.SYMENIA.LanteTix
{
    public enum AltiumFilterMode
    {
        ExcludeAltium = 0,
        AltiumOnly = 1,
        All = 2,
        AllWithAltiumOnTop = 3,
    }
}

namespace Alnevio.ApiServer.SYMENIA.LanteTix.Entity
{
    public enum FilterByEvalKits
    {
        /// <summary>
        /// All is zero, so an unset FilterByEvalKits field means All.
        /// </summary>
        All = 0,
        OnlyEvalKits = 1,
        ExcludeEvalKits = 2
    }
}
