/*
 * Connects the shared Core and WinUI libraries to the Altium client. Initialise stores three
 * private methods in delegate fields of CoreGlobalLibrary and WinUIGlobalLibrary, and
 * InvokeBrowser opens a URL through the client's navigate command. Each client-backed method looks
 * up the client API from GlobalVars.Client, and when that is null it does nothing or returns an
 * empty string.
 */
using System.Linq;
using System.Text;
using System.IO;

using DXP; // for GlobalVars.Client

using Alnevio.Platform.Core;
using Alnevio.Platform.WinUI;

namespace Alnevio.Application.Altium
{
    public class AltiumGlobalLibrary
    {
        #region Delegates of POI - Run Time & Change Time
        /// <summary>
        /// Call this before the shared libraries need the user data folder or the busy cursor,
        /// because those calls go through the delegates set here.
        /// </summary>
        public static void Initialise()
        {
            CoreGlobalLibrary.getLocalUserDataFolder = GetLocalUserDataFolder;
            WinUIGlobalLibrary.getAlnevioBusy = GetAlnevioBusy;
            WinUIGlobalLibrary.getAlnevioIdle = GetAlnevioIdle;
        }       
        #endregion Delegates of POI - Run Time & Design Time

        #region Delegates - Altium Functionality
        internal static void InvokeBrowser(string url)
        {
            StringBuilder sb = new StringBuilder();
            
            // The parameter text is built as plain concatenation, so a url u becomes
            // Mode=Go|Address=u with no escaping of u.
            sb.Append("Mode=Go|Address=");
            sb.Append(url);
            DXP.Utils.RunCommand("Client:Navigate", sb.ToString());
        }

        private static string GetLocalUserDataFolder()
        {
            string localUserDataFolder = string.Empty;
            IClientAPI_Interface clientInterface = IClientHelper.GetClientAPI(GlobalVars.Client);
            if (clientInterface != null)
            {
                localUserDataFolder = clientInterface.SpecialFolder_AltiumLocalApplicationData();
                // The result is the Altium local application data folder plus an Alnevio
                // subfolder, or an empty string when no client API is available.
                localUserDataFolder = Path.Combine( localUserDataFolder, "Alnevio");
            }
            return localUserDataFolder;
        }

        private static void GetAlnevioBusy()
        {
            IClientAPI_Interface clientInterface = IClientHelper.GetClientAPI(GlobalVars.Client);
            if (clientInterface != null)
            {
                // This pairs with EndCursor in GetAlnevioIdle, so each busy call needs a matching
                // idle call to restore the cursor.
                clientInterface.BeginCursor(Cursors.crHourGlass);
            }
        }

        private static void GetAlnevioIdle()
        {
            IClientAPI_Interface clientInterface = IClientHelper.GetClientAPI(GlobalVars.Client);
            if (clientInterface != null)
            {
                clientInterface.EndCursor();
            }
        }
        #endregion Delegates - Altium Functionality
    }
}
