/*
 * Maps a file name to a display image by its extension, using a fixed table of lowercase
 * extensions (each with its leading dot) to embedded resource images, with a generic image for
 * anything not in the table. GetImageForFileExtension works straight from the static table, which
 * is built when the class is first used, so it needs no setup call first. Initialise separately
 * loads a table from RegisteredFileType into static state. Both members are static, so all callers
 * share the same tables.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using Alnevio.Platform.Resources.Properties;
using System.Collections;

namespace Alnevio.Platform.Resources
{
    using Resources = Alnevio.Platform.Resources.Properties.Resources;

    /// <summary>
    /// Contains the functions for getting an 
    /// icon depending on the files extension name
    /// </summary>
    internal class FileExtensionImageFinder
    {
        /// <summary>
        /// Holds whatever RegisteredFileType.GetFileTypeAndIcon returns; it stays null until
        /// Initialise runs.
        /// </summary>
        private static Hashtable iconsInfo;

        /// <summary>
        /// Keys must be lowercase and start with a dot, because the lookup lowercases the result of
        /// Path.GetExtension, which keeps the dot. Some extensions share one image: ".docx" maps to
        /// the Doc image and ".xlsx" to the Xls image. Each resource property is read once, when
        /// this field is initialised, and the stored instance is what lookups hand back.
        /// </summary>
        private static Dictionary<string, Image> fileExtentionImageDictionary = new Dictionary <string, Image>() { 
        { ".3gp", Resources.File_Extension_3gp },
        { ".7z", Resources.File_Extension_7z },
        { ".ace" ,Resources.File_Extension_Ace},
        { ".ai" ,Resources.File_Extension_Ai},
        { ".aif" ,Resources.File_Extension_Aif},
        { ".aiff" ,Resources.File_Extension_Aiff},
        { ".amr" ,Resources.File_Extension_Amr},
        { ".asf" ,Resources.File_Extension_Asf},
        { ".asx" ,Resources.File_Extension_Asx},
        { ".bat" ,Resources.File_Extension_Bat},
        { ".bin" ,Resources.File_Extension_Bin},
        { ".bmp" ,Resources.File_Extension_Bmp},
        { ".bup" ,Resources.File_Extension_Bup},
        { ".cab" ,Resources.File_Extension_Cab},
        { ".cbr" ,Resources.File_Extension_Cbr},
        { ".cda" ,Resources.File_Extension_Cda},
        { ".cdl" ,Resources.File_Extension_Cdl},
        { ".cdr" ,Resources.File_Extension_Cdr},
        { ".chm" ,Resources.File_Extension_Chm},
        { ".dat" ,Resources.File_Extension_Dat},
        { ".divx" ,Resources.File_Extension_Divx},
        { ".dll" ,Resources.File_Extension_Dll},
        { ".dmg" ,Resources.File_Extension_Dmg},
        { ".doc" ,Resources.File_Extension_Doc},
        { ".docx" ,Resources.File_Extension_Doc},
        { ".dss" ,Resources.File_Extension_Dss},
        { ".dvf" ,Resources.File_Extension_Dvf},
        { ".dwg" ,Resources.File_Extension_Dwg},
        { ".eml" ,Resources.File_Extension_Eml},
        { ".eps" ,Resources.File_Extension_Eps},
        { ".exe" ,Resources.File_Extension_Exe},
        { ".flv" ,Resources.File_Extension_Flv},
        { ".gif" ,Resources.File_Extension_Gif},
        { ".gz" ,Resources.File_Extension_Gz},
        { ".hqx" ,Resources.File_Extension_Hqx},
        { ".htm" ,Resources.File_Extension_Htm},
        { ".html" ,Resources.File_Extension_Html},
        { ".ifo" ,Resources.File_Extension_Ifo},
        { ".indd" ,Resources.File_Extension_Indd},
        { ".iso" ,Resources.File_Extension_Iso},
        { ".jar" ,Resources.File_Extension_Jar},
        { ".jpeg" ,Resources.File_Extension_Jpeg},
        { ".jpg" ,Resources.File_Extension_Jpg},
        { ".lnk" ,Resources.File_Extension_Lnk},
        { ".log" ,Resources.File_Extension_Log},
        { ".m4a" ,Resources.File_Extension_M4a},
        { ".m4b" ,Resources.File_Extension_M4b},
        { ".m4p" ,Resources.File_Extension_M4p},
        { ".m4v" ,Resources.File_Extension_M4v},
        { ".mcd" ,Resources.File_Extension_Mcd},
        { ".mdb" ,Resources.File_Extension_Mdb},
        { ".mid" ,Resources.File_Extension_Mid},
        { ".mov" ,Resources.File_Extension_Mov},
        { ".mp2" ,Resources.File_Extension_Mp2},
        { ".mp4" ,Resources.File_Extension_Mp4},
        { ".mpeg" ,Resources.File_Extension_Mpeg},
        { ".mpg" ,Resources.File_Extension_Mpg},
        { ".msi" ,Resources.File_Extension_Msi},
        { ".mswmm" ,Resources.File_Extension_Mswmm},
        { ".ogg" ,Resources.File_Extension_Ogg},
        { ".pdf" ,Resources.File_Extension_Pdf},
        { ".png" ,Resources.File_Extension_Png},
        { ".pps" ,Resources.File_Extension_Pps},
        { ".ps" ,Resources.File_Extension_Ps},
        { ".psd" ,Resources.File_Extension_Psd},
        { ".pst" ,Resources.File_Extension_Pst},
        { ".ptb" ,Resources.File_Extension_Ptb},
        { ".pub" ,Resources.File_Extension_Pub},
        { ".qbb" ,Resources.File_Extension_Qbb},
        { ".qbw" ,Resources.File_Extension_Qbw},
        { ".qxd" ,Resources.File_Extension_Qxd},
        { ".ram" ,Resources.File_Extension_Ram},
        { ".rar" ,Resources.File_Extension_Rar},
        { ".rm" ,Resources.File_Extension_Rm},
        { ".rmvb" ,Resources.File_Extension_Rmvb},
        { ".rtf" ,Resources.File_Extension_Rtf},
        { ".sea" ,Resources.File_Extension_Sea},
        { ".ses" ,Resources.File_Extension_Ses},
        { ".sit" ,Resources.File_Extension_Sit},
        { ".sitx" ,Resources.File_Extension_Sitx},
        { ".ss" ,Resources.File_Extension_Ss},
        { ".swf" ,Resources.File_Extension_Swf},
        { ".tgz" ,Resources.File_Extension_Tgz},
        { ".thm" ,Resources.File_Extension_Thm},
        { ".tif" ,Resources.File_Extension_Tif},
        { ".tmp" ,Resources.File_Extension_Tmp},
        { ".torrent" ,Resources.File_Extension_Torrent},
        { ".ttf" ,Resources.File_Extension_Ttf},
        { ".txt" ,Resources.File_Extension_Txt},
        { ".vcd" ,Resources.File_Extension_Vcd},
        { ".vob" ,Resources.File_Extension_Vob},
        { ".wav" ,Resources.File_Extension_Wav},
        { ".wma" ,Resources.File_Extension_Wma},
        { ".wmv" ,Resources.File_Extension_Wmv},
        { ".wps" ,Resources.File_Extension_Wps},
        { ".xls" ,Resources.File_Extension_Xls},
        { ".xlsx" ,Resources.File_Extension_Xls},
        { ".xpi" ,Resources.File_Extension_Xpi},
        { ".zip" ,Resources.File_Extension_Zip},
        };

        /// <summary>
        /// Replaces the shared iconsInfo table on every call, so calling it again reloads the table
        /// from RegisteredFileType.
        /// </summary>
        public static void Initialise()
        {
            iconsInfo = RegisteredFileType.GetFileTypeAndIcon();
        }

        /// <summary>
        /// Gets the icon to show for a given file extension
        /// </summary>
        /// <param name="fileName">The file name</param>
        /// <returns>The Icon to show for file.</returns>
        internal static Image GetImageForFileExtension(string fileName, bool isLarge)
        {
            Image imageFound = null;

            // The dictionary uses the default case-sensitive string comparer, so the extension is
            // lowercased to match the keys: "Report.DOCX" gives ".DOCX", then ".docx", which finds
            // the Doc image. A name with no extension, such as "Makefile", gives an empty string,
            // which matches no key. A null fileName makes GetExtension return null, and the
            // ToLower call then throws NullReferenceException, so callers must pass a non-null
            // name.
            string fileExtension = Path.GetExtension(fileName).ToLower();

            if (imageFound == null)
            {
                // Only exact matches count. "archive.tar.gz" yields ".gz" and gets the Gz image,
                // while an extension with trailing spaces or any key not in the table falls
                // through to the else branch.
                if (fileExtentionImageDictionary.ContainsKey(fileExtension))
                {
                    imageFound = fileExtentionImageDictionary[fileExtension];
                }
                else
                {
                    // Used for every extension missing from the table, including the empty
                    // extension of a name without a dot.
                    imageFound = Resources.File_Extension_Unknown;
                }
            }

            // The image returned for a known extension is the same instance stored in the
            // dictionary, so every caller asking for that extension gets it. Disposing or changing
            // it would affect every later lookup.
            return imageFound;
        }
    }
}
