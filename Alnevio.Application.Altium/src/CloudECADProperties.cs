/*
 * Fills symbol and footprint picture boxes with preview images for a selected cloud manufacturer
 * component, choosing where its ECAD data comes from. PopulateControl remembers the last component
 * it showed, so a repeat call with the same object leaves the images alone, and ClearControl
 * forgets it so the next call redraws. Vault results arrive as a zip file. That zip is extracted
 * into its own folder and scanned for rendered PNGs under Images\ItemRevisions\<revision GUID>.
 * Cloud API results instead carry image URLs that each picture box downloads.
 */
using System;
using System.IO;
using System.Collections.Generic;
using System.Linq;

using Alnevio.Platform.Core;
using Alnevio.Platform.WinUI;
using Alnevio.Platform.Cloud;
using Alnevio.Platform.Analyser;
using Alnevio.Platform.Resources;

namespace Alnevio.Application.Altium
{
	public class CloudECADProperties : AlnevioUserControl
	{
		/// <summary>
		/// Compared by reference in PopulateControl to decide whether the boxes must be cleared and
		/// reloaded.
		/// </summary>
		CloudManufacturerComponentObject lastCloudManufacturerComponentObject = null;
		readonly CloudAPILibrary cloudAPILibrary = new CloudAPILibrary(false);
		readonly VaultContent vaultContent = new VaultContent();
		/// <summary>
		/// When true, a component linked to a private vault item takes its ECAD data from that
		/// vault before the content vault is checked.
		/// </summary>
		bool ecadDataFromPrivateVault = false;
		/// <summary>
		/// When true, components linked to a content vault item get their images from the cloud API
		/// by component ID rather than from the content vault.
		/// </summary>
		bool ecadDataFromAlnevioNotVault = true;

		/// <summary>
		/// Resetting the cached component makes the next PopulateControl call clear and reload
		/// images, even for the same object.
		/// </summary>
		public void ClearControl()
		{
			lastCloudManufacturerComponentObject = null;
		}
		
		/// <summary>
		/// Returns true when the component is unchanged or a source branch was taken. Returns false
		/// only when the component changed but has no usable vault association, leaving the boxes
		/// cleared.
		/// </summary>
		internal bool PopulateControl(CloudManufacturerComponentObject cloudManufacturerComponentObject, 
			                          List<AlnevioPictureBox> symbolPictureBoxes, List<AlnevioPictureBox> footprintPictureBoxes)
		{
			bool _return = false;

			if (cloudManufacturerComponentObject != lastCloudManufacturerComponentObject)
			{
				/// We have definitely changed
				lastCloudManufacturerComponentObject = cloudManufacturerComponentObject;
				
				symbolPictureBoxes.ForEach(x => x.ClearImages());
				footprintPictureBoxes.ForEach(x => x.ClearImages());

				// A null GUID, or the private vault flag being off, sends control to the content
				// vault check below.
				string _associatedComponentGUID = cloudManufacturerComponentObject.GetFirstAssociatedAltiumPrivateVaultComponent();

				// ECAD Data in Private or Engineering vault
				if (_associatedComponentGUID != null && ecadDataFromPrivateVault)
				{
					// Copy all to local versions and zip to known location
					VaultContentObject _returnVaultContentObject = vaultContent.GetComponentECADData(_associatedComponentGUID, VaultGlobal.PrivateVaultConnector.ActiveVaultClient);

					if (_returnVaultContentObject != null)
					{
						if (_returnVaultContentObject.SymbolItemFileLocation != null)
						{
							ExtractAndRender(_returnVaultContentObject.SymbolItemRevisionGUID, _returnVaultContentObject.SymbolItemFileLocation, symbolPictureBoxes);
						}

						if (_returnVaultContentObject.FootprintItemFileLocation != null)
						{
							ExtractAndRender(_returnVaultContentObject.FootprintItemRevisionGUID, _returnVaultContentObject.FootprintItemFileLocation, footprintPictureBoxes, "2D");
						}
					}

					// Set as soon as this branch runs, even if no zip or image was found.
					_return = true;
				}
				else
				{
					// ECAD Data in Content vault?
					_associatedComponentGUID = cloudManufacturerComponentObject.GetFirstAssociatedAltiumContentVaultComponent(true);

					if (_associatedComponentGUID != null)
					{
						symbolPictureBoxes.ForEach(x => x.ClearImages());
						footprintPictureBoxes.ForEach(x => x.ClearImages());

						// ECad Data from Alnevio
						if (ecadDataFromAlnevioNotVault)
						{
							// ComponentID must hold a value here, since reading Value on an empty
							// nullable throws.
							List<AlnevioECADData> _symbolECADData = cloudAPILibrary.GetSchematicSymbolsForManufacturerComponentById(cloudManufacturerComponentObject.ComponentID.Value);
							
							if (_symbolECADData != null)
							{
								ExtractAndRender(_symbolECADData, symbolPictureBoxes);
							}

							List<AlnevioECADData> _footprintECADData = cloudAPILibrary.GetPCBFootprintsForManufacturerComponentById(cloudManufacturerComponentObject.ComponentID.Value);
							
							if (_footprintECADData != null)
							{
								ExtractAndRender(_footprintECADData, footprintPictureBoxes);
							}
						}
						else
						{
							// Copy all to local versions and zip to known location
							VaultContentObject _returnVaultContentObject = vaultContent.GetComponentECADData(_associatedComponentGUID, VaultGlobal.ContentVaultConnector.ActiveVaultClient);

							if (_returnVaultContentObject != null)
							{
								if (_returnVaultContentObject.SymbolItemFileLocation != null)
								{
									ExtractAndRender(_returnVaultContentObject.SymbolItemRevisionGUID, _returnVaultContentObject.SymbolItemFileLocation, symbolPictureBoxes);
								}

								if (_returnVaultContentObject.FootprintItemFileLocation != null)
								{
									ExtractAndRender(_returnVaultContentObject.FootprintItemRevisionGUID, _returnVaultContentObject.FootprintItemFileLocation, footprintPictureBoxes, "2D");
								}
							}							
						}	

						_return = true;
					}
				}
			}
			else
			{
				_return = true;
			}

			return _return;
		}

