/*
 * Holds the one shared cloud connector; Initialise must run first, because CloudConnector returns
 * null until then.
 */
using Alnevio.Platform.Core;
using Alnevio.Platform.Resources;

namespace Alnevio.Platform.Cloud
{
    public class CloudGlobal
    {
        static BaseCloudConnector cloudConnector;

        public static void Initialise()
        {              
            cloudConnector = new BaseCloudConnector(false);
        }

        public static BaseCloudConnector CloudConnector 
        {
            get { return cloudConnector; }
        }
    }
}
