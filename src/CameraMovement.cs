/*
 * Orbits a camera around a target with mouse drags and the scroll wheel, and keeps a front and a
 * side camera beside that target. Each frame Update turns input into yaw and pitch deltas, then
 * rebuilds the orbit camera from the target's position. The static lockViewEnable flag, flipped by
 * EnableLockView, decides whether zoom responds and whether the two side cameras follow.
 */
using UnityEngine;

public class CameraMovement : MonoBehaviour
{
    [Header("Rotate View")]

    [SerializeField]
    Camera cam;
    [SerializeField]
    private Transform target;
    [SerializeField]
    private float distanceToTarget = 10f;
    [SerializeField]
    private float distanceToTargetMin = 5f;
    [SerializeField]
    private float distanceToTargetMax = 20f;

    [Header("Lock Camera")]
    [SerializeField]
    Camera camera_F;
    [SerializeField]
    Camera camera_S;

    /// <summary>
    /// Static, so every instance reads and writes the same flag.
    /// </summary>
    public static bool lockViewEnable = true;
    Vector3 previousPosition;
    // Update is called once per frame
    void Update()

    {
        float _rotationVertical = 0f;
        float _rotationHorizontal = 0f;
        // ROTATE VIEW
        if (ManageGUI.RVAllowe)
        {
            if (Input.GetMouseButtonDown(0) || Input.GetMouseButtonDown(1))
            {
                // Resetting on press stops the first drag frame from jumping by the distance moved
                // since the last drag.
                previousPosition = cam.ScreenToViewportPoint(Input.mousePosition);
            }
            else if(Input.GetMouseButton(0)) // ROTATE
            {
                Vector3 newPosition = cam.ScreenToViewportPoint(Input.mousePosition);
                Vector3 offset = previousPosition - newPosition;
                // Viewport units run 0 to 1, so a drag across the full screen width turns the view
                // 180 degrees.
                _rotationVertical = -offset.x * 180;
                _rotationHorizontal = offset.y * 180;
                previousPosition = newPosition;
            }
            else if(Input.GetMouseButton(1)) // MOVE
            {
                Vector3 newPosition = cam.ScreenToViewportPoint(Input.mousePosition);
                Vector3 offset = previousPosition - newPosition;
                cam.transform.Translate(new Vector3(offset.x, offset.y, 0));
                previousPosition = newPosition;
            }
            
        }
        if(!lockViewEnable)
            this.distanceToTarget -= ((Input.mouseScrollDelta.y<0f && distanceToTarget<distanceToTargetMax) || (Input.mouseScrollDelta.y>0f && distanceToTarget>distanceToTargetMin)) ? Input.mouseScrollDelta.y : 0f;
        // Only the position is reset here, so the rotation carries over and the deltas add up into
        // an orbit.
        cam.transform.position = target.transform.position;
        cam.transform.Rotate(Vector3.right, _rotationHorizontal);
        cam.transform.Rotate(Vector3.up, _rotationVertical, Space.World);

        // Backs away along the camera's own forward axis, which places it distanceToTarget units
        // from the target.
        cam.transform.Translate(new Vector3(0, 0, -this.distanceToTarget));

        if (lockViewEnable)
        {
            camera_S.transform.position = target.transform.position + new Vector3(0,0,-10f);

            camera_F.transform.position = target.transform.position + new Vector3(-10f,0,0);
            // A yaw of 90 degrees turns the front camera toward +x, which faces the target from
            // its -x offset.
            camera_F.transform.rotation = Quaternion.Euler(0,90f,0);
        }

    }

    public void EnableRotateView()
    {
        return;
    }
    public void EnableLockView()
    {
        if (!lockViewEnable)
            lockViewEnable = true;
        else
        {
            lockViewEnable = false;
            // With the lock off, the two cameras move to fixed points around the world origin.
            camera_F.transform.position = new Vector3(-10f,0,0);
            camera_S.transform.position = new Vector3(0,0,-10);
        }

    }
}
