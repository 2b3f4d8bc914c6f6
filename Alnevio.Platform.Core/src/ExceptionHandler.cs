/*
 * Builds a plain-text error report from an ExceptionData and passes it, as a ClientError, to a
 * reporter set through ConfigureReporting. The three public Report methods differ only in whether
 * they set hardExceptionThrown and which fatal flag they pass, and all of them funnel into
 * ReportException. That method appends sections in a fixed order: caller name, fatal or soft
 * banner, error code, atomic objects, each attached exception, the associated value, then the
 * program-flow trace buffer and call depth. Rethrowing after the report depends only on
 * forceRethrowFromHandler, not on the fatal flag.
 */
using System;
using System.Diagnostics;
using System.Linq;
using System.Text;

namespace Alnevio.Platform.Core
{
    /// <summary>
    /// Report payload handed to the configured reporter; ReportException fills only Code and
    /// Description, so ClientID, NodeID and Username keep their defaults unless the reporter sets
    /// them.
    /// </summary>
    public class ClientError
    {
        public Guid ClientID { get;  set; }
        public Guid NodeID { get; set; }
        public string Username { get; set; }
        public int Code { get;  set; }
        public string Description { get; set; }
    }

/// <summary>
/// Provides an exception reporting library.  The goal is to remain in sync with non-simulation code (simulation can take a different approach.)
/// </summary>
    public class ExceptionHandler
    {
        /*******************************************************/
        /// <summary>
        /// Provides a mechanism to force the exception huanlder to rethrow the exception (typically used for debugging the code after reporting exception.)
        /// </summary>
        internal static bool forceRethrowFromHandler=false;


        /*******************************************************/
        /// <summary>
        /// Provides a record as to whether or not a hard exception was thrown in a run.
        /// </summary>
        internal static bool hardExceptionThrown = false;

        /// <summary>
        /// Null until ConfigureReporting is called; while it is null, reports are built and then
        /// dropped.
        /// </summary>
        private static Action<ClientError> reportErrorMessage;

        /*******************************************************/
        /// <summary>
        /// Reports an exception for logging purposes.  Application flow is unaffected by this exception.
        /// </summary>
        /// <param name="exceptionData"></param>
        public static void ReportSoftException(ExceptionData exceptionData)
        {
            // Passes false, so the report is labelled soft, but it can still rethrow when
            // forceRethrowFromHandler is true.
            ReportException(exceptionData, false);
        }


        /*******************************************************/
        /// <summary>
        /// Reports a hard exception to any debug listeners. This exception will normally result in a full stoppage of the application (after log is complete).
        /// </summary>
        /// <param name="exceptionData"></param>
        public static void ReportHardException(ExceptionData exceptionData)
        {
            // Set before the report is built and never cleared here, so it stays true for the rest
            // of the run.
            hardExceptionThrown = true;
            // The fatal flag is the inverse of forceRethrowFromHandler, so in rethrow mode a hard
            // exception is labelled soft in the header, while the rethrow decision is made later
            // from the same field.
            ReportException(exceptionData, !forceRethrowFromHandler);
        }
        ///////////////////////////////////////////////////////////////////


        /*******************************************************/
        public static void ReportCriticalException(ExceptionData exceptionData)
        {
            hardExceptionThrown = true;
            // Always labelled fatal, whatever forceRethrowFromHandler holds.
            ReportException(exceptionData, true);
        }


