/*
 * Describes delimited grid text by its column headers, types, separators and row count, and turns
 * that text into named cells. Both decoders name each cell as header, space and one-based row
 * number, so DecodeHeadersToList yields the keys that DecodeDataToDictionary fills when the text
 * holds rowCount rows.
 */
namespace Alnevio.Platform.Core
{
    #region Using Directives

    using System;
    using System.Collections.Generic;
    using System.Linq;

    #endregion Using Directives

    /// <summary>
    /// Used to describe the format of data being received by a DataGRidView, as far as the connected UI element
    /// should be concerned.
    /// </summary>
    public class AlnevioDataGridViewDescriptor
    {
        #region Public Fields

        public List<string> columnHeaders;
        public List<Type> columnDataTypes;
        public int rowCount;
        public List<char> columnSeparators;
        public char rowSeparator;
        public Dictionary<string, string> alternateValues;

        #endregion Public Fields

        #region Public Constructors

        public AlnevioDataGridViewDescriptor(List<string> localColumnHeaders, List<Type> localColumnDataTypes, int localRowCount, List<char> localColumnSeparators, char localRowSeparator, Dictionary<string, string> localAlternateValues = null)
        {
            // Headers, types and separators are copied, so later changes to the caller's lists
            // don't reach this object; alternateValues is kept as passed and may be null.
            this.columnHeaders = new List<string>(localColumnHeaders);
            this.columnDataTypes = new List<Type>(localColumnDataTypes);
            this.rowCount = localRowCount;
            this.columnSeparators = new List<char>(localColumnSeparators);
            this.rowSeparator = localRowSeparator;
            this.alternateValues = localAlternateValues;
        }

        #endregion Public Constructors

        #region Public Methods

        public char[] GetSeparators()
        {
            // Column separators followed by the row separator, used to split one row into cells.
            return new List<char>(columnSeparators.ToArray()) { rowSeparator }.ToArray();
        }

        public List<string> DecodeHeadersToList()
        {
            List<string> localResult = new List<string>();

            // Rows form the outer loop: headers A and B with rowCount 2 give A 1, B 1, A 2, B 2.
            for (int i = 1; i <= rowCount; i++)
            {
                foreach (string columnHeader in this.columnHeaders)
                {
                    localResult.Add(columnHeader + " " + i.ToString());
                }
            }

            return localResult;
        }

        public Dictionary<string, string> DecodeDataToDictionary(string sourceData)
        {
            Dictionary<string, string> localResult = new Dictionary<string, string>();

            List<string> localProcessedRows = sourceData.Split(rowSeparator).ToList();
            int rowNumber = 0;

            foreach (string row in localProcessedRows)
            {
                rowNumber++;
                List<string> localProcessedRow = row.Split(GetSeparators()).ToList();

                for (int i = 0; i < this.columnHeaders.Count; i++)
                {
                    string localHeader = this.columnHeaders[i];
                    string localValue = string.Empty;
                    // Cells missing from a short row become empty strings, and cells beyond the
                    // header count are dropped. With headers Name and Qty, a comma column
                    // separator and a semicolon row separator, "a,1;b" gives Name 1=a, Qty 1=1,
                    // Name 2=b and an empty Qty 2.
                    if (localProcessedRow.Count > i)
                    {
                        localValue = localProcessedRow[i];
                    }

                    // Duplicate header names make Add throw.
                    localResult.Add(localHeader + " " + rowNumber.ToString(), localValue);
                }
            }

            return localResult;
        }

        #endregion Public Methods
    }
}
