using System.Collections.Generic;
using System.IO;
using System.Linq;
using Alnevio.Platform.Cloud;
using Alnevio.Platform.Core;
using Xunit;

namespace Alnevio.Tests
{
    /// <summary>
    /// The start: the host's part (workspace from a copy of the sample design, options pointing at an API server
    /// stand-in on 127.0.0.1, the plug-in factory called with the client), then what the plug-in registered.
    /// </summary>
    [Collection("Cloud")]
    public class StartTests
    {
        [Fact]
        public void PluginStartsRegisteredAndConnectedWithoutSoftException()
        {
            // Soft exceptions before the plug-in hooks its reporter come here, those after go to the API server.
            List<ClientError> reported = new List<ClientError>();
            ExceptionHandler.ConfigureReporting(reported.Add);
            TestHost.WithPlugin((client, module) =>
            {
                Assert.Equal("Alnevio Search", client.ServerViews.Single().Caption);
                Assert.Equal(new[] { "NewAlnevioBOM", "ImportChanges", "UpdateSchematics", "UpdateHostedVault", "ShowAll", "Top5", "Top10", "Top20", "NoSolution", "ShowDetailedInfo" }, module.CommandLauncher.CommandNames);
                Assert.Equal(new[] { "General" }, module.OptionsPageCreators.Keys);
                Assert.True(CloudGlobal.CloudConnector.IsCloudConnected());
                Assert.Empty(reported.Select(x => x.Description));
                string log = Path.Combine(Path.GetDirectoryName(client.Workspace.FileName), "client-errors.log");
                Assert.False(File.Exists(log), File.Exists(log) ? File.ReadAllText(log) : null);
            });
        }
    }
}
