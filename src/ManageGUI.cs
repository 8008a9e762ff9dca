/*
 * Toggles two view modes and a plot panel from UI buttons, either splitting the screen between
 * camera_F and camera_S or giving camera_F the whole view. RVAllowe and guiAllowe are static, so
 * all instances and other scripts share one mode state, and both toggle methods read both flags to
 * pick a camera layout. The rotate-view toggle also sets CameraMovement.lockViewEnable, which is
 * false while that mode is on.
 */
using UnityEngine;
public class ManageGUI : MonoBehaviour
{
    [SerializeField] Camera camera_S;
    [SerializeField] Camera camera_F;
    [SerializeField] GameObject guiCanvas;
    [SerializeField] GameObject plot;
    [SerializeField] GameObject plotExportButton;
    // Modes are not allow all combinations from GUI
    public static bool RVAllowe = false;
    public static bool guiAllowe = false;
    bool showPlot = false;

    /// <summary>
    /// Flips RVAllowe; guiAllowe does not change the outcome, since the paired branches run the
    /// same steps. Turning the mode on gives camera_F the full screen and resets both camera
    /// positions; turning it off restores the half-and-half split and camera_F's 90° yaw.
    /// </summary>
    public void AllowRotateViewFunction()
    {
        if(!RVAllowe && !guiAllowe)
        {
            camera_F.rect = new Rect(0, 0, 1, 1);
            RVAllowe = true;
            CameraMovement.lockViewEnable = false;
            camera_F.transform.position = new Vector3(-10f, 2f, -0.5f);
            camera_S.transform.position = new Vector3(0, 2f, -10f);
        }
        else if (RVAllowe && !guiAllowe)
        {
            camera_F.rect = new Rect(0, 0, 0.5f, 1);
            camera_S.rect = new Rect(0.5f, 0, 0.5f, 1);
            camera_F.transform.rotation = Quaternion.Euler(0, 90f, 0);
            camera_F.transform.position = new Vector3(-10f, 2f, -0.5f);
            CameraMovement.lockViewEnable = true;
            RVAllowe = false;
        }
        else if (!RVAllowe && guiAllowe)
        {
            camera_F.rect = new Rect(0, 0, 1, 1);
            RVAllowe = true;
            CameraMovement.lockViewEnable = false;
            camera_F.transform.position = new Vector3(-10f, 2f, -0.5f);
            camera_S.transform.position = new Vector3(0, 2f, -10f);
            
        }
        else if (RVAllowe && guiAllowe)
        {
            camera_F.rect = new Rect(0, 0, 0.5f, 1);
            camera_S.rect = new Rect(0.5f, 0, 0.5f, 1);
            camera_F.transform.rotation = Quaternion.Euler(0, 90f, 0);
            camera_F.transform.position = new Vector3(-10f, 2f, -0.5f);
            CameraMovement.lockViewEnable = true;
            RVAllowe=false;
        }
    }

    /// <summary>
    /// Flips guiAllowe and the canvas with it; camera_F stays full-screen while rotate view is on,
    /// and otherwise the split layout is reapplied.
    /// </summary>
    public void AllowGUIFunction()
    {
        if (!RVAllowe && !guiAllowe)
        {
            camera_F.rect = new Rect(0, 0, 0.5f, 1);
            camera_S.rect = new Rect(0.5f, 0, 0.5f, 1);
            guiAllowe = true;
            guiCanvas.SetActive(true);
        }
        else if (RVAllowe && !guiAllowe)
        {
            camera_F.rect = new Rect(0, 0, 1, 1);
            guiAllowe = true;
            guiCanvas.SetActive(true);
        }
        else if (!RVAllowe && guiAllowe)
        {
            camera_F.rect = new Rect(0, 0, 0.5f, 1);
            camera_S.rect = new Rect(0.5f, 0, 0.5f, 1);
            guiAllowe = false;
            guiCanvas.SetActive(false);
            
        }
        else if (RVAllowe && guiAllowe)
        {
            camera_F.rect = new Rect(0, 0, 1, 1);
            guiAllowe = false;
            guiCanvas.SetActive(false);
        }
    }

    /// <summary>
    /// Shows or hides the plot and its export button together, so this method switches both at
    /// once.
    /// </summary>
    public void AllowPlot()
    {
        if (!showPlot)
        {
            showPlot = true;
            plot.SetActive(true);
            plotExportButton.SetActive(true);
        }
        else if (showPlot)
        {
            showPlot = false;
            plot.SetActive(false);
            plotExportButton.SetActive(false);
        }
        
    }
}
