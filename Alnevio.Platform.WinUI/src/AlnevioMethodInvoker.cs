/*
 * Wraps a parameterless call in a WinForms MethodInvoker, so that an exception it throws is
 * reported as a soft exception instead of escaping the invoke.
 */
using System;
using System.Windows.Forms;


using Alnevio.Platform.Core;
using CoreExtensions = Alnevio.Platform.Core.CoreExtensions;


namespace Alnevio.Platform.WinUI
{
    public class AlnevioMethodInvoker
    {
        public delegate void VoidFunction();

        public static MethodInvoker CreateMethodInvoker(VoidFunction voidFunction)
        {
            return (MethodInvoker)delegate()
            {
                try
                {
                    voidFunction();
                }
                catch (Exception exception)
                {
                    // The exception is reported and swallowed, so the caller of the invoker never
                    // sees it.
                    ExceptionHandler.ReportSoftException(
                        new ExceptionData()
                        {
                            exceptionCode = ExceptionCode.EXCEPTION_DURING_METHOD_INVOKE,
                            associatedException = exception,
                            innerException = exception.InnerException
                        });
                }
            };
        }
    }
}
