// Stand-in for the Unity engine: navigation. The stand-in has no scene geometry to walk around,
// so a path is the straight line from start to end.
namespace UnityEngine
{
    public static class NavMesh
    {
        public static bool CalculatePath(Vector3 sourcePosition, Vector3 targetPosition, int areaMask, NavMeshPath path)
        {
            path.corners = new[] { sourcePosition, targetPosition };
            path.status = NavMeshPathStatus.PathComplete;
            return true;
        }
    }

    public sealed class NavMeshPath
    {
        public Vector3[] corners = new Vector3[0];
        public NavMeshPathStatus status = NavMeshPathStatus.PathInvalid;
    }

    public enum NavMeshPathStatus { PathComplete, PathPartial, PathInvalid }

    /// <summary>An agent that walks the navigation mesh: its speed, and the size it takes up.</summary>
    public sealed class NavMeshAgent : Behaviour
    {
        public float speed;
        public float radius = 0.5f;
        public float height = 2f;
    }

    public sealed class NavMeshObstacle : Behaviour
    {
        public bool carving;
        public float radius;
    }
}
