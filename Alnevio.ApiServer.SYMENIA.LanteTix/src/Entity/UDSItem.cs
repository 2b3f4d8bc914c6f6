/*
 * Declares three enums with fixed integer values: operation result codes, stored data types and
 * item categories.
 */
namespace Alnevio.ApiServer.SYMENIA.LanteTix.Entity
{

public enum UDSResultCode
{
  /// <summary>
  /// SUCCESS is zero, so an unassigned UDSResultCode reads as SUCCESS.
  /// </summary>
  SUCCESS	= 0,
  UNIQUE_DATANAME_EXISTS	= 1,
  DATANAME_NOT_UNIQUE	= 2,
  DATANAME_NOT_FOUND	= 3,
  GUID_NOT_FOUND	= 4,
  INVALID_CATEGORY	= 5,
  INVALID_TYPE	= 6,
  INVALID_CONTENT	= 7,
  INVALID_DATANAME	= 8
}

public enum UDSDataType
{
  TEXT	= 0,
  INTEGER	= 1,
  DECIMAL	= 2,
  BINARY	= 3
}

public enum UDSCategory
{
  GENERAL	= 0,
  FAVORITE_COMPONENTS	= 1,
  BROWSING_HISTORY	= 2,
  SEARCH_TERMS	= 3,
  USER_SETTINGS	= 4
}

}
