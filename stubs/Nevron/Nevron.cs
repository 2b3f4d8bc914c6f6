// Stand-in for the Nevron library (namespace Nevron): the licence holder, and the namespaces the
// project only names in using directives. No key is checked and none is made.
namespace Nevron
{
    /// <summary>
    /// Holds the licence text it is given.
    /// </summary>
    public class NLicense
    {
        public NLicense(string licenseKey)
        {
            LicenseKey = licenseKey;
        }

        public string LicenseKey { get; private set; }
    }

    /// <summary>
    /// Stores the licence it is given; once LockLicense is set, later licences are ignored.
    /// </summary>
    public class NLicenseManager
    {
        public static readonly NLicenseManager Instance = new NLicenseManager();

        public NLicense License { get; private set; }

        public bool LockLicense { get; set; }

        public void SetLicense(NLicense license)
        {
            if (!LockLicense)
                License = license;
        }
    }
}

// Namespaces that the project names only in using directives; each needs one type to exist.
namespace Nevron.Collections { internal static class NamespaceMarker { } }
namespace Nevron.Drawing { internal static class NamespaceMarker { } }
namespace Nevron.Graphics { internal static class NamespaceMarker { } }
namespace Nevron.Editors { internal static class NamespaceMarker { } }
namespace Nevron.UI.WinForm.Docking { internal static class NamespaceMarker { } }
namespace Nevron.UI.WinForm.Shell { internal static class NamespaceMarker { } }
namespace Nevron.UI.WinForm.Chart { internal static class NamespaceMarker { } }
