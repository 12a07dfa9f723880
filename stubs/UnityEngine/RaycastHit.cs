// Stand-in for the Unity engine: where a ray met a collider. There is no physics: it only holds the point.
namespace UnityEngine
{
    public struct RaycastHit
    {
        public Vector3 point;
    }
}
