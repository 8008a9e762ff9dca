using UnityEngine;
using UnityEngine.Animations.Rigging;

/// <summary>
/// Clamps the bend of a two-bone chain after animation has been evaluated. Each limit vector is
/// read per component: x bounds the angle in degrees between the two segments, y and z bound
/// further checks. A clamp turns its bone by the overshoot about the bend's axis.
/// </summary>
public class TwoBoneIKLimit : MonoBehaviour
{
    public Transform body;
    public Transform bone1;
    public Transform bone2;
    public Vector3 minAngleBone1;
    public Vector3 maxAngleBone1;
    public Vector3 minAngleBone2;
    public Vector3 maxAngleBone2;

    TwoBoneIKConstraint _twoBoneIK;
    // Start is called before the first frame update
    void Start()
    {
        _twoBoneIK = GetComponent<TwoBoneIKConstraint>();
    }

    /// <summary>
    /// Runs in LateUpdate so the clamp is applied to the pose the animation and rig produced this
    /// frame.
    /// </summary>
    void LateUpdate()
    {
        // Segment vectors in world space; each is the offset from one joint to the next.
        Vector3 poleBone1 = bone1.position - body.position;
        Vector3 poleBone2 = bone2.position - bone1.position;
        Vector3 reverseEndEffectorBone2 = - poleBone2;
        // Vector3.Angle returns 0 to 180 degrees, so limits outside that range never trigger on x.
        float angleBetweenPoleBone1 = Vector3.Angle(poleBone1, poleBone2);
        float angleBetweenPoleBone2 = Vector3.Angle(reverseEndEffectorBone2, _twoBoneIK.data.tip.position - bone2.position);
        if(angleBetweenPoleBone1 < minAngleBone1.x)
        {
            // When the two segments are parallel the cross product is zero, so the axis has no
            // direction.
            var axisLimit = Vector3.Cross(poleBone1, poleBone2); 
            bone1.rotation = Quaternion.AngleAxis(minAngleBone1.x - angleBetweenPoleBone1, axisLimit) * bone1.rotation;
        }
        else if(angleBetweenPoleBone1 > maxAngleBone1.x)
        {
            var axisLimit = Vector3.Cross(poleBone1, poleBone2); 
            bone1.rotation = Quaternion.AngleAxis(maxAngleBone1.x - angleBetweenPoleBone1, axisLimit) * bone1.rotation;
        }

        if(angleBetweenPoleBone2 < minAngleBone2.x)
        {
            var axisLimit = Vector3.Cross(reverseEndEffectorBone2, _twoBoneIK.data.tip.position - bone2.position); 
            bone2.rotation = Quaternion.AngleAxis(minAngleBone2.x - angleBetweenPoleBone2, axisLimit) * bone2.rotation;
        }
        else if( angleBetweenPoleBone2 > maxAngleBone2.x)
        {
            var axisLimit = Vector3.Cross(reverseEndEffectorBone2, _twoBoneIK.data.tip.position - bone2.position); 
            bone2.rotation = Quaternion.AngleAxis(maxAngleBone2.x - angleBetweenPoleBone2, axisLimit) * bone2.rotation;
        }

        // The bend angle spread over the segment's direction, in degrees like the y and z limits
        // that the checks below compare it with.
        Vector3 bendBone1 = poleBone1.normalized * angleBetweenPoleBone1;
        Vector3 bendBone2 = poleBone2.normalized * angleBetweenPoleBone2;

        // Angles and the segment vectors above are measured once, before any rotation in this
        // method, so later checks use the pre-clamp pose.
        if(bendBone1.x < minAngleBone1.y)
        {
            var axisLimit = Vector3.Cross(poleBone1, poleBone2); 
            body.rotation = Quaternion.AngleAxis(minAngleBone1.y - bendBone1.x, axisLimit) * body.rotation;
        }
        else if(bendBone1.x > maxAngleBone1.y)
        {
            var axisLimit = Vector3.Cross(poleBone1, poleBone2); 
            body.rotation = Quaternion.AngleAxis(maxAngleBone1.y - bendBone1.x, axisLimit) * body.rotation;
        }

        if(bendBone1.y < minAngleBone1.z)
        {
            var axisLimit = Vector3.Cross(poleBone1, poleBone2); 
            body.rotation = Quaternion.AngleAxis(minAngleBone1.z - bendBone1.y, axisLimit) * body.rotation;
        }
        else if(bendBone1.y > maxAngleBone1.z)
        {
            var axisLimit = Vector3.Cross(poleBone1, poleBone2); 
            body.rotation = Quaternion.AngleAxis(maxAngleBone1.z - bendBone1.y, axisLimit) * body.rotation;
        }  

        // This branch rotates bone1, not bone2, on top of the earlier bone1 clamp.
        if(bendBone2.y < minAngleBone2.z)
        {
            var axisLimit = Vector3.Cross(reverseEndEffectorBone2, _twoBoneIK.data.tip.position - bone2.position); 
            bone1.rotation = Quaternion.AngleAxis(minAngleBone2.z - bendBone2.y, axisLimit) * bone1.rotation;
        }
        else if(bendBone2.y > maxAngleBone2.z)
        {
            var axisLimit = Vector3.Cross(reverseEndEffectorBone2, _twoBoneIK.data.tip.position - bone2.position); 
            bone1.rotation = Quaternion.AngleAxis(maxAngleBone2.z - bendBone2.y, axisLimit) * bone1.rotation;
        }

    }
}
