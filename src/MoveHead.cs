/*
 * Each frame, moves this object onto Tracking Points/Head and turns its forward axis toward
 * Tracking Points/26. Start looks both up once, replacing any inspector values. A null first point
 * skips the whole frame, and a null second point skips only the turn.
 */
using UnityEngine;

public class MoveHead : MonoBehaviour
{
    public GameObject point1;
    public GameObject point2;

    void Start()
    {
        point1 = GameObject.Find("Tracking Points/Head");
        point2 = GameObject.Find("Tracking Points/26");
    }

    void Update()
    {
        if (point1 == null)
        {
            return;
        }

        transform.position = point1.transform.position;

        if (point2 == null)
        {
            return;
        }

        transform.LookAt(point2.transform.position);
    }
}
