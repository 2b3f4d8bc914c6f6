/*
 * Holds process-wide static state and helpers: a deployment target that can be set only once,
 * tuning values, factories for the standard Tahoma fonts, a lazily resolved and cached user data
 * folder, a helper that replaces a file while keeping a .bak copy to restore, and MD5 hashing of
 * strings. The folder is resolved on first read and the deployment target on its first non-UNKNOWN
 * setting, and both then keep that value for the life of the process.
 */
using System;
using System.IO;
using System.Text;
using System.Drawing;
using System.Reflection;
using System.Security.Cryptography;

namespace Alnevio.Platform.Core
{
    public class CoreGlobalLibrary
    {
        #region Deploy State

        public enum E_DeploymentTarget { UNKNOWN, WINDOWS_UI, WEB_UI, altium_pcb }
        private static E_DeploymentTarget deploymentTarget = E_DeploymentTarget.UNKNOWN;
        public static E_DeploymentTarget DeploymentTarget
        {
            get { return deploymentTarget; }
        }
        public static void ConfigureDeploymentTarget(E_DeploymentTarget initDeploymentTarget)
        {
            // The first call with a value other than UNKNOWN fixes the target and later calls are
            // ignored; a call with UNKNOWN leaves it open for a later one.
            if (deploymentTarget == E_DeploymentTarget.UNKNOWN)
            {
                deploymentTarget = initDeploymentTarget;
            }
        }

        #endregion

        #region Configuration

        public static long longNetworkLatency = 75;
        public static int logPadCharCount = 40;

        #endregion Configuration

        #region Fonts

        internal static Font StandardFont
        {
            get
            {
                // Each read creates a new Font that the caller owns and should dispose; repeated
                // reads of these properties never share an instance.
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
                return new Font(new FontFamily("Tahoma"), 8.25f, FontStyle.Bold | FontStyle.Underline);
            }
        }

        #endregion

        #region Custom Panels

        public static string attributesPanelName = "Attributes";

        #endregion

        #region User Data Folder

        //Returns the user data folder path (the directory is created if it doesn't exist)
        private static string localUserDataFolderCache = null;
        /// <summary>
        /// Must be assigned before LocalUserDataFolder is first read, because the result is cached
        /// and the delegate is not called again.
        /// </summary>
        public static Func<string> getLocalUserDataFolder = null;
        public static string LocalUserDataFolder
        {
            get
            {
                try
                {
                    //Get the local path and strip the file:\ prefix that a code base path carries
                    if (localUserDataFolderCache == null)
                    {
                        // Setting the cache to empty before the lookup means a delegate that
                        // throws leaves "" cached, and no retry happens; a delegate that returns
                        // null instead fails at StartsWith, leaves null, and is retried on the
                        // next read.
                        localUserDataFolderCache = string.Empty;
                        if (getLocalUserDataFolder != null)
                        {
                            localUserDataFolderCache = getLocalUserDataFolder();
                        }
                        else
                        {
                            localUserDataFolderCache = Path.GetDirectoryName(Assembly.GetExecutingAssembly().GetName().CodeBase);
                        }
                        if (localUserDataFolderCache.StartsWith("file:\\"))
                        {
                            localUserDataFolderCache = localUserDataFolderCache.Substring("file:\\".Length);
                        }
                        if (!Directory.Exists(localUserDataFolderCache))
                        {
                            Directory.CreateDirectory(localUserDataFolderCache);
                        }
                    }
                }
                catch (Exception ex)
                {
                    ExceptionHandler.ReportSoftException(new ExceptionData { exceptionCode = ExceptionCode.EXCEPTION_GETTING_LOCAL_USER_DATA_FOLDER, associatedException = ex });
                }
                return localUserDataFolderCache;
            }
        }

        /// <summary>
        /// Writes a file anew through write, which returns whether it wrote. The previous file is moved aside
        /// first (a CreateNew write fails when the file exists) and put back when the write fails.
        /// </summary>
        /// <returns>outcome: true once the file is written, false when writing failed (the previous file is kept)</returns>
        public static Boolean ReplaceFile(string fileName, Func<Boolean> write)
        {
            // An old .bak is deleted first because File.Move fails when the destination exists. On
            // failure, any file write produced is deleted before the backup moves back; if no file
            // existed beforehand, nothing is restored and whatever write produced stays. An
            // exception from write is not caught here, leaving the earlier file under the .bak
            // name.
            string backupFileName = fileName + ".bak";
            if (File.Exists(backupFileName)) File.Delete(backupFileName);
            if (File.Exists(fileName)) File.Move(fileName, backupFileName);
            if (write() is false)
            {
                if (File.Exists(backupFileName))
                {
                    if (File.Exists(fileName)) File.Delete(fileName);
                    File.Move(backupFileName, fileName);
                }
                return false;
            }
            if (File.Exists(backupFileName)) File.Delete(backupFileName);
            return true;
        }

        #endregion

        #region Security

        //Gives an MD5 hash of a string value
        public static string MD5HashFromString(string inputString)
        {
            try
            {
                // A null input hashes as the empty string, and ASCII encoding turns each non-ASCII
                // character into '?' before hashing. The result is 32 uppercase hex digits once
                // BitConverter's dashes are removed; null is returned if hashing throws.
                byte[] data = Encoding.ASCII.GetBytes(inputString.ToStringEx());
                return BitConverter.ToString(MD5.Create().ComputeHash(data)).Replace("-", "");
            }
            catch (Exception ex)
            {
                ReportException(ex);
            }
            return null;
        }

        #endregion

        #region DEBUG_INTERNAL

        public static void ReportException(Exception ex)
        {
            StringBuilder inMessage = new StringBuilder();
            inMessage.Append(ex.Message);
            if (ex.InnerException != null)
            {
                inMessage.Append(Environment.NewLine);
                inMessage.Append(ex.InnerException.Message);
            }
            inMessage.Append(Environment.NewLine);
            inMessage.Append(Environment.NewLine);
            inMessage.Append(ex.StackTrace);
        }

        #endregion
    }
}
