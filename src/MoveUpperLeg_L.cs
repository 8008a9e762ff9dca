using UnityEngine;

public class MoveUpperLeg_L : MonoBehaviour
{
    public GameObject obj;
    public GameObject point1;
    public GameObject target;


    void Start()
    {
        // Looked up once; the points must already exist at Start, or the part never moves.
        point1 = GameObject.Find("Tracking Points/LUpperLeg");
        target = GameObject.Find("Tracking Points/LLowerLeg");
    }

    void Update()
    {
        if (point1 == null)
        {
            return; // Exit if point is not found
        }
        obj.transform.position = point1.transform.position;

        if (target == null)
        {
            return; // Exit if point is not found
        }
        Vector3 direction = target.transform.position - obj.transform.position;
        // The current up is the hint, so roll carries over; a zero vector keeps the old rotation.
        if (direction != Vector3.zero)
        {
            // Calculate the rotation needed to look at the target, with up vector constraint
            Quaternion targetRotation = Quaternion.LookRotation(direction, obj.transform.up);

            // Apply the rotation without slerp
            obj.transform.rotation = targetRotation;
        }
    }
}
