// Namespace BezierSolution (a spline add-on): the scripts only import it (using), so it holds nothing usable.
namespace BezierSolution
{
    internal static class NamespaceMarker { }
}
