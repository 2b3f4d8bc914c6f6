/*
 * Returns the validator's defaultValue when a validator is passed and null otherwise; the
 * rendition argument is not read.
 */
namespace Alnevio.Platform.Core
{
    public class DefaultValueLibrary
    {
        internal object GetDefaultValue(DataSourceRendition dataSourceRendition, DataSourceValidator dataSourceValidator=null)
        {
            object returnObject = null;

            
            if ((returnObject == null) && (dataSourceValidator != null))
            {
                returnObject = dataSourceValidator.defaultValue;
            }

            return returnObject;
        }
    }
}
