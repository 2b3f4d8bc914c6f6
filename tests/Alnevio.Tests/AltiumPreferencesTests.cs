/*
 * Checks the preference round trip against a fresh options file: defaults on the first Load, then
 * values set, saved, overwritten in memory and loaded again. The user GUID made on first read must
 * survive the round trip, and the error reporter must receive nothing along the way.
 */
using System;
using System.Collections.Generic;
using System.IO;
using Alnevio.Application.Altium;
using Alnevio.Platform.Core;
using Altium.StandIn;
using Xunit;

namespace Alnevio.Tests
{
    /// <summary>
    /// The plug-in's preferences through the host's options reader and writer (the "Alnevio" section of the
    /// stand-in's ini file): what a first start reads, and what Save (notification 1023) leaves for the next start.
    /// </summary>
    [Collection("Cloud")]
    public class AltiumPreferencesTests
    {
        [Fact]
        public void FirstStartTakesDefaultsAndSavedPreferencesAreReadBackWithTheSameUserGuid()
        {
            // A new file name per run means no earlier preferences exist, so the first Load can
            // only produce defaults.
            HostSettings.OptionsFile = Path.Combine(Path.GetTempPath(), "alnevio-prefs-" + Guid.NewGuid().ToString("N") + ".ini");
            List<ClientError> reported = new List<ClientError>();
            // Every error the handler reports lands in this list. The test ends by requiring it
            // empty, so a failure swallowed inside Load or Save still fails the test.
            ExceptionHandler.ConfigureReporting(reported.Add);
            try
            {
                AlnevioPreferences.Load();
                Assert.Equal(string.Empty, AlnevioPreferences.APIAddress);
                Assert.Equal(string.Empty, AlnevioPreferences.BOMAnalyserAddress);
                Assert.Equal("{autoinc:s5000:n8}", AlnevioPreferences.VaultComponentHRIDFormula);
                Assert.Equal("USD", AlnevioPreferences.PreferredCurrency);
                Assert.Equal(1, AlnevioPreferences.DefaultBatchSize);
                Assert.True(AlnevioPreferences.UseLargeRows);

                // No GUID stored yet: one is made on first use, and Save must keep it (the passwords' key).
                string userGuid = AlnevioPreferences.UserGUID;
                AlnevioPreferences.APIAddress = "http://127.0.0.1:8123";
                AlnevioPreferences.BOMAnalyserAddress = "http://127.0.0.1:8124/bom";
                AlnevioPreferences.PreferredCurrency = "EUR";
                AlnevioPreferences.DefaultBatchSize = 250;
                AlnevioPreferences.UseLargeRows = false;
                AlnevioPreferences.VaultComponentHRIDFormula = "CMP-{autoinc:s100:n5}";
                AlnevioPreferences.Save();

                // Overwriting the in-memory values proves that the values asserted below come from
                // the file and not from what was set before Save.
                AlnevioPreferences.APIAddress = AlnevioPreferences.BOMAnalyserAddress = AlnevioPreferences.PreferredCurrency = "changed";
                AlnevioPreferences.DefaultBatchSize = 7;
                AlnevioPreferences.UseLargeRows = true;
                // Clearing the GUID means equality with the earlier value can only hold if Save
                // wrote it and Load read it back.
                AlnevioPreferences.UserGUID = null;
                AlnevioPreferences.Load();

                Assert.Equal("http://127.0.0.1:8123", AlnevioPreferences.APIAddress);
                Assert.Equal("http://127.0.0.1:8124/bom", AlnevioPreferences.BOMAnalyserAddress);
                Assert.Equal("EUR", AlnevioPreferences.PreferredCurrency);
                Assert.Equal(250, AlnevioPreferences.DefaultBatchSize);
                Assert.False(AlnevioPreferences.UseLargeRows);
                Assert.Equal("CMP-{autoinc:s100:n5}", AlnevioPreferences.VaultComponentHRIDFormula);
                Assert.Equal(userGuid, AlnevioPreferences.UserGUID);
                // The file itself must hold the key as written: the name with its space, an equals
                // sign, then the value.
                Assert.Contains("API Address=http://127.0.0.1:8123", File.ReadAllText(HostSettings.OptionsFile));
                Assert.Empty(reported);
            }
            finally
            {
                File.Delete(HostSettings.OptionsFile);
            }
        }
    }
}