        /*******************************************************/
        /// <summary>
        /// Process an exception being thrown. Depending upon whether or not the program can continue without the object throwing the exception,
        /// generates a stack trace and rethrows or just logs the exception.
        /// </summary>
        /// <param name="exceptionData"></param>
        ///
        private static void ReportException(ExceptionData exceptionData, bool isFatalException)
        {
         
            Exception thrownException = null;
            StringBuilder detailedErrorDescription = new StringBuilder();
            // Frame 0 is this method and frame 1 the public Report method, so frame 2 names the
            // method that called ReportSoftException, ReportHardException or
            // ReportCriticalException; calling ReportException from a different depth would report
            // the wrong name.
            string callingMethodSignature = new StackFrame(2, true).GetMethod().Name;

            // Save details required by any type of exception handler
            detailedErrorDescription.AppendLine("Trapped Exception: " + callingMethodSignature);
            detailedErrorDescription.AppendLine();

            // The flag changes only this banner line; nothing else in the method reads it.
            if (isFatalException)
            {
                detailedErrorDescription.AppendLine("THIS IS A FATAL EXCEPTION");
                detailedErrorDescription.AppendLine();
            }
            else
            {
                detailedErrorDescription.AppendLine("This is a soft exception");
                detailedErrorDescription.AppendLine();
            }

            string errorName = string.Empty;
            // Enum.GetName runs only for defined values; a code with no named member, say 12,
            // still prints "Error code 12 : " with an empty name.
            if (Enum.IsDefined(typeof(ExceptionCode), exceptionData.exceptionCode))
            {
                errorName = Enum.GetName(typeof(ExceptionCode), exceptionData.exceptionCode);
            }

            detailedErrorDescription.AppendLine("Error code " + ((int)exceptionData.exceptionCode).ToString() + " : " + errorName);  // gets the end user to report this error to be associated with a number
            detailedErrorDescription.AppendLine();
            ClientError clientError = new ClientError();
            clientError.Code = (int)exceptionData.exceptionCode;
            if (exceptionData.associatedAtomicObjects != null)
            {
                // The whole object list is rendered by CreateReadableString and written as one
                // block under its heading.
                string atomicObjectContents = exceptionData.associatedAtomicObjects.CreateReadableString();
                detailedErrorDescription.AppendLine("EXCEPTION DATA - ASSOCIATED ATOMIC OBJECTS:");
                detailedErrorDescription.AppendLine();
                detailedErrorDescription.AppendLine(atomicObjectContents);
                detailedErrorDescription.AppendLine();
            }

            if (exceptionData.associatedException != null)
            {
                // thrownException is still null here, so associatedException becomes the candidate
                // for the rethrow at the end.
                thrownException = thrownException == null ? exceptionData.associatedException : thrownException;

                // The comparison is on the exact type, so a subclass of OutOfMemoryException does
                // not take this branch.
                if (exceptionData.associatedException.GetType() == typeof(OutOfMemoryException))
                {
                    WriteOutOfMemoryExceptionData(exceptionData, ref detailedErrorDescription);
                }

                detailedErrorDescription.AppendLine("EXCEPTION DATA - ASSOCIATED GENERAL EXCEPTION:");
                detailedErrorDescription.AppendLine();
                detailedErrorDescription.AppendLine(exceptionData.associatedException.Message);
                detailedErrorDescription.AppendLine(exceptionData.associatedException.StackTrace);
                detailedErrorDescription.AppendLine();
            }

            if (exceptionData.innerException != null)
            {
                detailedErrorDescription.AppendLine("EXCEPTION DATA - ASSOCIATED INNER EXCEPTION:");
                detailedErrorDescription.AppendLine();
                detailedErrorDescription.AppendLine(exceptionData.innerException.Message);
                detailedErrorDescription.AppendLine(exceptionData.innerException.StackTrace);
                detailedErrorDescription.AppendLine();
            }

            if (exceptionData.associatedThreadException != null)
            {
                thrownException = thrownException == null ? exceptionData.associatedException : thrownException;
                if (exceptionData.associatedThreadException.Exception.GetType() == typeof(OutOfMemoryException))
                {
                    WriteOutOfMemoryExceptionData(exceptionData, ref detailedErrorDescription);
                }

                detailedErrorDescription.AppendLine("EXCEPTION DATA - ASSOCIATED THREAD EXCEPTION:");
                detailedErrorDescription.AppendLine();
                detailedErrorDescription.AppendLine(exceptionData.associatedThreadException.Exception.Message);
                detailedErrorDescription.AppendLine(exceptionData.associatedThreadException.Exception.StackTrace);
                detailedErrorDescription.AppendLine();
            }

            if (exceptionData.associatedUnhandledException != null)
            {
                thrownException = thrownException == null ? exceptionData.associatedException : thrownException;

                detailedErrorDescription.AppendLine("EXCEPTION DATA - ASSOCIATED UNHANDLED EXCEPTION:");
                detailedErrorDescription.AppendLine();
                detailedErrorDescription.AppendLine(((Exception)exceptionData.associatedUnhandledException.ExceptionObject).Message);
                detailedErrorDescription.AppendLine(((Exception)exceptionData.associatedUnhandledException.ExceptionObject).StackTrace);
                detailedErrorDescription.AppendLine();
            }

            // associatedValue starts as an empty string, so unless a caller sets it this section
            // is left out.
            if (exceptionData.associatedValue.ToStringEx() != string.Empty)
            {
                detailedErrorDescription.AppendLine("EXCEPTION DATA - ASSOCIATED VALUE:");
                detailedErrorDescription.AppendLine();
                detailedErrorDescription.AppendLine(exceptionData.associatedValue);
                detailedErrorDescription.AppendLine();
            }

            detailedErrorDescription.AppendLine("PROGRAM FLOW - TRACE BUFFER:");
            detailedErrorDescription.AppendLine();
            // Each trace buffer entry goes on its own line.
            detailedErrorDescription.AppendLine(string.Join(Environment.NewLine, ProgramFlowTrace.traceBuffer));
            detailedErrorDescription.AppendLine();

            detailedErrorDescription.AppendLine("Trace buffer call depth: " + ProgramFlowTrace.callDepth.ToStringEx());
            detailedErrorDescription.AppendLine();
            clientError.Description = detailedErrorDescription.ToString();

            // Delivery happens before any rethrow, so the reporter receives the report even when
            // the method then throws.
            if (reportErrorMessage != null)
            {
                reportErrorMessage(clientError);
            }

            if ((forceRethrowFromHandler == true) && (thrownException != null))
            {
                // Throwing the captured object this way restarts its stack trace at this line; the
                // original trace text is already saved in the description above.
                throw thrownException;
            }
        }
        ///////////////////////////////////////////////////////////////////


        /*******************************************************/
        private static void WriteOutOfMemoryExceptionData(ExceptionData exceptionData, ref StringBuilder detailedErrorDescription)
        {
          
        }
        ///////////////////////////////////////////////////////////////////

        public static void ConfigureReporting(Action<ClientError> reporter)
        {
            // A later call replaces the earlier reporter; passing null stops delivery.
            reportErrorMessage = reporter;
        }
    }
}
