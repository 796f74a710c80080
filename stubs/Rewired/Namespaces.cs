// Stand-in for the Rewired namespaces the scripts import without using a type of them: each
// holds one internal marker so that the `using` directives resolve.
namespace Rewired.Components { internal static class NamespaceMarker { } }
namespace Rewired.ControllerExtensions { internal static class NamespaceMarker { } }
namespace Rewired.Data.Mapping { internal static class NamespaceMarker { } }
namespace Rewired.Dev { internal static class NamespaceMarker { } }
namespace Rewired.Interfaces { internal static class NamespaceMarker { } }
namespace Rewired.UI.ControlMapper { internal static class NamespaceMarker { } }
namespace Rewired.Utils { internal static class NamespaceMarker { } }
