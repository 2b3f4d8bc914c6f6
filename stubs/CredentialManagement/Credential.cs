// Stand-in for the CredentialManagement package's Credential class (an entry of the Windows Credential
// Manager), with only the members the project uses. The entries are read from a small text file:
// Credential.StoreFile, by default %APPDATA%/CredentialManagement/credentials.txt (~/.config/... under
// Mono), one entry per line: target<TAB>username<TAB>password; empty lines and lines starting with '#'
// are skipped. Targets match case-insensitively, as in the Windows store. No file means no entries.
using System;
using System.IO;
using System.Linq;

namespace CredentialManagement
{
    /// <summary>
    /// A stored login, found by its Target.
    /// </summary>
    public class Credential
    {
        /// <summary>
        /// The file holding the entries.
        /// </summary>
        public static string StoreFile { get; set; } = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), "CredentialManagement", "credentials.txt");

        public string Target { get; set; }

        public string Username { get; set; }

        public string Password { get; set; }

        /// <summary>
        /// True when the store holds an entry for Target.
        /// </summary>
        public bool Exists()
        {
            return Find() != null;
        }

        /// <summary>
        /// Loads Username and Password of Target's entry; false when there is none.
        /// </summary>
        public bool Load()
        {
            string[] entry = Find();
            if (entry == null)
            {
                return false;
            }
            Username = entry[1];
            Password = entry.Length > 2 ? entry[2] : string.Empty;
            return true;
        }

        private string[] Find()
        {
            if (string.IsNullOrEmpty(Target) || !File.Exists(StoreFile))
            {
                return null;
            }
            return File.ReadAllLines(StoreFile)
                .Where(line => line.Length > 0 && !line.StartsWith("#"))
                .Select(line => line.Split('\t'))
                .FirstOrDefault(fields => fields.Length > 1 && string.Equals(fields[0], Target, StringComparison.OrdinalIgnoreCase));
        }
    }
}
