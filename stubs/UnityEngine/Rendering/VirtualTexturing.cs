// Namespace UnityEngine.Rendering.VirtualTexturing: the scripts only import it (using), so it holds nothing usable.
namespace UnityEngine.Rendering.VirtualTexturing
{
    internal static class NamespaceMarker { }
}