		private void ExtractAndRender(string itemGUID, string zipSourceFile, List<AlnevioPictureBox> pictureBoxes, string filePrefix = null)
		{
			Ionic.Zip.ZipFile _componentZipFile = Ionic.Zip.ZipFile.Read(zipSourceFile);

			string _imageLocation = string.Empty;

			string _extractFolder = Path.GetDirectoryName(zipSourceFile);
			// Normalised to end in exactly one separator, so the prefix test below cannot match a
			// sibling folder whose name merely starts the same way. An empty directory falls back
			// to the current folder.
			string _extractRoot = Path.GetFullPath(string.IsNullOrEmpty(_extractFolder) ? "." : _extractFolder)
				.TrimEnd(Path.DirectorySeparatorChar, Path.AltDirectorySeparatorChar) + Path.DirectorySeparatorChar;

			using (_componentZipFile)
			foreach (Ionic.Zip.ZipEntry _zipEntry in _componentZipFile)
			{
				string _entryPath = Path.GetFullPath(Path.Combine(_extractRoot, _zipEntry.FileName));

				// Entries whose resolved path leaves the zip's folder, for example through '..'
				// segments, are not extracted. The rest overwrite existing files without asking.
				if (_entryPath.StartsWith(_extractRoot, StringComparison.OrdinalIgnoreCase))
				{
					_zipEntry.Extract(_extractFolder, Ionic.Zip.ExtractExistingFileAction.OverwriteSilently);
				}
			}

			if (filePrefix != null)
			{
				// Only one named image is looked up. For example, prefix "2D" gives
				// Images\ItemRevisions\<GUID>\2D-L.png beside the zip.
				_imageLocation = Path.Combine(Path.GetDirectoryName(zipSourceFile), @"Images\ItemRevisions", itemGUID, filePrefix + "-L.png");

				if (File.Exists(_imageLocation))
				{
					pictureBoxes.ForEach(x => x.AddImageLocation(_imageLocation));
				}
			}
			else
			{
				bool _exiting = false;
				int _iterationNumber = 1;

				// Numbered images are added in order until the first missing number. If 1-L.png
				// and 2-L.png exist but 3-L.png does not, two images are added, and any later
				// files after the gap are ignored.
				while (!_exiting)
				{
					_imageLocation = Path.Combine(Path.GetDirectoryName(zipSourceFile), @"Images\ItemRevisions", itemGUID, _iterationNumber++.ToString() + "-L.png");

					if (File.Exists(_imageLocation))
					{
						pictureBoxes.ForEach(x => x.AddImageLocation(_imageLocation));
					}
					else
					{
						_exiting = true;
					}
				}
			}
		}

		/// <summary>
		/// No extraction happens here. Each image entry whose key contains "f.png" is handed to
		/// every picture box as a location to download.
		/// </summary>
		private void ExtractAndRender(List<AlnevioECADData> sourceECADData, List<AlnevioPictureBox> pictureBoxes, string filePrefix = null)
		{
			foreach (AlnevioECADData _ecadData in sourceECADData)
			{
				foreach (KeyValuePair<string, string> ecadImageData in _ecadData.ImageData)
				{
					if (ecadImageData.Key.Contains("f.png"))
					{
						pictureBoxes.ForEach(x => x.DownloadAddImageLocation(ecadImageData.Value));
					}
				}
			}
		}
	}
}
