using UnityEngine;

public class MoveRUpperArm : MonoBehaviour
{
    /// <summary>
    /// Both fields are tracking points: one supplies position, the other the aim target.
    /// </summary>
    public GameObject position;
    public GameObject rotation;

    void Start()
    {
        position = GameObject.Find("Tracking Points/RUpperArm");
        rotation = GameObject.Find("Tracking Points/RLowerArm");
    }

    void Update()
    {
        if (position == null)
        {
            return; // Exit if point is not found
        }
        transform.position = position.transform.position;
        {
            if (rotation == null)
            {
                return; // Exit if point is not found
            }
            // Aims local +Z with world up.
            transform.LookAt(rotation.transform.position); // Align the cylinder with the vector
        }
    }
}
