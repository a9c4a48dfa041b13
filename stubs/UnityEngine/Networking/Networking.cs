// Namespace UnityEngine.Networking: the scripts only import it (using), so it holds nothing usable.
namespace UnityEngine.Networking
{
    internal static class NamespaceMarker { }
}
