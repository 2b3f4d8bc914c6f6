/*
 * Serialises work through process-wide static locks: a one-slot semaphore for GUI input events, a
 * mutex for busy/idle transitions and a mutex for wait-and-update calls. Each request waits only a
 * few milliseconds and returns false rather than blocking, so callers release only after a true
 * result. Release failures are reported as soft exceptions, not thrown. MethodInvokerWaitAndUpdate
 * takes the wait-and-update mutex, starts a delegate asynchronously, hands its wait handle on,
 * then releases the mutex.
 */
using Alnevio.Platform.Core;
using System;
using System.Threading;
using System.Windows.Forms;

namespace Alnevio.Platform.WinUI
{
    class TaskSynchronisation
    {
        internal delegate void VoidFunction();

        #region Semaphores

        /// <summary>
        /// At most one slot, so a Release without a matching successful Wait throws
        /// SemaphoreFullException, which ReleaseSemaphore reports.
        /// </summary>
        private static readonly SemaphoreSlim guiInputEventInProgress = new SemaphoreSlim(1, 1);

        private static bool RequestSemaphore(SemaphoreSlim semaphoreToRequest, int semaphoreTimeoutMS)
        {
            bool request = false;

            if (semaphoreToRequest.Wait(semaphoreTimeoutMS))
            {
                request = true;
            }

            return request;
        }

        //use the Release() method to terminate the semaphore execution lock
        private static void ReleaseSemaphore(SemaphoreSlim semaphoreToRelease)
        {
            // Captured first so that a failed release reports the call path that released.
            string stackTrace = Environment.StackTrace;

            try
            {
                semaphoreToRelease.Release();
            }
            catch(Exception ex)
            {
                ExceptionHandler.ReportSoftException(new ExceptionData() { exceptionCode = ExceptionCode.EXCEPTION_RELEASING_SEMAPHORE, associatedException = ex, associatedValue = stackTrace });
            }
        }

        private static bool IsSemaphoreAvailable(SemaphoreSlim semaphoreToCheck)
        {
            bool available = false;

            if(semaphoreToCheck.CurrentCount > 0)
            {
                available = true;
            }

            return available;
        }

        #endregion

        #region Mutexes

        #region Busy/Idle Mutex

        /// <summary>
        /// A Mutex is owned by the thread that acquired it, can be re-entered by that thread, and
        /// must be released by it as many times as it was acquired.
        /// </summary>
        private static readonly Mutex busyIdleCriticalSection = new Mutex();

        //the critical section is used to prevent busy and idle calls being started/ended while an original busy or idle call is still processing
        internal static bool BeginBusyIdleCriticalSection()
        {
            // With a 1 ms timeout, a busy or idle call that overlaps another is dropped, not
            // queued.
            return RequestMutex(busyIdleCriticalSection, busyIdleCriticalSectionTimeoutMS);
        }

        public static void EndBusyIdleCriticalSection()
        {
            ReleaseMutex(busyIdleCriticalSection);
        }

        #endregion

        #region WaitAndUpdate Mutex

        /// <summary>
        /// True while a holder that asked with asyncThreadLockRequest owns the wait-and-update
        /// mutex; MethodInvokerWaitAndUpdate stops retrying while it is set.
        /// </summary>
        internal static bool asyncThreadLock = false;

        private static readonly Mutex waitAndUpdateMutex = new Mutex();

        internal static bool RequestWaitAndUpdateLock(bool asyncThreadLockRequest)
        {
            if (RequestMutex(waitAndUpdateMutex, waitAndUpdateMutexWaitTimeoutMS))
            {
                if (asyncThreadLockRequest) asyncThreadLock = true;
                return true;
            }

            return false;
        }

        public static void ReleaseWaitAndUpdateLock(bool asyncThreadLockRelease)
        {
            if (asyncThreadLockRelease) asyncThreadLock = false;
            ReleaseMutex(waitAndUpdateMutex);
        }

        #endregion

        #region Generic Mutex Methods

        private static bool RequestMutex(Mutex mutexToRequest, int mutexTimeout)
        {
            bool request = false;

            if (mutexToRequest.WaitOne(mutexTimeout))
            {
                request = true;
            }

            return request;
        }

        //use the ReleaseMutex() method to remove the mutex execution lock
        private static void ReleaseMutex(Mutex mutexToRelease)
        {
            // Throws ApplicationException when the calling thread does not own the mutex; that
            // case is reported, not rethrown.
            try
            {
                mutexToRelease.ReleaseMutex();
            }
            catch (Exception ex)
            {
                ExceptionHandler.ReportSoftException(new ExceptionData() { exceptionCode = ExceptionCode.EXCEPTION_RELEASING_MUTEX, associatedException = ex });
            }
        }

        #endregion

        #endregion

        private static readonly int busyIdleCriticalSectionTimeoutMS = 1;
        private static readonly int waitAndUpdateMutexWaitTimeoutMS = 10;

        public static void MethodInvokerWaitAndUpdate(MethodInvoker asyncDelegate, Action callback = null, int? timeoutSeconds = null)
        {
            try
            {
                bool requestedLock = false;

                // Retries 10 ms requests until the mutex is taken or asyncThreadLock is set; in
                // the latter case, even if it was set on entry, the call proceeds with
                // requestedLock false.
                while (!requestedLock && !asyncThreadLock)
                {
                    requestedLock = TaskSynchronisation.RequestWaitAndUpdateLock(true);
                }

                try
                {
                    // BeginInvoke runs the delegate on a thread-pool thread; WaitAndUpdate
                    // receives its wait handle together with the callback, the lock state and the
                    // timeout.
                    asyncDelegate.BeginInvoke(null, null).AsyncWaitHandle.WaitAndUpdate(callback, requestedLock, timeoutSeconds);
                }
                finally
                {
                    // Release only if acquired, and on this same thread, because the mutex belongs
                    // to the acquiring thread.
                    if (requestedLock)
                    {
                        ReleaseWaitAndUpdateLock(true);
                    }
                }
            }
            catch (Exception ex)
            {
                ExceptionHandler.ReportSoftException(new ExceptionData() { exceptionCode = ExceptionCode.EXCEPTION_METHOD_INVOKE_WAIT_AND_UPDATE, associatedException = ex });
            }
        }

        internal static bool RequestGUIInputEventLock()
        {
            return RequestSemaphore(guiInputEventInProgress, 1);
        }

        public static void ReleaseGUIInputEventLock()
        {
            ReleaseSemaphore(guiInputEventInProgress);
        }
    }
}
