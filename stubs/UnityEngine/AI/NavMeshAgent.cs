// Plain stand-in of Unity's NavMeshAgent: the scripts only declare a field of this type; it navigates nothing.
namespace UnityEngine.AI
{
    public sealed class NavMeshAgent : Behaviour
    {
    }
}
