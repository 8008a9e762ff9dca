using UnityEngine;

public class MoveRForearm : MonoBehaviour
{
    public GameObject point1;
    public GameObject point2;

    void Start()
    {
        point1 = GameObject.Find("Tracking Points/RLowerArm");
        point2 = GameObject.Find("Tracking Points/RHand");
    }

    void Update()
    {
        if (point1 == null)
        {
            return; // Exit if point is not found
        }
        // Position follows even when the hand point is missing.
        transform.position = point1.transform.position;
        {
            if (point2 == null)
            {
                return; // Exit if point is not found
            }
            // LookAt aims local +Z at the hand, with world up as the roll reference.
            transform.LookAt(point2.transform.position); // Align the cylinder with the vector
        }
    }
}
