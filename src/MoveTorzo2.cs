using UnityEngine;

public class MoveTorzo2 : MonoBehaviour
{
    public GameObject point2;

    void Start()
    {
        point2 = GameObject.Find("Tracking Points/Root");
    }

    /// <summary>
    /// Drives rotation only; position is left to the scene or parent.
    /// </summary>
    void Update()
    {
        if (point2 == null)
        {
            return; // Exit if point is not found
        }
        {
            transform.LookAt(point2.transform.position); // Align the cylinder with the vector
        }
    }
}
