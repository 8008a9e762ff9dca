// Stand-in for the engine's animation rigging package (UnityEngine.Animations.Rigging): the
// two-bone IK constraint holds its chain; it solves nothing, as the engine's rig would.
namespace UnityEngine.Animations.Rigging
{
    public struct TwoBoneIKConstraintData
    {
        public Transform root, mid, tip, target;
    }

    public class TwoBoneIKConstraint : MonoBehaviour
    {
        public TwoBoneIKConstraintData data;
    }
}
