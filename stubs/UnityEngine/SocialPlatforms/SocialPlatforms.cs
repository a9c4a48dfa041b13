// Namespace UnityEngine.SocialPlatforms: the scripts only import it (using), so it holds nothing usable.
namespace UnityEngine.SocialPlatforms
{
    internal static class NamespaceMarker { }
}
