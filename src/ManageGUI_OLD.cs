/*
 * Switches a split-screen layout among four states formed by two independent flags, one for the
 * video panel and one for the GUI panel. Each public method flips only its own flag and shows or
 * hides its canvas. It then sets both camera viewport rects from the two flags as they stand after
 * the flip, so the two calls may come in any order.
 */
using UnityEngine;

public class ManageGUI_OLD : MonoBehaviour
{
    [SerializeField] private Camera mainCamera;
    [SerializeField] private Camera mainCamera_2;
    [SerializeField] private GameObject videoCanvas;
    [SerializeField] private GameObject guiCanvas;

    private bool videoAllowe = false;
    private bool guiAllowe = false;

    /// <summary>
    /// Turning video on halves both camera widths from 0.5 to 0.25, which keeps the cameras in the
    /// left half of the screen and leaves x 0.5 to 1 uncovered. Height stays as the GUI flag sets
    /// it.
    /// </summary>
    public void AllowVideoFunction()
    {
        if (!videoAllowe && !guiAllowe)
        {
            mainCamera.rect = new Rect(0.25f, 0f, 0.25f, 1f);
            mainCamera_2.rect = new Rect(0.0f, 0f, 0.25f, 1f);
            videoAllowe = true;

            videoCanvas.SetActive(true);
        }
        else if (videoAllowe && !guiAllowe)
        {
            mainCamera.rect = new Rect(0.5f, 0f, 0.5f, 1f);
            mainCamera_2.rect = new Rect(0.0f, 0f, 0.5f, 1f);
            videoAllowe = false;

            videoCanvas.SetActive(false);
        }
        else if (!videoAllowe && guiAllowe)
        {
            mainCamera.rect = new Rect(0.25f, 0f, 0.25f, 0.5f);
            mainCamera_2.rect = new Rect(0f, 0f, 0.25f, 0.5f);
            videoAllowe = true;

            videoCanvas.SetActive(true);
        }
        else if (videoAllowe && guiAllowe)
        {
            mainCamera.rect = new Rect(0.5f, 0f, 0.5f, 0.5f);
            mainCamera_2.rect = new Rect(0f, 0f, 0.5f, 0.5f);
            videoAllowe = false;

            videoCanvas.SetActive(false);
        }
    }

    /// <summary>
    /// Turning the GUI on halves both camera heights from 1 to 0.5, so the cameras fill only the
    /// bottom of the screen. With video also on, they end in the bottom-left quarter.
    /// </summary>
    public void AllowGUIFunction()
    {
        if (!videoAllowe && !guiAllowe)
        {
            mainCamera.rect = new Rect(0.5f, 0f, 0.5f, 0.5f);
            mainCamera_2.rect = new Rect(0f, 0f, 0.5f, 0.5f);
            guiAllowe = true;

            guiCanvas.SetActive(true);
        }
        else if (videoAllowe && !guiAllowe)
        {
            mainCamera.rect = new Rect(0.25f, 0f, 0.25f, 0.5f);
            mainCamera_2.rect = new Rect(0f, 0f, 0.25f, 0.5f);
            guiAllowe = true;

            guiCanvas.SetActive(true);
        }
        else if (!videoAllowe && guiAllowe)
        {
            mainCamera.rect = new Rect(0.5f, 0f, 0.5f, 1f);
            mainCamera_2.rect = new Rect(0f, 0f, 0.5f, 1f);
            guiAllowe = false;

            guiCanvas.SetActive(false);
        }
        else if (videoAllowe && guiAllowe)
        {
            mainCamera.rect = new Rect(0.25f, 0f, 0.25f, 1f);
            mainCamera_2.rect = new Rect(0f, 0f, 0.25f, 1f);
            guiAllowe = false;

            guiCanvas.SetActive(false);
        }

    }

}
