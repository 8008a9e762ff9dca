/*
 * Each frame, moves this object onto Tracking Points/Root and turns its forward axis toward
 * Tracking Points/25. Start looks both up once, replacing any inspector values. A null first point
 * skips the whole frame, and a null second point skips only the turn.
 */
using UnityEngine;

public class MoveHip : MonoBehaviour
{
    public GameObject point1;
    public GameObject point2;

    void Start()
    {
        point1 = GameObject.Find("Tracking Points/Root");
        point2 = GameObject.Find("Tracking Points/25");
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
