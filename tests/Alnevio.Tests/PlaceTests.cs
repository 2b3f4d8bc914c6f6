using System.IO;
using System.Linq;
using System.Xml.Linq;
using Alnevio.Application.Altium;
using Alnevio.Platform.Cloud;
using Altium.StandIn;
using Xunit;

namespace Alnevio.Tests
{
    /// <summary>
    /// Place and Acquire &amp; Place from the search panel's result, through VaultAcquisition: the content vault part copied
    /// into the network vault (the private vault) and placed on the focused schematic.
    /// </summary>
    [Collection("Cloud")]
    public class PlaceTests
    {
        [Fact]
        public void AcquireAndPlaceCopiesTheContentVaultPartToTheNetworkVaultAndPlacesItOnTheFocusedSheet()
        {
            TestHost.WithPlugin((client, module) =>
            {
                try
                {
                    EDP.IProject project = client.Workspace.DM_FocusedProject();
                    string sheet = Enumerable.Range(0, project.DM_LogicalDocumentCount()).Select(x => project.DM_LogicalDocuments(x)).First(x => x.DM_DocumentKind() == "SCH").DM_FullPath();
                    client.ShowDocument(client.OpenDocument("SCH", sheet));
                    CloudSearchNavigator navigator = ((AlnevioPersistentPanelForm)client.ServerViews.Single().Form).cloudSearchNavigator;
                    navigator.SearchManufacturerComponentInCloudByDescription("GRM188R71H104KA93D");
                    CloudManufacturerComponentObject part = navigator.searchResultsTreeList.GetSelectedObject<CloudManufacturerComponentObject>();
                    VaultAcquisition acquisition = new VaultAcquisition();

                    // Without a portal sign-in the content vault is unavailable, and the user is told so.
                    acquisition.PlaceContentVaultComponent(part);
                    Assert.Contains(HostSettings.Messages, x => x.Contains("Cannot access the Altium Content Vault to place the component."));

                    client.Portal.Login("designer", "designer");
                    AlnevioPreferences.UseNetworkVault = true;
                    AlnevioPreferences.NetworkVaultAddress = "http://127.0.0.1:9780";
                    AlnevioPreferences.NetworkVaultUserName = AlnevioPreferences.NetworkVaultUserPassword = "designer";
                    acquisition.AcquireAndPlaceVaultComponent(part);

                    // The acquired component, with a generated part number and the catalogue id, released in the network vault.
                    XElement acquired = XDocument.Load(Path.Combine(HostSettings.VaultFolder, "127.0.0.1_9780.xml")).Descendants("Item").Single(x => ((string)x.Attribute("HRID")).StartsWith("CMP-"));
                    Assert.Contains(acquired.Descendants("Parameter"), x => (string)x.Attribute("HRID") == "AlnevioID" && (string)x.Attribute("Value") == "1009");
                    Assert.Equal((string)acquired.Attribute("Guid"), part.GetFirstAssociatedAltiumPrivateVaultComponent());

                    // The id mapping went to the API server: a new search finds the part in the private vault.
                    navigator.SearchManufacturerComponentInCloudByDescription("GRM188R71H104KA93D");
                    Assert.Equal((string)acquired.Attribute("Guid"), navigator.searchResultsTreeList.GetSelectedObject<CloudManufacturerComponentObject>().GetFirstAssociatedAltiumPrivateVaultComponent());

                    // Placed on the focused sheet, in the saved design file, linked to the network vault's item.
                    XElement placed = XDocument.Load(client.Workspace.FileName).Descendants("Component").Single(x => (string)x.Attribute("ItemGUID") == (string)acquired.Attribute("Guid"));
                    Assert.Equal(Path.GetFileName(sheet), (string)placed.Ancestors("Document").Single().Attribute("Path"));
                    Assert.Equal((string)acquired.Attribute("HRID"), (string)placed.Attribute("LibReference"));
                }
                finally
                {
                    AlnevioPreferences.UseNetworkVault = false;
                }
            });
        }
    }
}
