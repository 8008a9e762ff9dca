using UnityEngine;

public class MoveTorzo3 : MonoBehaviour
{
    public GameObject point2;

    void Start()
    {
        point2 = GameObject.Find("Tracking Points/Root");
    }

    void Update()
    {
        {
            if (point2 == null)
            {
                return; // Exit if point is not found
            }
            // Only rotation follows Root; position stays as the scene sets it.
            transform.LookAt(point2.transform.position); // Align the cylinder with the vector
        }
    }
}
