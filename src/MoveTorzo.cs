using UnityEngine;

public class MoveTorzo : MonoBehaviour
{
    public GameObject point1;
    public GameObject point2;

    void Start()
    {
        point1 = GameObject.Find("Tracking Points/25");
        point2 = GameObject.Find("Tracking Points/26");
    }

    void Update()
    {
        if (point1 == null)
        {
            return; // Exit if point is not found
        }
        // Anchored at point 25 and aimed at 26; position still updates when 26 is missing.
        transform.position = point1.transform.position;
        {
            if (point2 == null)
            {
                return; // Exit if point is not found
            }
            transform.LookAt(point2.transform.position); // Align the cylinder with the vector
        }
    }
}
