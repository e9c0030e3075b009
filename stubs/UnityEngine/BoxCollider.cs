// Stand-in for Unity's BoxCollider: no physics here; only the size is kept.
namespace UnityEngine
{
    public class BoxCollider : Component
    {
        public Vector3 size = Vector3.one;
    }
}
