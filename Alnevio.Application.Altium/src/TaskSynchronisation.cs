/*
 * Provides static locks that coordinate the user interface thread with background calls. There are
 * two single-slot SemaphoreSlim gates, one for cloud API access and one for GUI input events.
 * There are also two Mutex objects, one for the busy/idle critical section and one for
 * wait-and-update. Each is requested with a short fixed timeout, and every Request method returns
 * false when it expires. Release helpers report failures as soft exceptions instead of throwing.
 * MethodInvokerWaitAndUpdate holds the wait-and-update lock while it runs a delegate
 * asynchronously and waits on it.
 */
using System;
using System.Threading;
using System.Windows.Forms;

using Alnevio.Platform.Core;

namespace Alnevio.Application.Altium
{
    class TaskSynchronisation
    {
        /// <summary>
        /// Both semaphores have initial and maximum count 1, so a Release without a matching
        /// successful request throws SemaphoreFullException, which ReleaseSemaphore reports.
        /// </summary>
        private static readonly SemaphoreSlim cloudAPIAccessLock = new SemaphoreSlim(1, 1);
        private static readonly SemaphoreSlim guiInputEventInProgress = new SemaphoreSlim(1, 1);
        /// <summary>
        /// A Mutex belongs to the thread that acquired it: it must be released on that thread, and
        /// the same thread can acquire it again but then needs one release per acquisition.
        /// </summary>
        private static readonly Mutex busyIdleCriticalSection = new Mutex();
        private static readonly Mutex waitAndUpdateMutex = new Mutex();
        /// <summary>
        /// Timeouts in milliseconds: 1 for busy/idle, 10 for wait-and-update and 5000 for the cloud
        /// API; the GUI input lock passes a literal 1 below.
        /// </summary>
        private static readonly int busyIdleCriticalSectionTimeoutMS = 1;
        private static readonly int waitAndUpdateMutexWaitTimeoutMS = 10;
        private static readonly int cloudAPIWaitTimeoutMS = 5000;
        /// <summary>
        /// Set while the wait-and-update mutex is held with the async flag;
        /// MethodInvokerWaitAndUpdate stops trying for the mutex once it sees this set.
        /// </summary>
        internal static bool asyncThreadLock;

        private static bool RequestSemaphore(SemaphoreSlim semaphoreToRequest, int semaphoreTimeoutMS)
        {
            bool gotSemaphore = false;

            if (semaphoreToRequest.Wait(semaphoreTimeoutMS))
            {
                gotSemaphore = true;
            }

            return gotSemaphore;
        }

        private static void ReleaseSemaphore(SemaphoreSlim semaphoreToRelease)
        {
            // Captured before the release, so a failed release is reported together with where it
            // was called from.
            string stackTrace = Environment.StackTrace;

            try
            {
                semaphoreToRelease.Release();
            }
            catch (Exception ex)
            {
                ExceptionHandler.ReportSoftException(new ExceptionData()
                {
                    exceptionCode = ExceptionCode.AltiumExceptionNetworkVaultResourceFail,
                    associatedException = ex,
                    associatedValue = stackTrace
                });
            }
        }

        private static bool IsSemaphoreAvailable(SemaphoreSlim semaphoreToCheck)
        {
            bool semaphoreInUse = false;

            // True when at least one slot is free.
            if (semaphoreToCheck.CurrentCount > 0)
            {
                semaphoreInUse = true;
            }

            return semaphoreInUse;
        }

        private static bool RequestMutex(Mutex mutexToRequest, int mutexTimeout)
        {
            bool gotMutex = false;

            if (mutexToRequest.WaitOne(mutexTimeout))
            {
                gotMutex = true;
            }

            return gotMutex;
        }

        private static void ReleaseMutex(Mutex mutexToRelease)
        {
            try
            {
                // Throws ApplicationException when the calling thread does not own the mutex; that
                // is reported, not passed on.
                mutexToRelease.ReleaseMutex();
            }
            catch (Exception ex)
            {
                ExceptionHandler.ReportSoftException(new ExceptionData()
                {
                    exceptionCode = ExceptionCode.AltiumExceptionNetworkVaultUnblockFail,
                    associatedException = ex
                });
            }
        }

        public static void MethodInvokerWaitAndUpdate(MethodInvoker asyncDelegate, Action callback = null, int? timeoutSeconds = null)
        {
            try
            {
                bool asyncThreadLockRequest = false;

                // Retries the 10 ms request until it succeeds, or until another holder has set
                // asyncThreadLock, in which case this call goes ahead without the mutex.
                while (!asyncThreadLockRequest && !asyncThreadLock)
                {
                    asyncThreadLockRequest = TaskSynchronisation.RequestWaitAndUpdateLock(true);
                }

                try
                {
                    // BeginInvoke runs the delegate on a thread-pool thread; WaitAndUpdate
                    // receives the callback, whether this call owns the lock, and the optional
                    // timeout.
                    asyncDelegate.BeginInvoke(null, null).AsyncWaitHandle.WaitAndUpdate(callback, asyncThreadLockRequest, timeoutSeconds);
                }
                finally
                {
                    // Released only if it was acquired here, and on this same thread, as Mutex
                    // requires.
                    if (asyncThreadLockRequest == true)
                    {
                        TaskSynchronisation.ReleaseWaitAndUpdateLock(true);
                    }
                }
            }
            catch (Exception ex)
            {
                ExceptionHandler.ReportSoftException(new ExceptionData()
                {
                    exceptionCode = ExceptionCode.AltiumExceptionNetworkVaultAsyncCallFail,
                    associatedException = ex
                });
            }
        }

        internal static bool BeginBusyIdleCriticalSection()
        {
            return RequestMutex(busyIdleCriticalSection, busyIdleCriticalSectionTimeoutMS);
        }

        public static void EndBusyIdleCriticalSection()
        {
            ReleaseMutex(busyIdleCriticalSection);
        }

        internal static bool RequestWaitAndUpdateLock(bool asyncThreadLockRequest)
        {
            // A short 10 ms attempt; callers loop or give up when it returns false.
            if (RequestMutex(waitAndUpdateMutex, waitAndUpdateMutexWaitTimeoutMS))
            {
                if (asyncThreadLockRequest)
                {
                    asyncThreadLock = true;
                }

                return true;
            }

            return false;
        }

        public static void ReleaseWaitAndUpdateLock(bool asyncThreadLockRelease)
        {
            if (asyncThreadLockRelease)
            {
                asyncThreadLock = false;
            }

            ReleaseMutex(waitAndUpdateMutex);
        }

        internal static bool RequestGUIInputEventLock()
        {
            // A 1 ms attempt, so a second GUI input event that arrives while one is in progress is
            // refused almost at once instead of waiting.
            return RequestSemaphore(guiInputEventInProgress, 1);
        }

        public static void ReleaseGUIInputEventLock()
        {
            ReleaseSemaphore(guiInputEventInProgress);
        }

        internal static bool RequestCloudAPIAccessLock()
        {
            // Waits up to 5 seconds for the single cloud API slot before returning false.
            return RequestSemaphore(cloudAPIAccessLock, cloudAPIWaitTimeoutMS);
        }

        public static void ReleaseCloudAPIAccessLock()
        {
            ReleaseSemaphore(cloudAPIAccessLock);
        }
    }
}
