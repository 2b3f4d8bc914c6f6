/*
 * Keeps a rolling text trace of at most 50 method entries, each stamped with time and call depth
 * and indented by depth, with consecutive entries of the same method folded into one counted line.
 * MethodEntry and MethodExit must be called in pairs, or callDepth drifts.
 */
using System;
using System.Collections.Generic;
using System.Text;

namespace Alnevio.Platform.Core
{
    public class ProgramFlowTrace
    {
        private const Int32 bufferDepth = 50;

        public static List<String> traceBuffer = new List<String>();

        public static Int32 callDepth = 0;

        #region Data

        private static StringBuilder lastCallingMethod = new StringBuilder(String.Empty);

        private static Int32 consecutiveCallCount = 1;

        #endregion

        public static void MethodEntry(String callingMethod)
        {
            if (lastCallingMethod.ToString() == callingMethod)
            {
                consecutiveCallCount++;
                traceBuffer.RemoveAt(traceBuffer.Count - 1);
                // Joining callDepth*4 null strings with spaces yields callDepth*4-1 spaces, so
                // depth 2 gives 7 and depth 0 gives none. A third consecutive call replaces the
                // last line with one ending in "[3]".
                traceBuffer.Add(DateTime.Now.ToString("HH:mm:ss.fff") + " : " + callDepth.ToString() + " : " + String.Join(" ", new String[callDepth * 4]) + callingMethod + " [" + consecutiveCallCount + "]");
            }
            else
            {
                consecutiveCallCount = 1;
                traceBuffer.Add(DateTime.Now.ToString("HH:mm:ss.fff") + " : " + callDepth.ToString() + " : " + String.Join(" ", new String[callDepth * 4]) + callingMethod);
            }

            lastCallingMethod.Clear();
            lastCallingMethod.Append(callingMethod);

            callDepth++;

            if (traceBuffer.Count > bufferDepth)
                traceBuffer.RemoveAt(0);
        }

        public static void MethodExit()
        {
            callDepth--;
        }
    }
}
