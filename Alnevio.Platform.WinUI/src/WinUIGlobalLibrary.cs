/*
 * Shared static helpers for the WinForms client cover several jobs: a busy/idle state with
 * caller-supplied hooks, progress bookkeeping, standard Tahoma fonts, a DPI-derived display zoom
 * with scaling helpers, opening web pages, locating help controls under the mouse, exception
 * message boxes and an MD5 hex helper. Busy and idle transitions run inside TaskSynchronisation's
 * busy/idle critical section and are skipped when it cannot be taken within 1 ms. Locating a help
 * control takes two steps in order: ScanForRenderedControls records which window handles are on
 * screen, then FindInGlobalHelpControlCache searches only registered controls among them. The zoom
 * helpers read a level set by DetermineDisplayZoom and scale by 1.0 until it runs.
 */
#region Using Directives
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Drawing;
using System.Windows.Forms;
using System.Net.NetworkInformation;
using System.Linq.Expressions;
using System.Runtime.InteropServices;
using Alnevio.Platform.Core;
#endregion

namespace Alnevio.Platform.WinUI
{
    /// <summary>
    /// Description of GlobalLibrary.
    /// </summary>
    public class WinUIGlobalLibrary 
    {
        public static long longNetworkLatency = 75;
        public static int logPadCharCount = 40;

        /// <summary>
        /// Read by AlnevioIsBusy without a lock; written only inside the busy/idle critical
        /// section.
        /// </summary>
        private static bool isBusy = false;
        private static DateTime dateTime = new DateTime();
        /// <summary>
        /// Holds DateTime.Now in 100-nanosecond ticks from the last busy call made with logTime.
        /// </summary>
        private static long busyTickCount = 0;

        /// <summary>
        /// Remembered by each status overload so the text-only overload can repeat the last step
        /// counts.
        /// </summary>
        private static int lastCurrentStep = 0;
        private static int lastTotalSteps = 0;

        /// <summary>
        /// Caches the design-mode check after its first successful run.
        /// </summary>
        private static bool designModeChecked = false;
        private static bool inDesignMode = false;

        /// <summary>
        /// Caller-supplied hooks run inside the busy/idle critical section; any exception they
        /// throw is swallowed.
        /// </summary>
        public static Action getAlnevioBusy = null;
        public static Action getAlnevioIdle = null;

        public static string attributesPanelName = "Attributes";

        private static List<Control> globalControlCache = new List<Control>();
        /// <summary>
        /// Window handles found by the last ScanForRenderedControls; only cached controls whose
        /// handle is listed here can be returned by FindInGlobalHelpControlCache.
        /// </summary>
        private static List<IntPtr> renderedHandles = new List<IntPtr>();

        /// <summary>
        /// Hook that opens an address; InvokeBrowser passes it an absolute URI and shows a
        /// manual-navigation message if it throws.
        /// </summary>
        public static Action<string> invokeBrowser = null;

        /// <summary>
        /// Returns nonzero when the window has a non-empty update region; the RECT argument
        /// receives that region's bounding box.
        /// </summary>
        [DllImport("user32.dll")]
        internal static extern bool GetUpdateRect(IntPtr hWnd, ref RECT rect, bool bErase);

        /// <summary>
        /// Returns the handle of the window at the given screen point; Point is passed as two ints,
        /// matching the native POINT layout.
        /// </summary>
        [DllImport("user32.dll")]
        private static extern IntPtr WindowFromPoint(Point Point);

        #region Standard Fonts

        /// <summary>
        /// Each read builds a new 8.25 pt Tahoma Font, so the caller owns the returned object and
        /// is responsible for disposing it.
        /// </summary>
        internal static Font StandardFont
        {
            get
            {
                return new Font(new FontFamily("Tahoma"), 8.25f, FontStyle.Regular);
            }
        }        

        internal static Font StandardUnderlineFont
        {
            get
            {
                return new Font(new FontFamily("Tahoma"), 8.25f, FontStyle.Underline);
            }
        }        

