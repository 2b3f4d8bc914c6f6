// Stand-in for Altium Designer's SDK: namespaces the project only names in using directives; nothing
// in them is used, so each holds one internal type that only makes it exist.

namespace Altium.DB
{
    internal static class NamespaceMarker
    {
    }
}

namespace Altium.UI
{
    internal static class NamespaceMarker
    {
    }
}

namespace Altium.UI.ViewModels
{
    internal static class NamespaceMarker
    {
    }
}

namespace Altium.Utilities
{
    internal static class NamespaceMarker
    {
    }
}

namespace Altium.Designer
{
    internal static class NamespaceMarker
    {
    }
}

namespace Altium.DXP
{
    internal static class NamespaceMarker
    {
    }
}

namespace Altium.PCBTools
{
    internal static class NamespaceMarker
    {
    }
}

namespace DxpServerSDK
{
    internal static class NamespaceMarker
    {
    }
}

namespace DxpServerSDK.Classes
{
    internal static class NamespaceMarker
    {
    }
}
