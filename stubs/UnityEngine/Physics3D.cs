// Stand-in for UnityEngine.Collider and UnityEngine.BoxCollider (Unity 3D physics): only the on/off switch the
// game flips on tk2d button colliders; no 3D physics runs here.
namespace UnityEngine
{
    public class Collider : Component
    {
        public bool enabled { get; set; } = true;
    }

    public class BoxCollider : Collider
    {
    }
}