        internal static Font StandardBoldFont
        {
            get
            {
                return new Font(new FontFamily("Tahoma"), 8.25f, FontStyle.Bold);
            }
        }        

        internal static Font StandardUnderlineBoldFont
        {
            get
            {
                return new Font(new FontFamily("Tahoma"), 8.25f, FontStyle.Underline | FontStyle.Bold);
            }
        }

        #endregion

        #region Busy & Idle

        public static bool AlnevioIsBusy()
        {
            return isBusy;
        }

        public static void AlnevioBusy()
        {
            AlnevioBusy(false);
        }

        /// <summary>
        /// When the critical section is not obtained within 1 ms, the whole call is skipped, so
        /// isBusy and the logged time stay unchanged.
        /// </summary>
        public static void AlnevioBusy(bool logTime, string waitText = "Processing...")
        {
            if(TaskSynchronisation.BeginBusyIdleCriticalSection())
            {
                try
                {
                    if (getAlnevioBusy != null)
                    {
                        getAlnevioBusy();
                    }
                }
                catch (Exception ex)
                {
                    //do nothing
                }

                AlnevioReportActiveTaskWaiting(waitText);

                if (logTime)
                {
                    dateTime = DateTime.Now;
                    busyTickCount = dateTime.Ticks;
                }

                isBusy = true;

                TaskSynchronisation.EndBusyIdleCriticalSection();
            }
        }

        public static void AlnevioIdle()
        {
            AlnevioIdle(false);
        }

        /// <summary>
        /// Clears isBusy before running the idle hook, the reverse of AlnevioBusy, which sets it
        /// after its hook.
        /// </summary>
        public static void AlnevioIdle(bool logTime)
        {
            if(TaskSynchronisation.BeginBusyIdleCriticalSection())
            {
                isBusy = false;
    
                try
                {
                    if (getAlnevioIdle != null)
                    {
                        getAlnevioIdle();
                    }
                }
                catch (Exception ex)
                {
                    //do nothing
                }

                TaskSynchronisation.EndBusyIdleCriticalSection();
            }
        }

        #endregion

        #region Alnevio Task Status Monitoring

        public static void AlnevioReportActiveTaskWaiting(string taskInfo)
        {
        }

        public static void AlnevioReportActiveTaskStatus(string taskInfo)
        {
            AlnevioReportActiveTaskStatus(taskInfo, lastCurrentStep, lastTotalSteps);
        }

        public static void AlnevioReportActiveTaskStatus(string taskInfo, float percentageProgress)
        {
            // Clamps to 0..100, then Convert.ToInt32 rounds half to even: 150 gives step 100 of
            // 100, -5 gives 0, 42.5 gives 42 and 43.5 gives 44.
            percentageProgress = Math.Max(Math.Min(100, percentageProgress), 0);
            AlnevioReportActiveTaskStatus(taskInfo, Convert.ToInt32(percentageProgress), 100);
        }

        public static void AlnevioReportActiveTaskStatus(string taskInfo, int currentStep, int totalSteps)
        {
            lastCurrentStep = currentStep;
            lastTotalSteps = totalSteps;
        }

        public static void AlnevioReportActiveTaskStatus(string taskInfo, int currentStep, int totalSteps, int minStepDelta)
        {
            // Updates only when progress grows by more than minStepDelta or moves backwards. With
            // a last step of 10 and a delta of 5, step 15 is ignored, 16 is stored, and 3 is
            // stored as a restart.
            if(currentStep - lastCurrentStep > minStepDelta || currentStep < lastCurrentStep)
            {
                lastCurrentStep = currentStep;
                lastTotalSteps = totalSteps;
            }
        }

        public static void ShowAlnevioServicesUnavailableMessage()
        {
            WinUI.AlnevioMessageBox.Show("Cannot connect to Alnevio services.\n\nPlease ensure you have a working internet connection and valid user credentials and try again.\n\nUser credentials can be managed from the 'DXP > Preferences' menu.", "Services Unavailable", MessageBoxButtons.OK, MessageBoxIcon.Error);
        }

