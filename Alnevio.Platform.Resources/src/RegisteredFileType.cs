using System.Collections;
using Microsoft.Win32;

namespace Alnevio.Platform.Resources
{
    /// <summary>
    /// Reads the file types registered on the machine (HKEY_CLASSES_ROOT).
    /// </summary>
    internal static class RegisteredFileType
    {
        /// <summary>
        /// Returns file extension (".ext", lowercase) -> its icon entry "iconfile,index", taken from the
        /// DefaultIcon key of the extension's file type (or of the extension key itself). Extensions without
        /// an icon entry are left out; an unreadable registry gives an empty table.
        /// </summary>
        public static Hashtable GetFileTypeAndIcon()
        {
            Hashtable iconsInfo = new Hashtable();
            try
            {
                RegistryKey classesRoot = Registry.ClassesRoot;
                foreach (string keyName in classesRoot.GetSubKeyNames())
                {
                    if (!keyName.StartsWith("."))
                    {
                        continue;
                    }

                    using (RegistryKey extensionKey = classesRoot.OpenSubKey(keyName))
                    {
                        string fileType = extensionKey?.GetValue(string.Empty) as string;
                        string iconEntry = null;
                        if (!string.IsNullOrEmpty(fileType))
                        {
                            using (RegistryKey iconKey = classesRoot.OpenSubKey(fileType + "\\DefaultIcon"))
                            {
                                iconEntry = iconKey?.GetValue(string.Empty) as string;
                            }
                        }
                        if (iconEntry == null)
                        {
                            using (RegistryKey iconKey = extensionKey?.OpenSubKey("DefaultIcon"))
                            {
                                iconEntry = iconKey?.GetValue(string.Empty) as string;
                            }
                        }
                        if (!string.IsNullOrEmpty(iconEntry))
                        {
                            iconsInfo[keyName.ToLower()] = iconEntry;
                        }
                    }
                }
            }
            catch
            {
                // no registry (or no access to it): no registered file types
            }
            return iconsInfo;
        }
    }
}
