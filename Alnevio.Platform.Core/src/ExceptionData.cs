/*
 * Plain container for one exception report; ExceptionHandler.ReportException reads its code,
 * value, atomic objects and exception fields, skipping each one left null.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Threading;

namespace Alnevio.Platform.Core
{
    public class ExceptionData
    {
        public ExceptionData()
        {

        }

        public ExceptionCode exceptionCode;
        /// <summary>
        /// Starts empty, and an empty value adds no section to the report.
        /// </summary>
        public string associatedValue = string.Empty;
        public List<AtomicObject> associatedAtomicObjects;
        public DataSet associatedDataSet;
        public DataTable associatedDataTable;
        public DataRow associatedDataRow;
        public Exception associatedException;
        public Exception innerException;
        public UnhandledExceptionEventArgs associatedUnhandledException;
        public ThreadExceptionEventArgs associatedThreadException;

    }
}