        #endregion

        public static bool InDesignMode()
        {
            try
            {
                // Compares the current process name with a fixed name and caches the answer after
                // the first successful check. If reading the process throws, false is returned and
                // nothing is cached, so the check runs again on the next call.
                if (!designModeChecked)
                {
                    inDesignMode = System.Diagnostics.Process.GetCurrentProcess().ProcessName == "devenv";
                    designModeChecked = true;
                }

                return inDesignMode;
            }
            catch
            {
                return false;
            }
        }

        #region Global Cached Htm Help Control Location

        public static void RegisterWithGlobalHelpControlCache(Control control)
        {
            globalControlCache.AddUnique(control);
        }

        public static void UnregisterWithGlobalHelpControlCache(Control control)
        {
            globalControlCache.RemoveIfExists(control);
        }

        public static Control FindInGlobalHelpControlCache(Point mousePoint)
        {
            Control controlToReturn = null;

            try
            {
                // Starts unbounded so that the first matching control is always accepted.
                Rectangle boundingRectangle = new Rectangle(0, 0, int.MaxValue, int.MaxValue);

                foreach (Control control in globalControlCache)
                {
                    // Controls not seen by the last scan are skipped; with no scan the list is
                    // empty and null is returned.
                    if (renderedHandles.Contains(control.Handle))
                    {
                        Point translatedMousePoint = control.PointToClient(mousePoint);

                        //check if mouse is in control client area and the control's client area is smaller than any others
                        if (control.ClientRectangle.Contains(translatedMousePoint) && boundingRectangle.Contains(control.ClientRectangle))
                        {
                            // ClientRectangle always has its origin at 0,0, so the containment
                            // test compares sizes. A first match of 200×100 replaces the unbounded
                            // start, a later 150×80 replaces that, a 300×50 does not, and an equal
                            // size does, so the later control wins ties.
                            boundingRectangle = control.ClientRectangle;
                            controlToReturn = control;
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                ExceptionHandler.ReportSoftException(new ExceptionData() { exceptionCode = ExceptionCode.EXCEPTION_GLOBAL_HELP_CONTROL_CACHE, associatedException = ex });
            }

            return controlToReturn;
        }

        //method returns true if given control is visible to the user (i.e. not being obstructed from view)
        public static bool IsControlVisibleToUser(Control control)
        {
            // Invalidates the whole control first so that GetUpdateRect has a pending update
            // region to report; the RECT argument receives the update rectangle.
            control.Invalidate();

            Rectangle bounds = control.Bounds;
            RECT updateRectangle = new RECT { Left = bounds.Left, Right = bounds.Right, Top = bounds.Top, Bottom = bounds.Bottom };
            return WinUIGlobalLibrary.GetUpdateRect(control.Handle, ref updateRectangle, false);
        }

        public static void ScanForRenderedControls(Rectangle scanArea)
        {
            // Starts afresh, so handles from earlier scans no longer count.
            renderedHandles.Clear();

            // Samples a 15-pixel grid from the top-left corner. A 100×40 area at 0,0 probes x = 0,
            // 15, ... 90 and y = 0, 15, 30, which makes 21 points, so a window narrower than 15
            // pixels can fall between samples.
            for (int x = scanArea.X; x < (scanArea.X + scanArea.Width); x = x + 15)
            {
                for (int y = scanArea.Y; y < (scanArea.Y + scanArea.Height); y = y + 15)
                {
                    IntPtr handle = WindowFromPoint(new Point(x, y));
                    renderedHandles.AddUnique(handle);
                }
            }
        }

        /// <summary>
        /// The field order Left, Top, Right, Bottom matches the native RECT layout used by
        /// GetUpdateRect, so the fields must not be reordered.
        /// </summary>
        internal struct RECT
        {
            public int Left;
            public int Top;
            public int Right;
            public int Bottom;
            public int Width
            {
                get
                {
                    return Right - Left;
                }
            }
            public int Height
            {
                get
                {
                    return Bottom - Top;
                }
            }
        }

        #endregion

        #region Invoke Browser

        public static void InvokeBrowser(string url)
        {
            try
            {
                Uri hyperlink;
                // Only absolute URIs proceed; a relative or malformed string does nothing and
                // shows no message.
                if (Uri.TryCreate(url, UriKind.Absolute, out hyperlink))
                {
                    // Busy and idle bracket the handler. The inner catch keeps AlnevioIdle
                    // reachable when the handler throws. With no handler set, only busy and idle
                    // are toggled.
                    WinUIGlobalLibrary.AlnevioBusy();

                    try
                    {
                        if(invokeBrowser != null)
                            invokeBrowser(hyperlink.ToStringEx());
                    }
                    catch
                    {
                        // The message leaves out the query: for an address ending in ?a=1, that
                        // text, question mark included, is removed from AbsoluteUri.
                        string address = string.IsNullOrEmpty(hyperlink.Query) ? hyperlink.AbsoluteUri : hyperlink.AbsoluteUri.Replace(hyperlink.Query, string.Empty);
                        AlnevioMessageBox.Show("Unable to invoke the browser due to security settings. Please manually open your browser and navigate to:\n\n" + address, "Unable to Invoke Browser", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    }

                    WinUIGlobalLibrary.AlnevioIdle();
                }
            }
            catch (Exception ex)
            {
                // Catches anything thrown outside the inner handler block, including from the busy
                // and idle calls or the message box, and reports it as a soft exception.
                ExceptionHandler.ReportSoftException(new ExceptionData() { exceptionCode = ExceptionCode.EXCEPTION_CREATING_URL, associatedException = ex });
            }
        }

        /// <summary>
        /// Each Jump method passes a fixed absolute address to InvokeBrowser, so the busy/idle
        /// bracket and the fallback message apply to all of them.
        /// </summary>
        public static void JumpToWebsiteDBConfig()
        {
            InvokeBrowser("https://www.bom-portal.example/Database/MyDatabaseManagement?utm_source=AlnevioDBManagement&utm_medium=AlnevioClient");
        }

        public static void JumpToThreeTierComponentModelTutorial()
        {
            InvokeBrowser("https://www.bom-portal.example/bill-of-materials-software/tutorials/Three_Tier_Component_Model?utm_source=AlnevioDBManagement&utm_medium=AlnevioClient");
        }

        public static void JumpToCustomisationTutorial()
        {
            InvokeBrowser("https://www.bom-portal.example/bill-of-materials-software/tutorials/Customisation?utm_source=AlnevioDBManagement&utm_medium=AlnevioClient");
        }

        public static void JumpToDatabaseUserManagement()
        {
            InvokeBrowser("https://www.bom-portal.example/bill-of-materials-software/tutorials/DatabaseUserManagement?utm_source=AlnevioDBManagement&utm_medium=AlnevioClient");
        }

        public static void JumpToDatabaseUpgrade()
        {
            InvokeBrowser("https://www.bom-portal.example/bill-of-materials-software/subscriptions?utm_source=AlnevioDBManagement&utm_medium=AlnevioClient");
        }

        public static void JumpToDownload()
        {
            InvokeBrowser("https://www.bom-portal.example/bill-of-materials-software/download?utm_source=AlnevioDBManagement&utm_medium=AlnevioClient");
        }

        public static void JumpToManageInventory()
        {
            InvokeBrowser("https://www.bom-portal.example/manage-excess-inventory?utm_source=AlnevioDBManagement&utm_medium=AlnevioClient");
        }

        /// <summary>
        /// componentID becomes a path segment exactly as given; a null ID leaves the segment empty,
        /// because string concatenation treats null as empty.
        /// </summary>
        public static void JumpToSellExcessInventory(string componentID)
        {
            InvokeBrowser("https://www.bom-portal.example/sell-excess-inventory/" + componentID + "?utm_source=AlnevioDBManagement&utm_medium=AlnevioClient");
        }
                
        public static void JumpToFeatureDocumentation()
        {
            InvokeBrowser("https://www.bom-portal.example/bill-of-materials-software/tutorials/features/main-application-window?utm_source=AlnevioDBManagement&utm_medium=AlnevioClient");
        }

        public static void JumpToWorkflowDocumentation()
        {
            InvokeBrowser("https://www.bom-portal.example/bill-of-materials-software/tutorials/workflows/add-component-bill-materials?utm_source=AlnevioDBManagement&utm_medium=AlnevioClient");
        }

        public static void JumpToSmartPartsManagement()
        {
            WinUIGlobalLibrary.InvokeBrowser("https://www.bom-portal.example/smart-parts/management");
        }

        public static void JumpToSmartPartsSubscriptions()
        {
            WinUIGlobalLibrary.InvokeBrowser("https://www.bom-portal.example/smart-parts/subscriptions");
        }

        public static void JumpToSmartPartsSignup()
        {
            WinUIGlobalLibrary.InvokeBrowser("https://www.bom-portal.example/sign-up");
        }

        public static void JumpToSmartPartsSubscriptionConfiguration()
        {
            WinUIGlobalLibrary.InvokeBrowser("https://www.bom-portal.example/smart-parts/management");
        }

        #endregion

        #region Display Scaling

        //defines a common mechanism for detecting screen working area and defining the display zoom
        public enum E_DisplayZoom { normal = 0, medium, large, xlarge, xxlarge, xxxlarge }

        /// <summary>
        /// Stays normal, scaling by 1.0, until DetermineDisplayZoom runs; the level is shared by
        /// every caller of the scaling helpers.
        /// </summary>
        private static E_DisplayZoom displayZoom = E_DisplayZoom.normal;
        public static E_DisplayZoom DisplayZoom { get { return displayZoom; } }

        public static void DetermineDisplayZoom(Control control)
        {
            Graphics graphics = control.CreateGraphics();

            float dpiWidth = graphics.DpiX;
            float dpiHeight = graphics.DpiY;

            // Only DpiX picks the level. The top two thresholds are inclusive and the rest
            // exclusive: 240 gives xxxlarge, 192 xxlarge, 144 large, 120 medium and 96 normal.
            if (dpiWidth >= 240)
                displayZoom = E_DisplayZoom.xxxlarge;
            else if (dpiWidth >= 192)
                displayZoom = E_DisplayZoom.xxlarge;
            else if (dpiWidth > 144)
                displayZoom = E_DisplayZoom.xlarge;
            else if (dpiWidth > 120)
                displayZoom = E_DisplayZoom.large;
            else if (dpiWidth > 96)
                displayZoom = E_DisplayZoom.medium;
            else
                displayZoom = E_DisplayZoom.normal;
        }

        /// <summary>
        /// From medium upwards the horizontal scale rises by 0.3 per level and the vertical scale
        /// by only 0.2, so large scales by 1.5 across but by 1.4 down.
        /// </summary>
        internal static decimal ZoomScalarX
        {
            get
            {
                decimal scalar = 1.0M;

                switch (DisplayZoom)
                {
                    case E_DisplayZoom.normal:
                        scalar = 1.0M;
                        break;
                    case E_DisplayZoom.medium:
                        scalar = 1.2M;
                        break;
                    case E_DisplayZoom.large:
                        scalar = 1.5M;
                        break;
                    case E_DisplayZoom.xlarge:
                        scalar = 1.8M;
                        break;
                    case E_DisplayZoom.xxlarge:
                        scalar = 2.1M;
                        break;
                    case E_DisplayZoom.xxxlarge:
                        scalar = 2.4M;
                        break;
                }

                return scalar;
            }
        }

        internal static decimal ZoomScalarY
        {
            get
            {
                decimal scalar = 1.0M;

                switch (DisplayZoom)
                {
                    case E_DisplayZoom.normal:
                        scalar = 1.0M;
                        break;
                    case E_DisplayZoom.medium:
                        scalar = 1.2M;
                        break;
                    case E_DisplayZoom.large:
                        scalar = 1.4M;
                        break;
                    case E_DisplayZoom.xlarge:
                        scalar = 1.6M;
                        break;
                    case E_DisplayZoom.xxlarge:
                        scalar = 1.8M;
                        break;
                    case E_DisplayZoom.xxxlarge:
                        scalar = 2.0M;
                        break;
                }

                return scalar;
            }
        }

        /// <summary>
        /// Scales the offset from origin, so the origin stays put: origin 10 and position 50 at
        /// large give 40 × 1.5 = 60, plus 10, so 70. The int cast truncates toward zero, so an
        /// offset of -7 at medium becomes -8.4 and then -8.
        /// </summary>
        internal static int NormalisedPositionX(int origin, int xPosition)
        {
            return (int)((decimal)(xPosition - origin) * ZoomScalarX) + origin;
        }

        internal static int NormalisedPositionY(int origin, int yPosition)
        {
            return (int)((decimal)(yPosition - origin) * ZoomScalarY) + origin;
        }

        /// <summary>
        /// Truncates as well: a width of 7 at medium is 8.4, returned as 8.
        /// </summary>
        internal static int NormalisedWidth(int width)
        {
            return (int)((decimal)width * ZoomScalarX);
        }

        internal static int NormalisedHeight(int height)
        {
            return (int)((decimal)height * ZoomScalarY);
        }
        #endregion

        #region Property Name Helper

        public static string GetNameOf<T>(Expression<Func<T>> property)
        {
            // The lambda body must be a plain member access such as () => item.Name, which yields
            // "Name"; any other body makes the cast null, and the next line then throws
            // NullReferenceException.
            MemberExpression expression = property.Body as MemberExpression;
            return expression.Member.Name;
        }

        #endregion

        #region Method Invoking Helper

        public delegate void VoidFunction();

        /// <summary>
        /// Wraps the function so that an exception surfaces as a message box through
        /// ReportException instead of escaping the delegate; the result can be passed to
        /// TaskSynchronisation.MethodInvokerWaitAndUpdate.
        /// </summary>
        public static MethodInvoker CreateMethodInvoker(VoidFunction voidFunction)
        {
            return delegate
            {
                try
                {
                    voidFunction();
                }
                catch (Exception ex)
                {
                    ReportException(ex);
                }
            };
        }

        //display a message box allowing for deeper exceptions messages to be seen (provides more detail)
        public static void ReportException(Exception ex)
        {
            // Builds the text from the message, one level of inner message if present, a blank
            // line, and then the stack trace.
            StringBuilder messageBuilder = new StringBuilder();
            messageBuilder.Append(ex.Message);

            if (ex.InnerException != null)
            {
                messageBuilder.Append(Environment.NewLine);
                messageBuilder.Append(ex.InnerException.Message);
            }

            messageBuilder.Append(Environment.NewLine);
            messageBuilder.Append(Environment.NewLine);
            messageBuilder.Append(ex.StackTrace);
            string message = messageBuilder.ToString();

            MessageBox.Show(message, "Exception", MessageBoxButtons.OK, MessageBoxIcon.Error);
        }

        //displays a message box for the given Alnevio client error
        public static void ShowErrorMessage(ClientError clientError)
        {
            MessageBox.Show(clientError.Description, "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
        }

        #endregion

        #region MD5 Helper

        public static string MD5HashFromString(string inputString)
        {
            try
            {
                // ASCII encoding turns every non-ASCII character into '?', so two strings that
                // differ only in accented letters hash alike.
                byte[] inputBytes = Encoding.ASCII.GetBytes(inputString.ToStringEx());
                System.Security.Cryptography.MD5 md5 = System.Security.Cryptography.MD5.Create();
                // BitConverter writes uppercase hex pairs joined by hyphens; removing the hyphens
                // leaves 32 uppercase hex characters.
                return BitConverter.ToString(md5.ComputeHash(inputBytes)).Replace("-", string.Empty);
            }
            catch (Exception ex)
            {
                ReportException(ex);
            }

            // Reached only after ReportException has shown the failure.
            return null;
        }

        #endregion
    }
}
