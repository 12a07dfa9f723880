// Stand-in for the Unity engine: a camera. Nothing is drawn: it only marks the object that would view the scene.
namespace UnityEngine
{
    public class Camera : Behaviour { }
}
