// Part of the plain stand-in for the Unity engine, with no path-finding.
namespace UnityEngine.UI { }
namespace UnityEngine.SceneManagement { }

namespace UnityEngine.AI
{
    public class NavMeshAgent : Behaviour
    {
        public Vector3 destination;

        public bool SetDestination(Vector3 target)
        {
            if (enabled) destination = target;
            return enabled;
        }
    }
}
