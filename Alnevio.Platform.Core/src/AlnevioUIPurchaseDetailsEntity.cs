/*
 * Entity with only an empty public constructor, holding no data.
 */
namespace Alnevio.Platform.Core
{
    public class AlnevioUIPurchaseDetailsEntity
    {
        #region Public Constructors

        public AlnevioUIPurchaseDetailsEntity()
        {
        }

        #endregion Public Constructors
    }
}
