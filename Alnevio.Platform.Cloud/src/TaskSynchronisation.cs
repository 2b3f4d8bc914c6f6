/*
 * Gives the cloud layer shared, process-wide locks: a one-slot semaphore for cloud API access, a
 * mutex for the busy/idle worker section and a mutex for wait-and-update calls. Request methods
 * wait for a bounded time and return whether the lock was granted. Release methods report failures
 * as soft exceptions instead of throwing. A static flag marks that an async wait-and-update holder
 * owns the wait-and-update mutex.
 */
using System;
using System.Threading;
using Alnevio.Platform.Core;

namespace Alnevio.Platform.Cloud
{
   internal class TaskSynchronisation
   {
      #region Variables        
      /// <summary>
      /// Set to true when the wait-and-update mutex is taken with an async request, and cleared on
      /// the matching release. While it is true, MethodInvokerWaitAndUpdate stops trying for the
      /// mutex and runs without it.
      /// </summary>
      internal static bool asyncThreadLock = false;
      /// <summary>
      /// Initial and maximum counts are both 1, so one holder at a time. A release while the count
      /// is already 1 throws SemaphoreFullException, which ReleaseSemaphore reports.
      /// </summary>
      static readonly SemaphoreSlim cloudAPIAccessLock = new SemaphoreSlim(1, 1);
      /// <summary>
      /// A Mutex is owned by the thread that acquired it. ReleaseMutex from any other thread
      /// throws, and that failure is reported by ReleaseMutex below.
      /// </summary>
      static readonly Mutex busyIdleCriticalSection = new Mutex();
      static readonly Mutex waitAndUpdateMutex = new Mutex();
      const int busyIdleCriticalSectionTimeoutMS = 1;
      const int waitAndUpdateMutexWaitTimeoutMS = 10;
      const int cloudAPIWaitTimeoutMS = 5000;
      #endregion

      #region Semaphores
      static bool RequestSemaphore(SemaphoreSlim semaphoreToRequest, int semaphoreTimeoutMS)
      {
         bool semaphorePermissionGranted = false;
         if (semaphoreToRequest.Wait(semaphoreTimeoutMS))
         {            
            semaphorePermissionGranted = true;
         }
         return (semaphorePermissionGranted);
      }

      static void ReleaseSemaphore(SemaphoreSlim semaphoreToRelease)
      {
         // The stack trace is captured before the release, so a failed release is reported
         // together with the caller's path.
         string stackTrace = Environment.StackTrace;
         try
         {
            semaphoreToRelease.Release();
         }
         catch (Exception e)
         {
            ExceptionHandler.ReportSoftException(new ExceptionData() { exceptionCode = ExceptionCode.EXCEPTION_RELEASING_SEMAPHORE, associatedException = e, associatedValue = stackTrace });
         }
      }

      static bool IsSemaphoreAvailable(SemaphoreSlim semaphoreToCheck)
      {
         bool semaphorePermissionAvailable = false;
         // The count is only a snapshot and can change as soon as this returns, so a true result
         // does not reserve the semaphore.
         if (semaphoreToCheck.CurrentCount > 0)
         {            
            semaphorePermissionAvailable = true;
         }
         return (semaphorePermissionAvailable);
      }
      #endregion

      #region Mutexes
      static bool RequestMutex(Mutex mutexToRequest, int mutexTimeout)
      {
         bool mutexPermissionGranted = false;

         // WaitOne throws AbandonedMutexException when the previous owner thread ended without
         // releasing, and this method does not catch it.
         if (mutexToRequest.WaitOne(mutexTimeout))
         {            
            mutexPermissionGranted = true;
         }
         return (mutexPermissionGranted);
      }      

      static void ReleaseMutex(Mutex mutexToRelease)
      {
         try
         {
            mutexToRelease.ReleaseMutex();
         }
         catch (Exception e)
         {
            ExceptionHandler.ReportSoftException(new ExceptionData() { exceptionCode = ExceptionCode.EXCEPTION_RELEASING_MUTEX, associatedException = e });
         }
      }
      #endregion

      #region async to sync wait and update
      internal delegate void VoidFunction();
      public static void MethodInvokerWaitAndUpdate(VoidFunction asyncDelegate, Action callback = null, int? timeoutSeconds = null)
      {
         try
         {
            bool waitAndUpdateMutexAcquired = false;
            // The loop retries in 10 ms attempts until this thread gets the mutex or another
            // holder has set asyncThreadLock. In the second case the delegate runs without the
            // lock, with false passed on.
            while (!waitAndUpdateMutexAcquired && !asyncThreadLock)
               waitAndUpdateMutexAcquired = RequestWaitAndUpdateLock(true);
            try
            {
               // The delegate starts asynchronously. Its wait handle, the callback, whether the
               // lock is held and the timeout all go to the WaitAndUpdate extension.
               asyncDelegate.BeginInvoke(null, null).AsyncWaitHandle.WaitAndUpdate(callback, waitAndUpdateMutexAcquired, timeoutSeconds);
            }
            finally
            {
               // The mutex is released only if this call took it. Releasing also clears
               // asyncThreadLock.
               if (waitAndUpdateMutexAcquired)
                  ReleaseWaitAndUpdateLock(true);
            }
         }
         catch (Exception e)
         {
            // Any failure, including one from the invoke, is reported as a soft exception and not
            // rethrown to the caller.
            ExceptionHandler.ReportSoftException(new ExceptionData() { exceptionCode = ExceptionCode.EXCEPTION_METHOD_INVOKE_WAIT_AND_UPDATE, associatedException = e });
         }
      }
      #endregion

      #region Busy Idle Worker thread critical section
      internal static bool BeginBusyIdleCriticalSection()
      {
         // The 1 ms timeout makes this almost a try-lock: it returns false at once if another
         // thread is inside the section.
         return (RequestMutex(busyIdleCriticalSection, busyIdleCriticalSectionTimeoutMS));
      }
      /// <summary>
      /// Must be called only on the thread that got true from BeginBusyIdleCriticalSection, because
      /// a mutex release from any other thread fails.
      /// </summary>
      public static void EndBusyIdleCriticalSection() { ReleaseMutex(busyIdleCriticalSection); }
      #endregion

      #region Wait and update mutex
      internal static bool RequestWaitAndUpdateLock(bool asyncThreadLockRequest)
      {
         if (RequestMutex(waitAndUpdateMutex, waitAndUpdateMutexWaitTimeoutMS))
         {
            if (asyncThreadLockRequest)
               asyncThreadLock = true;
            return (true);
         }
         return (false);
      }

      public static void ReleaseWaitAndUpdateLock(bool asyncThreadLockRelease)
      {
         if (asyncThreadLockRelease)
            asyncThreadLock = false; 
         ReleaseMutex(waitAndUpdateMutex);
      }
      #endregion

      #region Cloud API wait section
      /// <summary>
      /// Waits up to 5 seconds for the single slot. ReleaseCloudAPIAccessLock should follow only a
      /// true result, or the release goes over the maximum count.
      /// </summary>
      internal static bool RequestCloudAPIAccessLock() { return (RequestSemaphore(cloudAPIAccessLock, cloudAPIWaitTimeoutMS)); }
      public static void ReleaseCloudAPIAccessLock() { ReleaseSemaphore(cloudAPIAccessLock); }
      #endregion
   }
}
